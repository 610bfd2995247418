/*
 * Shows a hero's equipment slots and skill slots and opens the matching windows when a slot is
 * clicked. OnInit caches the scale tween and the Equips and Skills roots, then builds one
 * HeroPropertyItem per child. Each child is renamed to its index, so the click handlers can
 * recover the slot from the clicked object's name. Finally OnInit registers the DressEquip and
 * SaveSkill listeners, which OnDestroy removes. OnOpen stores args[0] as the current hero, replays
 * the scale tween and refreshes both rows. Because of this, OnInit must run before OnOpen or any
 * event, since the slot arrays only exist after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroProperty : WinItem
{
    /// <summary>
    /// Background sprite per equip slot, read as defaultIcons[i] for each child of Equips, so
    /// Equips may have at most three children.
    /// </summary>
    private string[] defaultIcons = new string[] { "icon_common_equip1", "icon_common_equip2", "icon_common_equip3" };
    private Transform              equipRoot     = null;
    private Transform              skillRoot     = null;
    private TweenScale             tweenScale    = null;
    private Hero                   hero          = null;
    private HeroPropertyItem[]     equipInfo     = null;
	private HeroPropertyItem[] 		skillInfo 	  = null;


    private List<HeroPropertyItem> equipList = new List<HeroPropertyItem>();

    protected override void OnInit()
	{
		base.OnInit();
        InitItem();
        SetEquipIcons();
        SetSkillIcons();
        InitListeners();
    }

    private void InitListeners()
    {
        CSystemEventManager.AddListener(ESystemEventType.DressEquip, OnDressEquip);
        CSystemEventManager.AddListener(ESystemEventType.SaveSkill, OnSaveSkill);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.DressEquip, OnDressEquip);
        CSystemEventManager.RemoveListener(ESystemEventType.SaveSkill, OnSaveSkill);
    }

    private void OnSaveSkill(object o)
    {
        // Skill refreshes are skipped while the panel is hidden; OnOpen refreshes the skills again
        // when it is shown.
        if (!gameObject.activeInHierarchy)
            return;
        UpdateSkillIcons(hero);
    }

    private void OnDressEquip(object o)
    {
        // If no hero has been opened, the cast yields null and UpdateEquipIcons returns without
        // changes.
        UpdateEquipIcons(hero as FormationUnit);
    }

    private void InitItem()
    {
        tweenScale = transform.GetComponent<TweenScale>();
        // When the opening scale tween finishes, the guide advances with a ClickButton event.
        tweenScale.onFinished = (tween) => { MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton); };

        equipRoot = transform.FindChild("Equips");
        skillRoot = transform.FindChild("Skills");
    }
    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1)
            return;
        // This is a direct cast, so args[0] must be a Hero or null; a null hero leaves the panel
        // unchanged.
        hero = (Hero)args[0];

		if(hero == null)
			return;

        if(tweenScale)
        {
            // Playing forward and then resetting replays the scale-in from its start on every
            // open.
            tweenScale.Play(true);
            tweenScale.Reset();
        }

        UpdateEquipIcons(hero as FormationUnit);
		UpdateSkillIcons (hero);
    }

    private void SetEquipIcons()
    {
        equipInfo = new HeroPropertyItem[equipRoot.childCount];
        for(int i=0; i<equipInfo.Length; ++i)
        {
            equipInfo[i] = equipRoot.GetChild(i).GetComponent<HeroPropertyItem>();
            // Component.name sets the child GameObject's name. OnEquipIcon relies on that name to
            // find the slot and to parse its index.
            equipInfo[i].name = i.ToString();
            equipInfo[i].Init();

            // Equip click handlers are attached once here, whereas skill handlers are reattached
            // on every UpdateSkillIcons call.
            UIEventListener.Get(equipInfo[i].gameObject).onClick = OnEquipIcon;
        }
    }

	private void SetSkillIcons()
	{
		skillInfo = new HeroPropertyItem[skillRoot.childCount];
		for(int i=0; i<skillInfo.Length; ++i)
		{
			skillInfo[i] = skillRoot.GetChild(i).GetComponent<HeroPropertyItem>();
			// Skill child i is treated as skill type (ESkillType)i, both in UpdateSkillIcons and
			// in OnSkillIcon, which parses this name back.
			skillInfo[i].name = i.ToString();
			skillInfo[i].Init();
		}
	}

    private void UpdateEquipIcons(FormationUnit unit)
    {
        if (unit == null)
            return;
        // Equips is indexed by slot and must hold at least as many entries as Equips has children.
        // A null entry shows the slot as empty.
        Equip[] equips = unit.Equips;
        for (int i = 0; i < equipInfo.Length; ++i)
        {
            Equip equip = equips[i];
            // Open(Parent) runs before the setters because those setters draw from Parent.DAtlas.
            equipInfo[i].Open(Parent);
            if (equip != null)
            {
                equipInfo[i].Icon = equip.icon;
                equipInfo[i].Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
                equipInfo[i].isDress = true;
                equipInfo[i].equipOnlyID = equip.onlyID;
                // IsEquipRelationValid recomputes the relation data on each call, so it runs once
                // per filled slot.
                bool isValid = IsEquipRelationValid(equip.templateID);
                equipInfo[i].Relation= isValid ? "xingxing4" : string.Empty;
            }
            else
            {
                equipInfo[i].Quality = string.Empty;
                equipInfo[i].Icon = string.Empty;
                equipInfo[i].isDress = false;
                equipInfo[i].equipOnlyID = 0;
                equipInfo[i].Relation = string.Empty;
            }
			equipInfo[i].BG = defaultIcons[i];
        }
    }

    /// <summary>
    /// Returns true if any active relation of type ChanceType.Equip lists goods with this
    /// templateID. For example, an active equip relation listing template 3001 makes an equip with
    /// template 3001 return true, while the same entry in an inactive relation is ignored.
    /// </summary>
    private bool IsEquipRelationValid(int templateID)
    {
        MonoSingleton<HeroRelationData>.instance.UpdateRelationData(hero);
        List<HeroRelationData.RelationData> datas = MonoSingleton<HeroRelationData>.instance.listRelationData;
        for(int i = 0; i < datas.Count; i++)
        {
            if (datas[i].isActive && datas[i].type == ChanceType.Equip)
            {
                foreach(var d in datas[i].listObjeData)
                {
                    if(d.goods.templateID == templateID)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The parameter shadows the hero field, and OnSaveSkill and OnOpen both pass that field in.
    /// </summary>
    private void UpdateSkillIcons(Hero hero)
	{
		for(int i=0; i<skillInfo.Length; ++i)
		{
			skillInfo[i].Open(Parent);
			int id=GetSkillID(hero,(ESkillType)i);
			// When no Skill row matches the id, the icon is cleared, which hides the slot's
			// sprite.
			Property skill=Config.instance.GetRow(Config.Table.Skill,id);
			if(skill!=null)
			{
				skillInfo[i].Icon=skill.GetProperty<string>(PID.Icon,string.Empty);
			}
			else
			{
				skillInfo[i].Icon=string.Empty;
			}
			UIEventListener.Get(skillInfo[i].gameObject).onClick=OnSkillIcon;
		}

		// This indexes skillInfo[2] and its first child, so Skills needs at least three children.
		Utils.SetButtonColor(skillInfo[2].transform.GetChild(0).gameObject,hero.finalSkillActive);
    }

    /// <summary>
    /// Any skill type not listed falls back to headerSkill.
    /// </summary>
    private int GetSkillID(Hero hero, ESkillType skillType)
    {
        switch (skillType)
        {
            case ESkillType.HeroSkill:
                return hero.ActiveSkill;
            case ESkillType.HeaderSkill:
                return hero.headerSkill;
            case ESkillType.FurySkill:
                return hero.FurySkill;
            default:
                return hero.headerSkill;
        }
    }

    private void OnEquipIcon(GameObject go)
    {
        HeroPropertyItem item = equipRoot.FindChild(go.name).GetComponent<HeroPropertyItem>();
        if (item == null)
            return;
        if (!item.isDress)
        {
            DressEquip dress = new DressEquip();
            // The slot index maps to equipment type index plus one: slot 0 becomes (EquipType)1
            // and slot 2 becomes (EquipType)3.
            int force = int.Parse(go.name);
            dress.type = (EquipType)(force+1);
            // For an empty slot this is 0, because UpdateEquipIcons clears it when the slot has no
            // equip.
            dress.onlyID = item.equipOnlyID;
            UIManager.Instance().OpenWindow(WinID.UIDress, null, dress);
        }
        else
        {
            var equip = Equip.GetEquip(item.equipOnlyID);
            UIManager.Instance().OpenWindow(WinID.UIEquipShow,null,equip,UIEquipShowType.FromDressEquip);
        }
    }

	private void OnSkillIcon(GameObject go)
    {
		int type;
		// Names that don't parse are ignored. A parsed value outside the three handled skill types
		// opens nothing.
		if(!(int.TryParse(go.name,out type)))
			return;
		switch((ESkillType)type)
		{
			case ESkillType.HeroSkill:
				UIManager.Instance().OpenWindow(WinID.UISkillInfo,null,hero);
				break;
			case ESkillType.HeaderSkill:
				// The captain skill window receives the hero's onlyID, while the other two windows
				// receive the Hero object itself.
				UIManager.Instance().OpenWindow(WinID.UICaptainSkill,null,hero.onlyID);
				break;
			case ESkillType.FurySkill:
				UIManager.Instance().OpenWindow(WinID.UIFurySkill,null,hero);
				break;
			default:
				break;
		}
    }
}
