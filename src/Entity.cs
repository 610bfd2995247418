/*
 * Defines the abstract battle unit that holds a combatant's HP, fury, buffs, grid placement and
 * floating name header, and plays out its side of a skill. A skill runs in this order: LaunchSkill
 * stores the targets and the finish callback, then starts a timeout. OnLaunchSkill pre-analyses
 * the targets, plays the prepare effect and the attack animation, and later calls Attack. Attack
 * dispatches on the attack type to an effect routine whose hit callback reaches each target's
 * OnHit. Each OnHit later reports back through OnAttackCompleted until the per-target counter
 * reaches zero and FinishCallback releases the caller. Per-skill data lives in a static
 * AttackContext table keyed by Unity instance ID, and the static factories build heroes and NPCs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Entity : MonoBehaviour
{
	public int TeamIndex { get; set; }

    /// <summary>
    /// Compared against initSkillType and furySkillType in IsCureType to tell healing skills from
    /// damaging ones.
    /// </summary>
    public const int kCureType = 0;
    public const int kDamageType = 1;

    private const string kInvaildStr = "";
    /// <summary>
    /// Seconds after LaunchSkill before FinishCallback is forced through Invoke, even if not every
    /// target has reported completion.
    /// </summary>
    private const float kAttackTimeout = 25;
    private const float kDistance = 3;

    /// <summary>
    /// The fury skill's type is used only while FurySkillActive is true and FuryValue has reached
    /// FurySkillConfig.FuryReqValue; otherwise the initial skill's type is used. For example, with
    /// the fury skill active and a required value of 100, a fury of 99 still reports the initial
    /// skill type.
    /// </summary>
    public bool IsCureType
    {
        get
        {
            if (FurySkillActive && FuryValue >= FurySkillConfig.FuryReqValue)
                return furySkillType == kCureType;
            return initSkillType == kCureType;
        }
    }

    /// <summary>
    /// Follows the same rule as IsCureType: the fury range applies only when fury is active and at
    /// or above the required value.
    /// </summary>
    public int SkillRangeID
    {
        get
        {
            if (FurySkillActive && FuryValue >= FurySkillConfig.FuryReqValue)
                return furyRangeID;
            return initRangeID;
        }
    }

    protected HeroProfession occup;
    protected QualityType quality;
    protected int initRangeID;
    protected int furyRangeID;
    protected int initSkillType;
    protected int furySkillType;

    /// <summary>
    /// Cleared by the BAN_MOVE and END_MOVE branches of ExecuteSkillEffect. RemoveBuff sets it back
    /// only when a buff with one of those effect types is removed with a zero value.
    /// </summary>
    [NonSerialized]
    public bool IsMovable = true;

    /// <summary>
    /// Both start at 1, so IsDead is false before real values arrive. The CurHp setter keeps curHp
    /// inside [0, maxHp].
    /// </summary>
    protected int maxHp = 1;
    protected int curHp = 1;

    /// <summary>
    /// Maps a buff ID to the VFX object spawned for it. An entry is written only inside the
    /// PlayMagic spawn callback, and RemoveBuff and RemoveBuffs read it to release the effects.
    /// </summary>
    private Dictionary<int, GameObject> buffs = new Dictionary<int, GameObject>();
    /// <summary>
    /// Keeps the fury sequence from replaying on every fury update while a dead unit stays above
    /// the threshold. It is cleared once the value drops below the threshold.
    /// </summary>
    private bool hasPlayFurySeq;

    [NonSerialized]
    public bool IsAssist = false;

    private bool externFurySkill;
    private FormationUnit formationUnit;

    /// <summary>
    /// The setter pushes the resulting FurySkillActive to the grid rather than the raw flag,
    /// because FurySkillActive is virtual and may combine other conditions.
    /// </summary>
    public bool ExternFurySkill
    {
        get { return externFurySkill; }
        set
        {
            externFurySkill = value;
            if (Grid != null)
            {
                Grid.SetFuryActive(FurySkillActive);
            }
        }
    }
    public virtual bool FurySkillActive { get { return ExternFurySkill; } }

    /// <summary>
    /// Reassigning the formation unit also refreshes the grid's fury display, so a subclass's
    /// FurySkillActive can react to the new unit.
    /// </summary>
    public FormationUnit FormationUnit
    {
        get { return formationUnit; }
        set
        {
            formationUnit = value;
            if (Grid != null)
            {
                Grid.SetFuryActive(FurySkillActive);
            }
        }
    }

    private bool deadScheduler;
    protected int furyValue;
    private bool select;
    private string entityName;
    private string qualityColorString;

    public int classID;

    private EAnimationClip nextAnimationClip;

    /// <summary>
    /// A lazily loaded skill table cached in a static field, so it is shared by all entities once
    /// Config returns it.
    /// </summary>
    private static Dictionary<int, Property> skillConfig;
    public static Dictionary<int, Property> SkillConfig
    {
        get
        {
            if (skillConfig == null)
            {
                skillConfig = Config.Instance.GetTable(Config.Table.Skill);
            }
            return skillConfig;
        }
    }

	/// <summary>
	/// Counts the targets still to report through OnAttackCompleted. LaunchSkill sets it to the
	/// number of targets.
	/// </summary>
	protected int targetTotalCounts;
	/// <summary>
	/// An enumerator over targetList. Every pass (CommonProcessor, FuryHitTargets, Projectile)
	/// calls Reset first, because an earlier pass may have run it to the end.
	/// </summary>
	IEnumerator<HeroEraProto.SkillEffectData> targetsItr;
	List<HeroEraProto.SkillEffectData> targetList;

    private Grid centerGrid;

    private GameObject headerPrefab;
    private UILabel lblName;
    private UISprite spAssist;

    /// <summary>
    /// On first access it takes Battle.HeaderOrigin, names it after the entity, caches the Name
    /// label and the Assist sprite, parents it under this entity and hides it. lblName and spAssist
    /// are assigned only here, so UpdateHeader reads this property before touching them.
    /// </summary>
    private GameObject HeaderPrefab
    {
        get
        {
            if (headerPrefab == null)
            {
                headerPrefab = Battle.HeaderOrigin;
                headerPrefab.name = entityName;
                lblName = headerPrefab.transform.FindChild("Name").GetComponent<UILabel>();
                spAssist = headerPrefab.transform.FindChild("Assist").GetComponent<UISprite>();
                headerPrefab.transform.parent = transform;
                headerPrefab.SetActive(false);
            }
            return headerPrefab;
        }
    }

    private Transform header;
    private Transform feet;

    /// <summary>
    /// The model's bounding-box height scaled by the entity's local y scale. For example, a box
    /// height of 2 at the boss scale of 1.8 gives 3.6. The value is 0 when there is no model.
    /// </summary>
    public float Tall
    {
        get
        {
            return Model != null ? Model.BoundingBox.y * transform.localScale.y : 0;
        }
    }

    /// <summary>
    /// The bone is cached after the first successful lookup. While the model is missing the
    /// property returns null and tries again on the next call; Feet works the same way.
    /// </summary>
    public Transform Header
    {
        get
        {
            if (header == null && Model != null)
                header = Model.GetBone(Model.Bone.Head);

            return header;
        }
    }

    public Transform Feet
    {
        get
        {
            if (feet == null && Model != null)
                feet = Model.GetBone(Model.Bone.Pivot);

            return feet;
        }
    }

    /// <summary>
    /// True from the moment LaunchSkill stores the callback until FinishCallback clears it.
    /// </summary>
    public bool IsAttacking
    {
        get
        {
            return OnFinished != null;
        }
    }

    public HeroEraProto.CampType Camp { get; protected set; }

    public int ModelID { get; private set; }

    /// <summary>
    /// Caches the quality colour prefix that GetHeaderName uses, and applies the quality to the
    /// model.
    /// </summary>
    public QualityType HeroQualityType
    {
        get { return quality; }
        set
        {
            quality = value;
            qualityColorString = BagGoods.GetColorTextOfQualityType(value);
            Utils.SetModelQuality(Model, quality);
        }
    }

    public HeroProfession Occup
    {
        get { return occup; }
        set
        {
            occup = value;
            if (Grid)
                Grid.SetOccup((int)occup);
        }
    }

    /// <summary>
    /// Setting it to true reports the death to Battle with this side and the opposing side. Setting
    /// it to false, as SetBaseInfo does, only stores the flag.
    /// </summary>
    public bool DeadScheduler
    {
        get { return deadScheduler; }
        set
        {
            deadScheduler = value;
            if (value)
                Battle.Instance.OnEntityDied(Camp, EnemyCamp);
        }
    }

    /// <summary>
    /// Reached from the CurHp setter when HP first drops to zero. If the unit dies while its own
    /// skill is pending, it logs an error and calls FinishCallback so the waiting caller is still
    /// released.
    /// </summary>
    protected virtual void Die()
    {
        Battle.Instance.CheckDrops();
        Grid.ShowHud(false);
        if (IsAttacking)
        {
            Main.LogError("What's wrong? Entity Name : {0}, ID : {1}", name, ID);
            FinishCallback();
        }
    }

    public virtual void ImmediateDie() { }
    protected virtual void ReLife() { }

    /// <summary>
    /// Setting MaxHp does not re-clamp curHp; the next CurHp assignment does.
    /// </summary>
    public int MaxHp
    {
        get
        {
            return maxHp;
        }
        set
        {
            maxHp = value;
        }
    }

    public bool IsDead
    {
        get { return CurHp <= 0; }
    }

    /// <summary>
    /// Clamps the value, refreshes the grid's HP bar, and fires Die or ReLife only when HP crosses
    /// zero. For example, with maxHp 100 and curHp 30, assigning -20 stores 0 and calls Die.
    /// Assigning 0 again does nothing, since preHp is already 0. Assigning 50 then calls ReLife.
    /// </summary>
    public int CurHp
    {
        get
        {
            return curHp;
        }
        set
        {
            int preHp = curHp;
            curHp = Mathf.Clamp(value, 0, maxHp);

            if (Grid)
                Grid.SetHP(curHp, maxHp);

            if (curHp <= 0 && preHp > 0)
                Die();
            else if (curHp > 0 && preHp <= 0)
                ReLife();
        }
    }

    /// <summary>
    /// Stores the value without clamping. The grid shows the fury bar against MaxFuryValue only
    /// while the fury skill is active; otherwise it just turns the bar off.
    /// </summary>
    public int FuryValue
    {
        get { return furyValue; }
        set
        {
            furyValue = value;

            if (Grid == null)
                return;

            if (!FurySkillActive)
            {
                Grid.SetFuryActive(false);
                return;
            }

            Grid.SetFuryActive(true);
            Grid.SetFury(furyValue, FurySkillConfig.MaxFuryValue);
        }
    }

    /// <summary>
    /// A zero argument is ignored, and nothing happens once the battle is quitting. The fury
    /// sequence plays only for units that are dead or scheduled dead, and only on the first update
    /// that reaches FuryReqValue while fury is active; a later update below the threshold arms it
    /// again.
    /// </summary>
    public void UpdateFuryValue(int furyValue)
    {
        if (furyValue == 0)
            return;

	    if (Battle.Instance.IsQuit) return;

        FuryValue = furyValue;

        if (IsDead || DeadScheduler)
        {
            if (FurySkillActive && furyValue >= FurySkillConfig.FuryReqValue)
            {
                if (!hasPlayFurySeq)
                {
                    hasPlayFurySeq = true;
                    PlaySeqFury(transform.position);
                }
            }
            else
            {
                hasPlayFurySeq = false;
            }
        }
    }
    static void PlaySeqFury(Vector3 position)
    {
        // The UI-space position is applied in the spawn callback, and only when a sequence object
        // comes back.
        SequencerPlay.PlaySeq("SeqFury", "@", null, GamePoolType.Battle, UICamera.currentCamera.transform, null, (seq) =>
        {
            if (seq != null)
                seq.transform.position = Utils.WorldToUIPos(position);
        }, false);
    }

    private HeroEraProto.CampType EnemyCamp
    {
        // Any camp other than the enemy camp maps to the enemy camp, so allies and every other
        // camp are treated as facing the enemy.
        get { return IsEnemy ? HeroEraProto.CampType.camp_type_My_Army : HeroEraProto.CampType.camp_type_Enemy; }
    }

    public bool IsEnemy
    {
        get { return Camp == HeroEraProto.CampType.camp_type_Enemy; }
    }

	public bool IsAlly {
		get { return Camp == HeroEraProto.CampType.camp_type_My_Army; }
	}

    /// <summary>
    /// Acts only on a real change. It sets or clears the Select flag on every grid listed in
    /// ContainGrids, looked up on this entity's own side.
    /// </summary>
    public virtual bool Select
    {
        get { return select; }
        set
        {
            if (select != value)
            {
                select = value;

                foreach (int tmp in ContainGrids)
                {
                    Grid grid = Battle.Instance.GetGrid(tmp, IsEnemy);
                    if (grid)
                        grid.SetFlag(global::Grid.Flag.Select, value);
                }
            }
        }
    }

    public void AddBuff(int buffID, int value, int curValue)
    {
        // A missing config aborts the call before any effect runs. When the config exists, the
        // visual part runs only for a buff ID not yet tracked and only when a model exists, while
        // ExecuteSkillEffect at the end runs on every call, including refreshes of an existing
        // buff.
        BuffConfig buff = BuffHelper.GetBuff(buffID);
        if (buff == null)
        {
            Main.LogError("Fatal error. Missing config. BuffID:{0}.", buffID);
            return;
        }

        if (!buffs.ContainsKey(buffID) && Model != null)
        {
            if (IsValidEffectStr(buff.magic))
            {
                // The code treats a returned package equal to the fallback name passed in as a
                // missing effect: it logs the effect and anchors it to the pivot bone instead of
                // the configured one.
                string pkgName = ResourceMgr.Instance.GetLoadResourcePkg(buff.magic, "replaceBuff");
                bool isReplace = pkgName.Equals("replaceBuff");
                if(isReplace)
                    Main.LogError ("Missing VFX - BuffID : {0}", buffID);
                
                // With a bind name, the bone transform itself is handed to PlayMagic. Without one,
                // only the head bone's current world position is passed.
                if (IsValidEffectStr(buff.bindName))
                {
                    Transform bone = isReplace ? Model.GetBone (Model.Bone.Pivot) : Model.GetBone(buff.bindName);

                    if (bone != null)
                    {
                        Magic.PlayMagic(pkgName, "@", bone, GamePoolType.Battle, buff.effectTime, null, (magic) =>
                        {
                            // The entry is recorded inside the callback, so until the callback
                            // runs, a second AddBuff for the same ID still finds no entry and
                            // starts its visuals again.
                            buffs[buffID] = magic;
                            Buff.AddVfx(Model.ID, magic);
                        });
                    }
                    else
                    {
                        Main.LogError("BuffID = {0}, Bone = {1}, entityID = {2}, Model = {3}", buffID, buff.bindName, ID, Model);
                    }
                }
                else
                {
                    Transform bone = isReplace ? Model.GetBone (Model.Bone.Pivot) : Model.GetBone(Model.Bone.Head);

                    if (bone != null)
                    {
                        Magic.PlayMagic(pkgName, "@", bone.position, GamePoolType.Battle, buff.effectTime, null, (magic) =>
                        {
                            buffs[buffID] = magic;
                            Buff.AddVfx(Model.ID, magic);
                        });
                    }
                    else
                    {
                        Main.LogError("BuffID = {0}, Bone = {1}, entityID = {2}, Model = {3}", buffID, "tp_node", ID, Model);
                    }
                }
            }

            // 只在新加BUBBLE
            if (buff.magicTextID > 0)
            {
                // The text bubble is shown only when the buff is new on this entity, as the
                // existing note says. It uses the head bone, and a missing bone or empty text is
                // only logged.
                Transform header = Model.GetBone(Model.Bone.Head);

                if (header != null)
                {
                    string text = Config.instance.GetTextById(buff.magicTextID);
                    if (IsValidEffectStr(text))
                    {
                        PlayBuffBubble(text, header.position, "font_less_blood");
                    }
                    else
                    {
                        Main.LogError("MagicTextID is invalid. MagicTextID ={0}", buff.magicTextID);
                    }
                }
                else
                {
                    Main.LogError("BuffID = {0}, Bone = {1}, entityID = {2}, Model = {3}", buffID, "tp_node", ID, Model);
                }
            }
        }

        // Applies the buff's effect with the server-supplied value and the resulting current HP.
        ExecuteSkillEffect(buff.effectID, value, curValue);
    }

    public void RemoveBuff(int buffID, int iBuffValue, int curValue)
    {
        // The VFX is released first, whether or not the config lookup below succeeds.
        GameObject buff = null;
        if (buffs.TryGetValue(buffID, out buff))
        {
            Buff.RemoveVfx(Model.ID, buff, GamePoolType.Battle);

            buffs.Remove(buffID);
        }

        BuffConfig buffConfig = BuffHelper.GetBuff(buffID);
        if (buffConfig == null)
        {
            Main.LogError(string.Format("buff:{0} is not configed!", buffID));
            return;
        }

        // A nonzero value on removal is applied again through ExecuteSkillEffect, for example an
        // HP change on expiry, and movement is not touched. A zero value only lifts the movement
        // locks.
        if (iBuffValue != 0)
        {
            ExecuteSkillEffect(buffConfig.effectID, iBuffValue, curValue);
            return;
        }
        EBuffEffectType type = (EBuffEffectType)buffConfig.effectID;
        if( type == EBuffEffectType.END_MOVE || type == EBuffEffectType.BAN_MOVE)
        {
            IsMovable = true;
        }

    }

    /// <summary>
    /// Releases every tracked buff effect and empties the map. It does not restore IsMovable or
    /// undo any effect values.
    /// </summary>
    public void RemoveBuffs()
    {
        foreach (var tmp in buffs.Values)
        {
            Buff.RemoveVfx(Model.ID, tmp, GamePoolType.Battle);
        }

        buffs.Clear();
    }

    /// <summary>
    /// Dispatches on the effect ID. The shared action animates the grid's HP bar toward curValue /
    /// MaxHp, for example 40 / 200 = 0.2, and commits CurHp only when the animation ends and the
    /// grid still holds an entity. Each branch increments delta once from 0, so its bubble appears
    /// after 0.2 s. The "+#;-#" format renders 15 as "+15" and -15 as "-15".
    /// </summary>
    public void ExecuteSkillEffect(int effectID, int effectVal, int curValue)
    {
        float delta = 0;
        Action<float> action = (cur) =>
        {
            Grid.GradualChange(curValue / (float)MaxHp, () =>
            {
                if (Grid.Entity != null)
                {
                    CurHp = curValue;
                }
            });
        };

        if (effectID == (int)EBuffEffectType.INCREASE_HP)
        {
            PlaySeqBubble(effectVal.ToString("+#;-#"), "font_plus_blood", transform.position, delta += 0.2f);

            action((int)curValue);
        }
        else if (effectID == (int)EBuffEffectType.ADD_HP_PER_ROUND)
        {
            PlaySeqBubble(effectVal.ToString("+#;-#"), effectVal > 0 ? "font_plus_blood" : "font_less_blood", transform.position, delta += 0.2f);
            action((int)curValue);
        }
        else if (effectID == (int)EBuffEffectType.BAN_MOVE)
        {
            PlaySeqBubble(Config.Instance.GetTextById(19008), "font_buff", transform.position, delta += 0.2f);
            IsMovable = false;
        }
        else if (effectID == (int)EBuffEffectType.END_MOVE)
        {
            PlaySeqBubble(Config.Instance.GetTextById(19007), "font_buff", transform.position, delta += 0.2f);
            IsMovable = false;
        }
        else if (effectID == (int)EBuffEffectType.ADD_CHARM_RATIO)
        {
            if (Camp == HeroEraProto.CampType.camp_type_My_Army)
                Battle.Instance.CharismaValue = curValue;
            else
                Battle.Instance.EnemyCharismaValue = curValue;
        }
        else if (effectID == (int)EBuffEffectType.WAVE_TO_ANOTHER)
        {
            // The destination index is the current index plus three per unit of effectVal. For
            // example, index 1 with effectVal 2 moves to grid 7.
            Grid grid = Battle.Instance.GetGrid(Index + 3 * effectVal, IsEnemy);
            if (grid == null)
            {
                Main.LogError("Data corruption. Can't get the grid with index : {0}", Index + 3 * effectVal);
                return;
            }
            
            // The HP-bar animation status is captured before the move and reapplied in the move
            // callback, so a bar that is mid-animation carries over to the new grid.
            GridStatus status = Grid.GetGradualStatus();
            
            Battle.Instance.MoveGrid(this, grid.Index, () =>
            {
                Grid.SetGradualStatus(status);
            });
            
            PlaySeqBubble(Config.Instance.GetTextById(19009), "font_less_blood", transform.position, delta += 0.2f);
        }
        else if (effectID == (int)EBuffEffectType.CHANME_OCCUP)
        {
            // Assigning Occup to itself reruns its setter, which pushes the profession to the
            // current grid, before the HP change is applied.
            Occup = Occup;
            action((int)curValue);
        }
    }


    protected virtual void OnModelChanged()
    {
    }

    public Model Model { get; protected set; }
    public int ID { get; private set; }

    public virtual int Index
    {
        get
        {
            return Grid.Index;
        }
    }

    protected VoidCallback OnFinished { get; set; }

    /// <summary>
    /// The base version resets DeadScheduler to false and stores the two IDs; the HP, template and
    /// quality arguments are left to overrides.
    /// </summary>
    public virtual void SetBaseInfo(int id, int classid, int mHp = 0, int templateID = 0, QualityType qualityType = QualityType.White)
    {
        DeadScheduler = false;
        ID = id;
        classID = classid;
    }

    /// <summary>
    /// Destroys the header, reverts the model's render layer and despawns the model, then runs the
    /// subclass hook before destroying this GameObject.
    /// </summary>
    public void Despawn()
    {
        if (headerPrefab)
            Destroy(headerPrefab);

        RevertModelLayer();

        if (Model != null)
            Model.Despawn();

        OnDespawn();

        Destroy(gameObject);
    }

    protected virtual void OnDespawn()
    {
    }

    public virtual void OnFightEnd()
    {
    }

    /// <summary>
    /// When a model exists, its layer, local position and scale are reset. The header is then
    /// refreshed with the same active flag, gated by OpenEyes and showing the normal name.
    /// </summary>
    public void SetActive(bool ac)
    {
        gameObject.SetActive(ac);

        if (Model)
        {
            Model.RevertLayer();
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localScale = Vector3.one;
        }

        UpdateHeader(ac, true, true);
    }

    public virtual void Run()
    {
        UpdateEntityHeader(this, false);
        PlayAnimation(EAnimationClip.run1, EAnimationClip.max);
        Grid.PlayDust();
    }

    public virtual void Idle()
    {
        UpdateEntityHeader(this, Battle.Instance.OpenEyes);

        PlayAnimation(EAnimationClip.idle1, EAnimationClip.max);
        Grid.StopDust();
    }

    public virtual void WinAction()
    {
        if (headerPrefab)
            headerPrefab.SetActive(false);
    }

    /// <summary>
    /// Plays animID now and schedules nextAnim through Invoke after time seconds. Cancelling first
    /// means only the latest schedule survives. Without a model it returns after cancelling, so
    /// nothing is queued.
    /// </summary>
    public void PlayAnimationSchedule(EAnimationClip animID, EAnimationClip nextAnim, float time = 0.3f)
    {
        CancelInvoke("AnimationSchedule");

        if (Model == null)
            return;

        Invoke("AnimationSchedule", time);
        nextAnimationClip = nextAnim;
        Model.PlayQueue(animID, EAnimationClip.max);
    }

    /// <summary>
    /// EAnimationClip.max stands for "nothing pending". The clip is consumed after it is played, so
    /// a repeated invoke does nothing.
    /// </summary>
    void AnimationSchedule()
    {
        if (nextAnimationClip != EAnimationClip.max)
        {
            Model.PlayQueue(nextAnimationClip, EAnimationClip.max);
            nextAnimationClip = EAnimationClip.max;
        }
    }

    /// <summary>
    /// Cancels any follow-up clip from PlayAnimationSchedule, so a direct call always overrides an
    /// earlier scheduled one.
    /// </summary>
    public void PlayAnimation(EAnimationClip animID, EAnimationClip nextAnim = EAnimationClip.max)
    {
        CancelInvoke("AnimationSchedule");

        if (Model == null)
            return;

        Model.PlayQueue(animID, nextAnim);
    }

    /// <summary>
    /// Falls back to attack1 when the model lacks the requested clip. It returns false only when
    /// there is no model.
    /// </summary>
    public bool PlayFuryAnimation(EAnimationClip animID)
    {
        CancelInvoke("AnimationSchedule");

        if (Model == null)
            return false;

        if (Model.HasClip(animID))
        {
            Model.PlayQueue(animID, EAnimationClip.max);
        }
        else
        {
            Model.PlayQueue(EAnimationClip.attack1, EAnimationClip.max);
        }

        return true;
    }

    public bool IsPlaying(EAnimationClip animID)
    {
        return Model != null && Model.IsPlaying(animID);
    }

    public bool HasClip(EAnimationClip animID)
    {
        return Model != null && Model.HasClip(animID);
    }

    public static bool IsValidEffectStr(string str)
    {
        // Only space characters are trimmed before the comparison with kInvaildStr; tabs and other
        // whitespace are kept.
        return str != null && str.Trim(new char[] { ' ' }) != kInvaildStr;
    }

    public void AttackPrepare(string args = "")
    {
        var context = GetContextRef();
        var effect = context.prepareEffect;
        if (!IsValidEffectStr(effect))
            return;

        // The prepare effect is attached to the model's transform when a model exists, otherwise
        // to the entity itself. Its music starts on the spawned effect object.
        Transform bone = Model ? Model.transform : transform;

        Magic.PlayMagic(effect, "@", bone, GamePoolType.Unreuseable, 0, null, (go) =>
        {
            SoundController.PlayMusic(go, context.onPrepareMusic, "@");
        });
    }

    /// <summary>
    /// The result of PreAnalyzing: kills expected among the targets, the attacker's grid, the grids
    /// that take damage, and whether any target receives a buff.
    /// </summary>
    private struct PreAnalyzingData
    {
        public int DeadCount;
        public Grid SponGrid;
        public List<Grid> ResponGrids;
    	public bool IsBuff;
    }

    static PreAnalyzingData PreAnalyzing(Entity spon, List<HeroEraProto.SkillEffectData> targets)
    {
        // The grid is resolved per target, with the enemy side chosen when camp_id is the enemy
        // camp. IsBuff becomes true if any effect of any target is a buff. A grid is added once
        // per damage effect, so a target with two damage effects appears twice. A target counts
        // toward DeadCount at most once, and only when it is in the enemy camp, its grid id is not
        // 99, and a damage effect leaves cur_hp at or below 0.
        PreAnalyzingData pdata;
        pdata.DeadCount = 0;
	    pdata.IsBuff = false;
        pdata.ResponGrids = new List<Grid>();
        pdata.SponGrid = spon.Grid;

        foreach (var data in targets)
        {
            Grid grid = Battle.Instance.GetGrid(data.gird_id, data.camp_id == (int)HeroEraProto.CampType.camp_type_Enemy);
            bool markDead = false;
            foreach (var effdata in data.effect)
            {
                if (!pdata.IsBuff && effdata.skill_effect_type == (int)HeroEraProto.SkillEffectType.skill_effect_type_Buff)
                    pdata.IsBuff = true;

                if (effdata.skill_effect_type == (int)HeroEraProto.SkillEffectType.skill_effect_type_Damage)
                {
                    if (grid)
                        pdata.ResponGrids.Add(grid);

                    if (data.camp_id != (int)HeroEraProto.CampType.camp_type_Enemy || data.gird_id == 99)
                        continue;

                    // 别搞错方向
                    if (!markDead && effdata.cur_hp <= 0)
                    {
                        // For example, two enemy targets, one with two damage effects both ending
                        // at 0 HP and one ending at 5 HP, give a DeadCount of 1.
                        markDead = true;
                        pdata.DeadCount++;
                    }
                }
            }
        }
        return pdata;
    }

    // 自己是否是这关最后一个英雄
    public static bool IsPlayerLastAttack(Entity spon, int deadCount)
    {
        // True only for a non-enemy attacker on the last turn, when the expected kills equal the
        // number of living units on the opposing side. For example, with 2 enemies alive and a
        // DeadCount of 2, it returns true.
        if (spon.IsEnemy)
            return false;

        if (Battle.Instance.IsLastTurn)
        {
            int aliveCount = Battle.Instance.GetAliveNum(spon.EnemyCamp);
            return deadCount == aliveCount;
        }
        return false;
    }


    /// <summary>
    /// Static and keyed by GetInstanceID, so every entity has its own context, and entries outlive
    /// the entity until CleanUpContext or UnloadVFX removes them.
    /// </summary>
    static readonly Dictionary<int, AttackContext> attackContexts = new Dictionary<int, AttackContext>();
    /// <summary>
    /// Returns the context stored for this instance, creating and registering one on first use.
    /// </summary>
    public AttackContext GetContextRef()
    {
        AttackContext context;
        if (attackContexts.TryGetValue(GetInstanceID(), out context))
            return context;

        context = new AttackContext();
        attackContexts.Add(GetInstanceID(), context);
        return context;
    }

    void CleanUpContext()
    {
        attackContexts.Remove(GetInstanceID());
    }

    /// <summary>
    /// The cache counts as unset while it equals string.Empty, so an empty lookup result is fetched
    /// again on the next access.
    /// </summary>
    static string reviveText = string.Empty;
    public static string ReviveText
    {
        get
        {
            if (reviveText == string.Empty)
            {
                reviveText = Config.Instance.GetTextById(18138);
            }
            return reviveText;
        }
    }

    /// <summary>
    /// Static GameObjects that UnloadVFX destroys. UnloadVFX also drops every attack context.
    /// </summary>
    public static readonly List<GameObject> CleanupList = new List<GameObject>(); 
    public static void UnloadVFX()
    {
        attackContexts.Clear();
        foreach (var go in CleanupList)
        {
            Destroy(go);
        }
        CleanupList.Clear(); 
    }

    public void LaunchSkill(int skillid, List<HeroEraProto.SkillEffectData> targetArray, VoidCallback cb)
    {
        // OnFinished is stored before the empty check so that FinishCallback can still release the
        // caller when there are no targets.
        Battle.Instance.SetHightLightMode(false);
        OnFinished = cb;

        if (targetArray == null || targetArray.Count == 0)
        {
            Main.LogError("targetArray is empty");
            FinishCallback();
            return;
        }

		targetList = targetArray;

        // Arms the kAttackTimeout fallback. FinishCallback cancels it on normal completion.
        Invoke("FinishCallback", kAttackTimeout);
        targetTotalCounts = targetList.Count;

	    targetsItr = targetList.GetEnumerator();

        AttackContext context = GetContextRef();
        // If the skill cannot be read, the preparation and animation are skipped and the hits are
        // dealt at once through HitTargets.
        var skillCfg = context.ReadSkill(skillid);
        if (!skillCfg.HasValue)
        {
            Main.LogError("Can't not find this AttackContext, id = {0}", skillid);
            HitTargets();
            return;
        }

        OnLaunchSkill();
    }

    protected virtual void OnLaunchSkill()
    {
        // Hides the header during the attack, then runs the pre-analysis, the prepare effect and
        // the attack animation in that order.
        UpdateEntityHeader(this, false);

        OnPrepareVFX(() =>
        {
            AttackPrepare();
            PlayAttackAnimation();
        });
    }

	void OnPrepareVFX(VoidCallback cb)
    {
	    // Refreshes context.ResponGrids for this skill. MoveTo, Fury and the fury highlight in
	    // PlayAttackAnimation all read it afterwards.
	    var context = GetContextRef();
	    var analydata = PreAnalyzing(this, targetList);

        context.ResponGrids.Clear ();
        context.ResponGrids.AddRange(analydata.ResponGrids);

	    // The skill name floats above the head only for skills that apply a buff to some target.
	    if (analydata.IsBuff && Header != null)
	    {
		    PlaySkill(context.skillName, Header.position);
	    }

        // 命中特效
        if (!context.IsFurySkill && IsPlayerLastAttack(this, analydata.DeadCount))
        {
            // The last-attack sequence plays for non-fury skills that finish off the remaining
            // enemies. Both branches call cb right away, so the attack does not wait for the
            // sequence.
            SequencerPlay.PlaySeq("SeqLastAttack", "@", transform, GamePoolType.Battle, null, null);
            cb();
        }
        else
        {
            cb();
        }
    }

	private void HitTarget(Entity target, HeroEraProto.SkillEffectData effdata, int totalCombo = 1, int remainCombo = 0)
    {
        // A missing target is logged and still counted toward completion through
        // OnAttackCompleted, so the counter can reach zero.
        var context = GetContextRef();
        if (target)
            target.OnHit(this, effdata, context.underAttackEffect, totalCombo, remainCombo);
        else
        {
            Main.LogError("Can't not get the target.");
            OnAttackCompleted();
        }
    }

    void HitTargets()
    {
        // Fury skills go through the combo-driven Fury path; every other skill hits each target
        // once through CommonProcessor.
        var context = GetContextRef();
        if (context.IsFurySkill)
        {
            Fury();
        }
        else
        {
            CommonProcessor ();
        }
    }

	void CommonProcessor () {
	    // Returns early when no target list was ever set, without calling OnAttackCompleted. In
	    // that case completion relies on the kAttackTimeout fallback.
	    var context = GetContextRef();
		if (targetsItr == null)
		{
			Main.LogError("Fatal error, Target list is empty.");
			return;
		}

	    targetsItr.Reset();
        while (targetsItr.MoveNext())
        {
            HeroEraProto.SkillEffectData effdata = targetsItr.Current;
            // 无野怪特殊目标点
            if (effdata.gird_id == 99)
            {
                // Grid id 99 skips the target lookup and applies the data to the attacker itself,
                // with the attacker as the source, so completion is still reported.
                OnHit(this, effdata);
                continue;
            }

            int grid = effdata.gird_id;
            HeroEraProto.CampType camp = (HeroEraProto.CampType)effdata.camp_id;
            Entity target = GetAttackActionTarget(grid, camp);
                
            // The hit sound plays once per target, before each hit.
            PlaySound(context.onHitMusic);
            HitTarget(target, effdata);
        }
	}
    void FuryHitTargets(int remainCombo)
    {
        // Differs from CommonProcessor in two ways: targets on the opposing side play hit1 and
        // return to idle after 0.5 s, and the combo counts are forwarded so OnHit applies state
        // changes only when remainCombo is 0.
        var context = GetContextRef();

        targetsItr.Reset();

        while (targetsItr.MoveNext())
        {
            HeroEraProto.SkillEffectData effdata = targetsItr.Current;
            // 无野怪特殊目标点
            if (effdata.gird_id == 99)
            {
                OnHit(this, effdata);
                continue;
            }

            int grid = effdata.gird_id;
            HeroEraProto.CampType camp = (HeroEraProto.CampType)effdata.camp_id;
            Entity target = GetAttackActionTarget(grid, camp);
                
            if (target != null && target.EnemyCamp == Camp)
            {
                target.PlayAnimationSchedule(EAnimationClip.hit1, EAnimationClip.idle1, 0.5f);
            }
            HitTarget(target, effdata, context.totalCombo, remainCombo);
		}

	}
    public virtual void OnAttackCompleted()
    {
        // Each target reports once, from OnHit when remainCombo is 0 or from a failure path, so
        // with 3 targets the third call finishes the attack. Calls beyond that push the counter
        // below zero and never finish again.
        if (--targetTotalCounts == 0)
        {
            FinishCallback();
            UpdateEntityHeader(this, Battle.Instance.OpenEyes);
        }
    }

    protected void FinishCallback()
    {
        // Cancels the timeout, turns off highlight mode, and returns the model to its place and
        // idle. OnFinished is cleared before it is invoked, so a later timeout or Die call cannot
        // invoke the caller a second time. Exceptions are logged rather than propagated.
        try
        {
            if(transform != null)
            {
                CancelInvoke("FinishCallback");
            }
            
            Battle.Instance.SetHightLightMode(false);
            MoveBack();

            if (OnFinished != null)
            {
                var cb = OnFinished;
                OnFinished = null;
                cb();
            }
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    void AllEnenies()
    {
        // The effect is placed at the opposing side's centre, and its hit callback triggers
        // HitTargets. The camera shakes 0.5 s after the effect spawns.
        var context = GetContextRef();
        var camp = EnemyCamp;
        Magic.PlayMagic(context.attackEffect, "@", Battle.Instance.GetCenter(camp), GamePoolType.Unreuseable, 0f,
                    (tar) =>
                    {
                        HitTargets();
                    },
                    (go) =>
                    {
                        Battle.DelayCall(0.5f, () =>
                            {
                                Utils.ShakeCamera(1f);
                            });

			            SoundController.PlayMusic(go, context.onAttackMusic, "@");
                    });
    }

    void Projectile()
    {
        // Handles each target in turn. A missing target is logged and counted as complete.
        // Same-side targets are hit directly without a projectile, except for fury skills.
        // Opposing targets get projectiles aimed at their chest bone, or at their root when the
        // bone is missing.
        var context = GetContextRef();
		targetsItr.Reset ();
        while (targetsItr.MoveNext())
        {
            HeroEraProto.SkillEffectData skillEffectData = targetsItr.Current;
            int grid = skillEffectData.gird_id;
            HeroEraProto.CampType camp = (HeroEraProto.CampType)skillEffectData.camp_id;
            Entity target = GetAttackActionTarget(grid, camp);

            if (target == null)
            {
                Main.LogError("Fail to launch projectile. Can't find the target = {0}, camp = {1}. SkillID = {2}", skillEffectData.gird_id, (HeroEraProto.CampType)skillEffectData.camp_id, context.skill);
                OnAttackCompleted();
                continue;
            }

            // Same-camp targets such as heal or buff recipients are hit without a projectile;
            // for rage skills they are hit by Fury.
            if (camp == Camp)
            {
                if (!context.IsFurySkill)
                    HitTarget(target, skillEffectData);
                continue;
            }

            Vector3 targetPos = target.transform.position;
            if (target.Model != null)
            {
                Transform bo = target.Model.GetBone(Model.Bone.Chest);
                if (bo != null)
                {
                    targetPos = bo.position;
                }
            }

            if (!IsValidEffectStr(context.attackEffect))
            {
                // An invalid attack effect is only logged. The projectiles are still launched so
                // their hit callbacks still reach the targets.
                Main.LogError ("Invalid Skill VFX, SkillID : {0}, Name : {1}", context.skill, context.skillName);
            }

            if (context.IsFurySkill)
            {
                // Fury projectiles carry no hit callback; the damage comes from Fury, which is
                // scheduled 0.3 s after the loop.
                OnProjectileHit(targetPos, null);
            }
            else
            {
			    OnProjectileHit(targetPos, (remainCombo) =>
			    {
				    HitTarget(target, skillEffectData, context.totalCombo, remainCombo);
			    });
            }
        }

        if (context.IsFurySkill)
        {
            Battle.DelayCall(0.3f, Fury);
        }
    }

    void OnProjectileHit(Vector3 targetPos, Action<int> cb)
    {
        // Launches totalCombo projectiles 0.2 s apart, each flying 0.3 s from this entity to
        // targetPos. For example, with totalCombo 3 they leave at 0, 0.2 and 0.4 s with
        // remainCombo 2, 1 and 0, so only the last one applies final state in OnHit.
        var context = GetContextRef();

        for (int i = 0; i < context.totalCombo; i++)
        {
            // Computed into a loop-local variable so each delayed closure keeps its own countdown
            // value.
            int remainCombo = context.totalCombo - i - 1;
            Battle.DelayCall(0.2f * i, () =>
            {
                Magic.PlayMovingMagic(context.attackEffect, "@", 0.3f, iTween.EaseType.linear, transform.position, targetPos,
                    () =>
                    {
                        PlaySound(context.onHitMusic);
                        if (cb != null)
                        {
                            cb(remainCombo);
                        }
                    },
                    (go) =>
                    {
                        SoundController.PlayMusic(go, context.onAttackMusic, "@");
                    },
                    GamePoolType.Unreuseable
                );
            });
        }
    }

    Entity GetAttackActionTarget(int grid, HeroEraProto.CampType camp)
    {
		// Resolves the target through Battle's entity-or-boss lookup for the given grid and camp.
		return Battle.Instance.GetEntityOrBoss(grid, camp);
    }

    void DynamicGrid()
    {
        // Plays the effect on every grid in the skill range around this entity. Only the first
        // effect carries the hit callback, so HitTargets runs once no matter how many grids are
        // covered.
        var context = GetContextRef();
        List<Grid> grids = Battle.Instance.GetGridsByRange(context.range, Index, Camp);
        bool bf = false;

        foreach (var grid in grids)
        {
            if (!bf)
            {
                Magic.PlayMagic(context.attackEffect, "@", grid.transform, GamePoolType.Unreuseable, 0f,
                (tar) =>
                {
                    HitTargets();
                },
                (go) =>
                {
                    SoundController.PlayMusic(go, context.onAttackMusic, "@");
                }
                );
                bf = true;
            }
            else
            {
                Magic.PlayMagic(context.attackEffect, "@", grid.transform, GamePoolType.Unreuseable, 0f, null, null);
            }
        }
    }

    void FixGrid()
    {
        var context = GetContextRef();
        List<Grid> grids = Battle.Instance.GetGridsByRange(context.range, Index, Camp);

        // The effect is placed at the average of the range grids' Underpainting positions. For
        // example, grids at x = 0 and x = 4 give x = 2.
        Vector3 center = Vector3.zero;
        foreach (var grid in grids)
        {
            center += grid.Underpainting.position;
        }

        center /= grids.Count;

        Magic.PlayMagic(context.attackEffect, "@", center, GamePoolType.Unreuseable, 0f,
            (tar) =>
            {
                HitTargets();
            },
            (go) =>
            {
                SoundController.PlayMusic(go, context.onAttackMusic, "@");
            }
        );
    }

    void Ally()
    {
        // Like AllEnenies, but centred on the attacker's own side, for skills aimed at allies.
        var context = GetContextRef();
        Magic.PlayMagic(context.attackEffect, "@", Battle.Instance.GetCenter(Camp), GamePoolType.Unreuseable, 0f,
            (tar) =>
            {
                HitTargets();
            },
            (go) =>
            {
                SoundController.PlayMusic(go, context.onAttackMusic, "@");
            });
    }

    void MyGrid()
    {
        var context = GetContextRef();
        // Plays the effect at the attacker's own position and deals the hits from its hit
        // callback.
        Magic.PlayMagic(context.attackEffect, "@", transform.position, GamePoolType.Unreuseable, 0f,
            (tar) =>
            {
                HitTargets();
            },
            (go) =>
            {
                SoundController.PlayMusic(go, context.onAttackMusic, "@");
            }
        );
    }

    private delegate void AttackDelegate();

    private delegate string StringGettor(int val);

    void Fury()
    {
        // totalCombo starts at 1 and is replaced in the spawn callback by the StrongMagic combo
        // count. Both closures share remainCombo, so each hit callback applies the current count
        // and then decrements it. For example, with 3 combos the hits run with 2, 1 and 0; later
        // hit events are ignored unless they carry -1.
        var context = GetContextRef();

        int remainCombo = 0;
        context.totalCombo = 1;
        
        Magic.PlayMagic(context.strongMagic, "@", Battle.Instance.transform, GamePoolType.Unreuseable, 0f,
            (tar) =>
            {
                PlaySound(context.onHitMusic);

                if (remainCombo >= 0 || tar == -1)
                {
                    FuryHitTargets(remainCombo);
                    remainCombo--;
                }
            },
            (o) =>
            {
                // Without a spawned object or a StrongMagic component the combo setup is skipped,
                // and totalCombo and remainCombo keep the values 1 and 0 set above.
                if(o == null)
                    return;

                o.transform.position = Battle.Instance.GetCenter();
                // The effect is turned to face the enemy side: allies get no rotation and other
                // camps a 180° turn about y.
                o.transform.localEulerAngles = IsAlly ? Vector3.zero : new Vector3(0, 180f, 0); 

                var sm = o.GetComponent<StrongMagic>();

                if(sm == null)
                    return;

                // The array has nine slots indexed by grid index. Only entities on the opposing
                // side are attached, and each of them is moved to the highlight layer. The
                // completion callback of Attach turns highlight mode off.
                Transform[] trWithIndex = new Transform[9];
                foreach (var grid in context.ResponGrids)
                {
                    Entity en = grid.Entity ?? Battle.Instance.GetEntityOrBoss(grid.Index, grid.Camp);
                    if (en == null)
                        continue;

                    if (Camp == en.Camp)
                        continue;

                    trWithIndex[grid.Index] = en.transform;
                    en.SetModelLayer(Utils.LayerHightlight);
                }

                sm.Attach(trWithIndex, () =>
                {
                    Battle.Instance.SetHightLightMode(false);
                });

                context.totalCombo = sm.GetComboCount();
                remainCombo = context.totalCombo - 1;
            });
    }

    protected void Attack()
    {
        var context = GetContextRef();
        // A non-projectile attack without a valid effect skips the visuals and deals the hits at
        // once. Projectiles continue even then, because Projectile hits from its own callbacks.
        if (context.attackType != AttackType.Projectile && !IsValidEffectStr(context.attackEffect))
        {
            HitTargets();
            return;
        }

        // The array order must match the numeric values of AttackType: slot 0 does nothing, and
        // slots 1 to 6 map to the routines listed.
        var dict = new AttackDelegate[]
        {
            () => {},
            AllEnenies,
            Projectile,
            DynamicGrid,
            FixGrid,
            Ally,
            MyGrid        
        };

        // Attack types of 7 or higher match no entry and do nothing.
        if (((int)context.attackType) < 7)
            dict[(int)context.attackType]();
    }

    public void PlaySound(string effectSound)
    {
        // Invalid or empty sound names are skipped.
        if (IsValidEffectStr(effectSound))
            Utils.PlayEffectSound(Main.audio, effectSound, "@");
    }

    public Vector3 GetModelCenter()
    {
        // Falls back to the entity's own position when there is no model.
        if (Model != null)
        {
            return Model.transform.position;
        }
       return transform.position;
    }

    public void MoveBack(float time = 0.0f)
    {
        // Resets only the model's local position and rotation, then plays idle. Without a model
        // nothing changes.
        if (Model != null)
        {
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localEulerAngles = Vector3.zero;
            PlayAnimation(EAnimationClip.idle1, EAnimationClip.max);
        }
        
    }

    public void MoveTo(float time)
    {
        // Uses the first response grid that still resolves to an entity as the destination. If
        // none is found it logs and attacks on the spot.
        var context = GetContextRef();
        Entity target = null;
        foreach (var grid in context.ResponGrids)
        {
            Entity en = grid.Entity ?? Battle.Instance.GetEntityOrBoss(grid.Index, grid.Camp);
            if (en != null) 
            {
                target = en;
                break;
            }
        }

        if (target == null)
        {
            Main.LogError("can't find target.");
            Attack();
            return;
        }


        Vector3 targetPos = target.Model.transform.position;
        targetPos = new Vector3(targetPos.x, targetPos.y, targetPos.z);
        Vector3 mypos = Model.transform.position  ;
        // The model stops 3 units short of the target along the line between them. For example, a
        // target 10 units away ends with the attacker 7 units along that line.
        Vector3 dir = (targetPos - mypos).normalized* 3f ;//offest와 같은 개념으로 씀
        targetPos -= dir;

        Model.transform.LookAt(targetPos);

        // Durations of 0.1 s or less teleport the model. Longer ones tween it with iTween over the
        // given time.
        if (time <= 0.1f)
        {
            Model.transform.position = targetPos;
            return;
        }

        iTween.MoveTo(Model.gameObject, iTween.Hash("position", targetPos,
                    "time", time));

    }

    public Vector3 Offset { get; private set; }

    private OccupyType occupyType = OccupyType.One;

    /// <summary>
    /// Multi-cell units get an Offset of half their footprint: Four gives (1, 0, 1), Nine gives
    /// (1.5, 0, 1.5), and every other value gives zero.
    /// </summary>
    public OccupyType OccupyType
    {
        get { return occupyType; }
        set
        {
            occupyType = value;

            switch (occupyType)
            {
                case OccupyType.Four:
                    Offset = new Vector3(1, 0, 1);
                    break;
                case OccupyType.Nine:
                    Offset = new Vector3(1.5f, 0, 1.5f);
                    break;
                default:
                    Offset = Vector3.zero;
                    break;
            }
        }
    }

    /// <summary>
    /// Holds the grid indices this unit covers. The base Grid setter stores only the centre index,
    /// and Select walks this list.
    /// </summary>
    public readonly List<int> ContainGrids = new List<int>(9);

    /// <summary>
    /// The setter needs a non-null grid. It resets the list to the centre index, refreshes the
    /// grid's HUD position and fury display, and reparents the entity under the grid with zero
    /// local position and rotation.
    /// </summary>
    public virtual Grid Grid
    {
        get
        {
            return centerGrid;
        }
        set
        {
            centerGrid = value;
            ContainGrids.Clear();
            ContainGrids.Add(centerGrid.Index);
            centerGrid.ResetHudPos();
            centerGrid.SetFuryActive(FurySkillActive);
            transform.parent = centerGrid.transform;
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }
    }

    void PlayAttackAnimation()
    {
        var context = GetContextRef();
        // Only fury skills whose clip exists get the highlight and the fury animation, with Attack
        // delayed by furyTime. Everything else plays attack1 then idle, with Attack delayed by the
        // model's attackTime.
        if (context.IsFurySkill && Model.HasClip(context.attackAnim))
        {
            SetHightLight(true, context.ResponGrids);
            Model.PlayQueue(context.attackAnim, EAnimationClip.max);
            Battle.DelayCall(Model.furyTime, Attack);
        }
        else
        {
            Model.PlayQueue(EAnimationClip.attack1, EAnimationClip.idle1);
            Battle.DelayCall(Model.attackTime, Attack);
        }
    }

    void SetHightLight(bool hightLight, IEnumerable<Grid> respons)
    {
        // Switches this entity and every entity on the given grids between the highlight layer and
        // its own layer, and toggles Battle's highlight mode to match.
        if (hightLight)
        {
            SetModelLayer(Utils.LayerHightlight);
        }
        else
        {
            RevertModelLayer();
        }

        Battle.Instance.SetHightLightMode(hightLight);

        foreach (var grid in respons)
        {
            Entity entity = grid.Entity ?? Battle.Instance.GetEntityOrBoss(grid.Index, grid.Camp);
            if (entity == null)
                continue;

            if (hightLight)
            {
                entity.SetModelLayer(Utils.LayerHightlight);
            }
            else
            {
                entity.RevertModelLayer();
            }
        }
    }

    void DoDamage(HeroEraProto.EffectData effect, int totalCombo, int remainCombo)
    {
        // The colour follows the sign of the total value: negative gives the less-blood font,
        // positive the plus-blood font, and zero the buff font.
        StringGettor bubbleColor = (val) =>
            {
                if (val < 0)
                    return "font_less_blood";
                else if (val > 0)
                    return "font_plus_blood";
                return "font_buff";
            };

        // Indexed by effect.id, so the damage types are expected to run from 0 to 4 in the order
        // of the existing notes.
        StringGettor[] bubbleContent = new StringGettor[]
        {
            (val) => { return string.Empty;},                                           // 无
            (val) => { return val.ToString("+#;-#"); },                                 // 血量
            (val) => { return Config.Instance.GetTextById(18139);},                     // miss
            (val) => { return Config.Instance.GetTextById(18140) + val.ToString("+#;-#"); },      // 暴击
            (val) => { return Config.Instance.GetTextById(18141) + val.ToString("+#;-#"); },      // 无敌
        };

        string color = bubbleColor(effect.value);

        // The total is split evenly across combos with integer division. Damage never shows less
        // than 1 per hit: for example, -100 over 3 combos shows -33 per hit, and -2 over 3 rounds
        // to 0 and is forced to -1.
        int actValue = effect.value / totalCombo;
        if (effect.value < 0 && actValue > -1)
            actValue = -1;

        string text = bubbleContent[effect.id](actValue);

        // 弹跳字
        PlaySeqBubble(text, color, transform.position);
    	
    	// 当最后一击已经完成在进行状态变更
    	if(remainCombo == 0)
    	{
    		// 伤害/治愈滚动
        	Grid.GradualChange(effect.cur_hp / (float)MaxHp, () =>
        	{
            	// HP is committed only after the bar animation of the last combo ends, and only if
            	// the grid still holds an entity.
            	if (Grid.Entity != null)
            	{
                	CurHp = effect.cur_hp;
            	}
        	});
        }
	}

    public void OnHit(Entity spon, HeroEraProto.SkillEffectData onHitEffectData, string underHitEffect = "", int totalCombo = 1, int remainCombo = 0)
    {
        try
        {
            // Missing data still reports completion to the source, so the attacker's counter keeps
            // moving.
            if (onHitEffectData == null)
            {
                Main.LogError("there is no onHitEffectData!");
                if (spon != null)
                {
                    spon.OnAttackCompleted();
                }
                    
                return;
            }

            float delay = 0;

            int angerValue = onHitEffectData.anger_value;
            bool playShake = false;
            bool playHurt = false;
            bool withoutVfx = false;
            // delay grows by 1 for each effect that is applied, and it later stretches the
            // completion wait. Buffs and other effects apply only on the last combo, while damage
            // bubbles appear on every combo.
            foreach (var effect in onHitEffectData.effect)
            {
                switch ((HeroEraProto.SkillEffectType)effect.skill_effect_type)
                {
                    case HeroEraProto.SkillEffectType.skill_effect_type_Damage:
					{
						delay += 1;

						DoDamage (effect, totalCombo, remainCombo);

						// Both flags are overwritten by each damage effect, so they reflect the
						// last damage entry in the list.
						playHurt = effect.value < 0;
						playShake = effect.id == (int)HeroEraProto.DamageType.damage_type_Bash && effect.value < 0;
					}
                        break;
                    case HeroEraProto.SkillEffectType.skill_effect_type_Buff:
                    {
						if (remainCombo == 0) 
						{
	                        delay += 1;
	                        if (effect.round > 0)
	                        {
	                            AddBuff(effect.id, effect.value, effect.cur_hp);
	                        }
	                        else
	                        {
	                            RemoveBuff(effect.id, effect.value, effect.cur_hp);
	                        }
						}
                    }
                        break;
                    case HeroEraProto.SkillEffectType.skill_effect_type_Effect:
					{
						if (remainCombo == 0) 
						{
	                        delay += 1;

	                        if (!withoutVfx)
	                        {
	                            // A positive heal turns off the under-hit effect for the rest of
	                            // this hit.
	                            withoutVfx = (effect.id == (int)EBuffEffectType.INCREASE_HP || effect.id == (int)EBuffEffectType.ADD_HP_PER_ROUND)
	                                && effect.value > 0;
	                        }

	                        ExecuteSkillEffect(effect.id, effect.value, effect.cur_hp);
						}
                    }
                        break;
                }
            }

            if (Model)
            {
                if (playHurt)
                    Model.CrossFade(EAnimationClip.hit1, EAnimationClip.idle1, 0.2f);

                if (playShake)
                    Utils.ShakeCamera(1f);

                // The impact effect spawns at the chest bone, or at the grid's underpainting when
                // that bone is missing.
                if (playHurt && IsValidEffectStr(underHitEffect) && !withoutVfx)
                {
                    Vector3 pos;
                    Transform bone = Model.GetBone(Model.Bone.Chest);
                    if (bone == null)
                    {
                        Main.LogError("Bone is invalid. ModelID = {0}", ModelID);
                        pos = Grid.Underpainting.position;
                    }
                    else
                    {
                        pos = bone.position;
                    }

                    Magic.PlayMagic(underHitEffect, "@", pos, GamePoolType.Unreuseable, 0, null, null);
                }
            }

            // 所有被伤害的TOP在这合并，只进行一次
            if (remainCombo == 0)
            {
                // The work inside this branch runs once per target per skill: the hit notice, the
                // death count, the fury update and the completion timer.
                Battle.Instance.OnEntityHit(Camp);
                
                if (spon != null)
                {
                    // 统一增加死亡人数
                    if (IsDead || DeadScheduler)
                    {
                        // Counts the kill for the source's side when this unit is dead or
                        // scheduled dead.
                        Battle.OnAttackCompeled(spon.Camp);
                    }
                }
                
                // 统一TOP增加怒气
                UpdateFuryValue(angerValue);
                
                // 自动Completed
                float time = delay * totalCombo * 0.25f + 0.3f + 1f;

                // The wait is delay × totalCombo × 0.25 + 1.3 seconds, and never less than 1.3.
                // For example, 2 effects over 3 combos wait 1.5 + 1.3 = 2.8 s before the source's
                // OnAttackCompleted runs.
                if (time < 1.3f)
                    time = 1.3f;
                Battle.DelayCall(time, () =>
                {
                    if (spon != null)
                    {
                        spon.OnAttackCompleted();
                    }
                });
            }
        }
        catch (Exception exp)
        {
            // 至少保证法术都释放完了
            if (spon != null)
            {
                // Even after an exception the source still receives one completion for this
                // target, so its counter can still reach zero.
                spon.OnAttackCompleted();
            }

            Main.LogException(exp);
        }
    }

    public virtual UnityEngine.Vector3 EulerAngles
    {
        get
        {
            // The base facing is 180° about y; subclasses may override it.
            return new Vector3(0, 180f, 0);
        }
    }

    public void UpdateHeader(bool active, bool dependEye = true, bool nameOrRevice = true)
    {
        // The header is placed Tall units above the grid's HUD root, turned toward the main camera
        // and pulled 5 units toward it, then given the fixed EulerAngles. It is shown only when
        // active is true and either dependEye is false or OpenEyes is on.
        GameObject header = HeaderPrefab;
        if (header != null)
        {
            spAssist.gameObject.SetActive(IsAssist);
            header.transform.position = Grid.HudRoot.position + new Vector3(0, Tall, 0);
            header.transform.LookAt(Camera.main.transform);
            header.transform.position += (Camera.main.transform.position- header.transform.position).normalized * 5f;
            header.transform.localEulerAngles = EulerAngles;
            lblName.text = GetHeaderName(nameOrRevice);
            
            bool showHeader = !dependEye || Battle.Instance.OpenEyes;
            header.gameObject.SetActive(active && showHeader);
        }
    }

    public void SetModelState(bool isDie)
    {
        if (!Model)
            return;

        Model.SetActive(!isDie);
    }

    public static void UpdateEntityHeader(Entity e, bool active)
    {
        // The rules are checked in order. Outside battle or in video battles the header is always
        // hidden, and enemies follow active. Dead allies while the layout is pending show the
        // revive text regardless of OpenEyes. Otherwise allies are hidden while the battle is
        // running and follow active in all remaining cases.
        if (e != null)
        {
            if (!Battle.IsBattling)
            {
                e.UpdateHeader(false);
            }
            else if (Battle.Instance.BattleType == Battle.Type.Video)
            {
                e.UpdateHeader(false);
            }
            else if (e.IsEnemy)
            {
                e.UpdateHeader(active);
            }
            else if (e.IsDead && Battle.IsWaitForLayerout())
            {
                e.UpdateHeader(true, false, false);
            }
            else if (Battle.IsRunning())
            {
                e.UpdateHeader(false);
            }
            else
            {
                e.UpdateHeader(active);
            }
        }
    }

    public string GetHeaderName(bool normal)
    {
        // The normal form is the quality colour prefix followed by the name; the other form is red
        // followed by the revive text.
        if (normal)
        {
            return string.Format("{0}{1}", qualityColorString, entityName);
        }
        else
        {
            return string.Format("{0}{1}", Color.red.ToHexString(), ReviveText);
        }
    }

    public virtual void ShowTextSeq(bool active) {
    }

    public static void PlaySeqBubble(string text, string color, Vector3 worldPos, float delay = -1)
    {
        // A delay of zero or less, including the default -1, plays the bubble at once. Any
        // positive delay defers it through Battle.DelayCall.
        if (delay <= 0)
        {
            PlayBloodBubble(text, color, worldPos);
        }
        else{
            Battle.DelayCall(delay, () =>
            {
                PlayBloodBubble(text, color, worldPos);
            });
        }
    }

    public static void PlayBloodBubble(string text, string color, Vector3 worldPos)
    {
        string seq = "SeqBubble";
        PlayBattleSeq(seq, worldPos, text, color, new Vector3(0, 80, -1));
    }

    public static void PlayBuffBubble(string text, Vector3 worldPos, string color = "font_less_blood")
    {
        string seq = "SeqBuffBubble";
        PlayBattleSeq(seq, worldPos, text, color, Vector3.zero);
    }

    public static void PlaySkill(string text, Vector3 worldPos)
    {
        string seq = "SeqSkill";
        PlayBattleSeq(seq, worldPos, text, string.Empty, new Vector3(0, 80, -1));
    }

    static void PlayBattleSeq(string seqName, Vector3 worldPos, string text, string color, Vector3 def)
    {
        // The sequence is spawned under the UI root. In its callback the world position is
        // converted to UI space, the label is offset by def, and the font is switched only when a
        // colour name is given.
        SequencerPlay.PlaySysSeq(seqName, null, UIManager.Instance().transform, null, seq =>
        {
            if (!seq)
                return;

            var label = seq.GetComponentInChildren<UILabel>();
            if (label == null)
            {
                Main.LogError("Fail to get the label");
                return;
            }

            seq.transform.position = Utils.WorldToUIPos(worldPos);
            label.transform.localPosition = def;
            label.text = text;

            if (!string.IsNullOrEmpty(color))
            {
                label.font = Utils.FindUIFontByName(color);
            }
        }, false);
    }

    public void SetModelLayer(int layer)
    {
        if (Model != null)
        {
            Model.SetLayer(layer);
        }
    }

    public void RevertModelLayer()
    {
        if (Model != null)
        {
            Model.RevertLayer();
        }
    }

    public override string ToString()
    {
        return string.Format("Name : {0}, Camp : {1}, Index : {2}", entityName, Camp, Index);
    }


    // 迁移每个继承类自行创建

    public static Entity CreateHero(int templateID, int resID, HeroEraProto.CampType camp, GamePoolType type, Action<Entity> onSpawned)
    {
        // Camp, IDs, name, fury and footprint are assigned right after Model.Spawn is called,
        // outside its callback. The model itself is attached and initialised inside the callback
        // before onSpawned runs. The name is resolved through the template row's Name text ID.
        GameObject obj = new GameObject();
        Entity entity = obj.AddComponent<EntityHero>();

        Model.Spawn(resID, entity.transform, type, (Model model) =>
        {
            entity.Model = model;
            entity.Model.Init(entity);
            if (onSpawned != null)
            {
                onSpawned(entity);
            }
        });
        
        // 临时读取
        Property pty = Config.Instance.GetRow(Config.Table.HeroTemplate, templateID);
        entity.entityName = Config.Instance.GetTextById(pty.GetProperty<int>(PID.Name));

        entity.Camp = camp;
        entity.ModelID = resID;
        entity.ID = templateID;
        entity.FuryValue = FurySkillConfig.InitializeValue;
        
        entity.OccupyType = OccupyType.One;

        return entity;
    }

    /// <summary>
    /// Returns null when the NPC row is missing. The Size column maps to an OccupyType that
    /// defaults to One. One builds an EntityNPC and every other size an EntityBoss, scaled 1.8 for
    /// Four and 2.5 for Nine in the spawn callback. The camp is always the enemy camp.
    /// </summary>
    public static Entity CreateNPC(int id, int resID, Action<Entity> onSpawned)
    {
        Entity entity = null;

        Property pty = Config.Instance.GetRow(Config.Table.NPC, id);
        if (pty == null)
        {
            Main.LogError("NPC ID : {0}", id);
            return null;
        }

        OccupyType oType = Property.ToEnum<OccupyType>(pty.GetProperty<int>(PID.Size, 0), OccupyType.One);
        GameObject obj = new GameObject();
        if (oType == OccupyType.One)
        {
            entity = obj.AddComponent<EntityNPC>();
        }
        else
        {
            entity = obj.AddComponent<EntityBoss>();
        }

        Model.Spawn(resID, entity.transform, GamePoolType.Battle, (Model model) =>
        {
            entity.Model = model;
            entity.Model.Init(entity);

            switch(oType)
            {
                case OccupyType.Four:
                    entity.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                    break;
                case OccupyType.Nine:
                    entity.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                    break;
                default:
                    entity.transform.localScale = Vector3.one;
                    break;
            }

            if (onSpawned != null)
            {
                onSpawned(entity);
            }
        });

        entity.ModelID = resID;
        entity.Camp = HeroEraProto.CampType.camp_type_Enemy;
        entity.ID = id;
        entity.entityName = Config.Instance.GetTextById(pty.GetProperty<int>(PID.Name));
        entity.OccupyType = oType;
        entity.FuryValue = FurySkillConfig.InitializeValue;

        return entity;
    }
}
