/*
 * An enemy-camp NPC whose stats are read from the NPC table row keyed by id. Dying plays a
 * disappear effect, runs the base death, then ImmediateDie. ImmediateDie moves child objects other
 * than the model onto the grid's transform, then removes the unit from the battle. NPCs always
 * face 180 degrees about Y when placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityNPC : Entity
{
    public override void SetBaseInfo(int id, int classid, int hp = 0, int templateID = 0, QualityType qualityType=QualityType.White)
    {
        base.SetBaseInfo(id, classid);
        Camp = HeroEraProto.CampType.camp_type_Enemy;

        Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.NPC);
        // Profession falls back to Hunter. Quality is mapped through the HeroQuality table's Type
        // column and falls back to Blue.
        Occup = Property.ToEnum<HeroProfession>(Property.Get<int>(table, id, PID.Profession), HeroProfession.Hunter);
        int quality = Property.Get<int>(table, id, PID.Quality);
        HeroQualityType = Property.ToEnum<QualityType>(Config.Instance.GetColumn<int>(Config.Table.HeroQuality, quality, PID.Type), QualityType.Blue);
        maxHp = Property.Get<int>(table, id, PID.MaxHP);
        CurHp = maxHp;

        int skill = Property.Get<int>(table, id, PID.Skill);
        initRangeID = Config.instance.GetColumn<int>(Config.Table.Skill, skill, PID.Range, 0);
        initSkillType = Config.instance.GetColumn<int>(Config.Table.Skill, skill, PID.Type, 1);

        // FinalSkill defaults to the normal skill, so any NPC with a positive skill ID gets
        // ExternFurySkill. For example, a row with skill 2001 and no FinalSkill gives furySkill
        // 2001, so ExternFurySkill is true.
        int furySkill = Property.Get<int>(table, id, PID.FinalSkill, skill);
        this.ExternFurySkill = furySkill > 0;
        furyRangeID = Config.instance.GetColumn<int>(Config.Table.Skill, furySkill, PID.Range);
        furySkillType = Config.instance.GetColumn<int>(Config.Table.Skill, furySkill, PID.Type);
    }

    /// <summary>
    /// 立刻死亡
    /// </summary>
    public override void ImmediateDie()
    {
        Unknow(this);

        if (Battle.Instance)
        {
            Battle.Instance.RemoveUnit(this.Index, this.Camp);
        }
    }

    private static void Unknow(Entity entity)
    {
        if (entity == null || entity.transform == null)
        {
            return;
        }

        // Children are collected first because reparenting inside an index loop would change
        // childCount and shift the indices.
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < entity.transform.childCount; ++i)
        {
            Transform child = entity.transform.GetChild(i);
            if (child)
            {
                list.Add(child);
            }
        }

        foreach (Transform child in list)
        {
            // When Model is null, no child is moved. Otherwise every child except the model is
            // moved onto the grid, so it outlives the removed unit.
            if (entity.Model != null && child != entity.Model.transform)
            {
                child.parent = entity.Grid.transform;
            }
        }
    }

    protected override void Die()
    {
        // NPC播放消失特效
        if (this.transform != null)
        {
            Magic.PlayMagic("herodisappear", "@", this.transform.position, GamePoolType.Battle, 0.0f, null, (magic) =>
            {
            });
        }

        // ImmediateDie runs after the base death, so the unit is removed from the battle as soon
        // as it dies.
        base.Die();
        ImmediateDie();
    }

    public override Grid Grid 
    {
        set
        {
            base.Grid = value;
            transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    public bool PlotCharacter;
}
