/*
 * Shows a read-only view of another league's five-slot formation: a league header, one icon per
 * occupied slot, and the stats, active skill and equipment of the selected slot. InitItem caches
 * every widget from fixed child paths and wires the clicks once. OnOpen takes a single
 * LeagueInfoProp, clears both panels, copies the data into friendData through SetData, and then
 * fills both panels. Clicking a slot changes curSelHeroIndex, clears the highlights and the hero
 * panel, and redraws only the hero half. The display methods only switch widgets on, so each of
 * them relies on the matching reset having hidden everything first.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendHero : UIWin
{
    /// <summary>
    /// Widget handles for one formation slot. The collider on parent is what makes the slot
    /// clickable, and sel is the highlight drawn over the chosen slot.
    /// </summary>
    class HeroIconItem
    {
        public GameObject parent = null;
        public UISprite icon = null;
        public UISprite frame = null;
        public UILabel qualityNum = null;
        public UILabel level = null;
        public UISprite sel = null;
    }
    /// <summary>
    /// Sets the size of the icon array and the formation array and bounds every slot loop. The
    /// scene must have the children Item1 through Item5 to match.
    /// </summary>
    const int MaxHeroNum = 5;

    UILabel lableLeagueName = null;
    UILabel labelLeagueLevel = null;
    UILabel labelLeaguePower = null;

    UILabel labelHeroName = null;
    UILabel labelHeroLevel = null;
    UILabel labelHP = null;
    UILabel labelAttack = null;
    UILabel labelAttackName = null;
    UILabel labelPhysicalDefence = null;
    UILabel labelMagicDefence = null;

    GameObject goCaptainSkill = null;
    UISprite spriteCaptainSkill = null;
    GameObject goHeroSkill = null;
    UISprite spriteHeroSkill = null;

    GameObject goHeroWeapon = null;
    UISprite spriteHeroWeapon = null;
    UISprite spriteHeroWeaponFrame = null;
    GameObject goHeroArmor = null;
    UISprite spriteHeroArmor = null;
    UISprite spriteHeroArmorFrame = null;
    GameObject goHeroDecoration = null;
    UISprite spriteHeroDecoration = null;
    UISprite spriteHeroDecorationFrame = null;

    UISprite heroIcon = null;
    /// <summary>
    /// Local copy of the viewed league, filled by SetData. A formation entry stays null for an
    /// empty slot, and every display method treats null as nothing to draw.
    /// </summary>
    class FriendData
    {
        public int leagueID = 0;
        public string leagueName = null;
        public int leagueLevel = 0;
        public int leaguePower = 0;
        //英雄按站位进行排序:1-5
        public FormationUnit[] formation = new FormationUnit[MaxHeroNum];
    };

    /// <summary>
    /// Filled by InitItem. Index i maps to the child named Item(i+1).
    /// </summary>
    HeroIconItem[] heroIconArray = new HeroIconItem[MaxHeroNum];
    FriendData friendData = new FriendData();
    /// <summary>
    /// Zero-based selected slot. OnOpen does not reset it, so a reopened window keeps highlighting
    /// the slot chosen last time.
    /// </summary>
    int curSelHeroIndex = 0;

    /// <summary>
    /// InitItem runs once here, so every cached widget and click handler exists before OnOpen uses
    /// it.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    void InitItem()
    {
        // Each path is relative to this window's root. If a child is missing, Find returns null
        // and the chained GetComponent call throws.
        lableLeagueName = transform.Find("LeagueInfo/leagueName").GetComponent<UILabel>();
        labelLeagueLevel = transform.Find("LeagueInfo/LeagueLevel/value").GetComponent<UILabel>();
        labelLeaguePower = transform.Find("LeagueInfo/LeaguePower/value").GetComponent<UILabel>();

        labelHeroName = transform.Find("HeroProperty/Name/value").GetComponent<UILabel>();
        labelHeroLevel = transform.Find("HeroProperty/Level/value").GetComponent<UILabel>();
        labelHP = transform.Find("HeroProperty/HP/value").GetComponent<UILabel>();
        labelAttack = transform.Find("HeroProperty/Attack/value").GetComponent<UILabel>();
        labelAttackName = transform.Find("HeroProperty/Attack/key").GetComponent<UILabel>();
        labelPhysicalDefence = transform.Find("HeroProperty/PhysicalDefence/value").GetComponent<UILabel>();
        labelMagicDefence = transform.Find("HeroProperty/MagicDefence/value").GetComponent<UILabel>();

        //技能
        goHeroSkill = transform.Find("HeroProperty/Skill/Grid/0_Hero").gameObject;
        spriteHeroSkill = transform.Find("HeroProperty/Skill/Grid/0_Hero/icon").GetComponent<UISprite>();
        goCaptainSkill = transform.Find("HeroProperty/Skill/Grid/1_Captain").gameObject;
        spriteCaptainSkill = transform.Find("HeroProperty/Skill/Grid/1_Captain/icon").GetComponent<UISprite>();

        //装备
        goHeroWeapon = transform.Find("HeroProperty/Equip/Grid/0_Weapon").gameObject;
        spriteHeroWeapon = transform.Find("HeroProperty/Equip/Grid/0_Weapon/icon").GetComponent<UISprite>();
        spriteHeroWeaponFrame = transform.Find("HeroProperty/Equip/Grid/0_Weapon/frame").GetComponent<UISprite>();
        goHeroArmor = transform.Find("HeroProperty/Equip/Grid/1_Armor").gameObject;
        spriteHeroArmor = transform.Find("HeroProperty/Equip/Grid/1_Armor/icon").GetComponent<UISprite>();
        spriteHeroArmorFrame = transform.Find("HeroProperty/Equip/Grid/1_Armor/frame").GetComponent<UISprite>();
        goHeroDecoration = transform.Find("HeroProperty/Equip/Grid/2_Decoration").gameObject;
        spriteHeroDecoration = transform.Find("HeroProperty/Equip/Grid/2_Decoration/icon").GetComponent<UISprite>();
        spriteHeroDecorationFrame = transform.Find("HeroProperty/Equip/Grid/2_Decoration/frame").GetComponent<UISprite>();

        heroIcon = transform.FindChild("HeroIcon").GetComponent<UISprite>();

        // Both skill cells share one handler. OnClickSkill tells them apart by the leading digit
        // of their names, 0_Hero and 1_Captain.
        UIEventListener.Get(goCaptainSkill).onClick = OnClickSkill;
        UIEventListener.Get(goHeroSkill).onClick = OnClickSkill;

        for (int i = 0; i < MaxHeroNum; i++)
        {
            heroIconArray[i] = new HeroIconItem();
            // Slot children are named Item1 to Item5. OnClickHero gets the index back by parsing
            // the digits after "Item" and subtracting one.
            heroIconArray[i].parent = transform.Find("Formation/Grid/Item" + (i + 1).ToString()).gameObject;
            heroIconArray[i].icon = transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/icon").GetComponent<UISprite>();
            heroIconArray[i].frame = transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/frame").GetComponent<UISprite>();
            heroIconArray[i].qualityNum = transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/qualityNum").GetComponent<UILabel>();
            heroIconArray[i].level = transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/level").GetComponent<UILabel>();
            heroIconArray[i].sel = transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/sel").GetComponent<UISprite>();
            UIEventListener.Get(heroIconArray[i].parent).onClick = OnClickHero;
        }
        UIEventListener.Get(transform.Find("BntBack").gameObject).onClick =
        delegate(GameObject obj)
        {
            UIManager.Instance().CloseWindow(this, null, true);
        };
    }


    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // With any argument count other than one, the window keeps whatever it showed before,
        // because the resets below are skipped too.
        if (args.Length != 1)
        {
            return;
        }

       // args[0] must be a LeagueInfoProp, or the cast throws InvalidCastException.
       HeroEraProto.LeagueInfoProp info = (HeroEraProto.LeagueInfoProp)args[0];
       int id = info.league_icon;
       heroIcon.spriteName = CPlayerDataManger.GetPlayerSprite(id);

        // The resets run before the Display calls because those only turn widgets on. Without the
        // resets, slots or equipment missing from the new data would keep the previous league's
        // visuals.
        ResetLeagueDisplay();
        ResetHeroDisplay();
        SetData(info);
        DisplayLeaugeInfo();
        DisplayHeroInfo();
    }

    //设置C#层数据同步到UI显示上
    private void SetData(HeroEraProto.LeagueInfoProp info)
    {
        friendData.leagueID = info.league_id;
        friendData.leagueName = info.league_name;
        friendData.leagueLevel = info.league_lvl;
        friendData.leaguePower = info.league_power;
        // Clearing every slot first means that slots not covered by info.unit, or holding
        // template_id 0, end up null instead of keeping the previous league's hero.
        for (int i = 0; i < friendData.formation.Length; ++i)
        {
            friendData.formation[i] = null;
        }
        // Proto unit i becomes formation slot i, and skipped units leave gaps. For example, if
        // unit 0 has template_id 0 and unit 3 is a real hero, slot 0 stays empty and the hero
        // shows in slot 3.
        for (int i = 0; i < info.unit.Count; i++)
        {
            if (info.unit[i].template_id == 0)
            {
                continue;
            }
            List<int> equipsID = new List<int>();
            List<int> equipsStrLV = new List<int>();
            // Entries with equip_id 0 are dropped, so equipsID and equipsStrLV stay parallel and
            // hold only real items. For example, ids [0, 7, 0] give one-element lists.
            for (int j = 0; j < info.unit[i].equip.Count; j++)
            {
                if (info.unit[i].equip[j].equip_id == 0)
                {
                    continue;
                }
                // The stored value is the template id looked up from the item id, not the raw
                // equip_id.
                equipsID.Add(BagGoods.GetTemplateIDByID(info.unit[i].equip[j].equip_id));
                equipsStrLV.Add(info.unit[i].equip[j].str_level);
            }
            // The slot index i is passed along with the level, quality and equipment, so each unit
            // knows its own position.
            friendData.formation[i] = new FormationUnit(i, info.unit[i].template_id, info.unit[i].level, info.unit[i].quality, equipsID, equipsStrLV);
        }
    }

    /// <summary>
    /// Hides every part of each slot and disables its collider, so empty slots ignore clicks.
    /// DisplayLeaugeInfo turns the parts back on only for occupied slots.
    /// </summary>
    void ResetLeagueDisplay()
    {
        lableLeagueName.text = string.Empty;
        labelLeagueLevel.text = string.Empty;
        labelLeaguePower.text = string.Empty;

        for (int i = 0; i < MaxHeroNum; i++)
        {
            heroIconArray[i].parent.collider.enabled = false;
            heroIconArray[i].icon.gameObject.SetActive(false);
            heroIconArray[i].frame.gameObject.SetActive(false);
            heroIconArray[i].qualityNum.gameObject.SetActive(false);
            heroIconArray[i].level.gameObject.SetActive(false);
            heroIconArray[i].sel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only hides the highlights. DisplayHeroInfo then turns on the one at curSelHeroIndex.
    /// </summary>
    void ClearHeroSelect()
    {
        for (int i = 0; i < MaxHeroNum; i++)
        {
            heroIconArray[i].sel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Blanks the hero panel and disables the skill and equipment colliders. A hero without a skill
    /// or item therefore leaves that cell hidden and unclickable.
    /// </summary>
    void ResetHeroDisplay()
    {
        labelHeroName.text = string.Empty;
        labelHeroLevel.text = string.Empty;
        labelHP.text = string.Empty;
        labelAttack.text = string.Empty;
        labelAttackName.text = string.Empty;
        labelPhysicalDefence.text = string.Empty;
        labelMagicDefence.text = string.Empty;

        goCaptainSkill.collider.enabled = false;
        spriteCaptainSkill.gameObject.SetActive(false);
        goHeroSkill.collider.enabled = false;
        spriteHeroSkill.gameObject.SetActive(false);

        goHeroWeapon.collider.enabled = false;
        spriteHeroWeapon.gameObject.SetActive(false);
        spriteHeroWeaponFrame.gameObject.SetActive(false);
        goHeroArmor.collider.enabled = false;
        spriteHeroArmor.gameObject.SetActive(false);
        spriteHeroArmorFrame.gameObject.SetActive(false);
        goHeroDecoration.collider.enabled = false;
        spriteHeroDecoration.gameObject.SetActive(false);
        spriteHeroDecorationFrame.gameObject.SetActive(false);
    }
    void DisplayHeroInfo()
    {
        // Keeps curSelHeroIndex within the array before either array is indexed.
        if (curSelHeroIndex >= friendData.formation.Length)
        {
            return;
        }
        //提示选择
        heroIconArray[curSelHeroIndex].sel.gameObject.SetActive(true);

        // For an empty selected slot, the highlight stays on and the panel stays blank from
        // ResetHeroDisplay.
        FormationUnit hero = friendData.formation[curSelHeroIndex];
        if (hero == null)
        {
            return;
        }
        labelHeroName.text = hero.name;
        labelHeroLevel.text = hero.lev.ToString();
        labelHP.text = hero.hp.ToString();
        // Physical heroes show phyAttack and all others show magAttack. The key label switches
        // between two configured captions to match the value shown.
        if (hero.AttackType == HeroAttackType.Phy)
        {
            labelAttack.text = hero.phyAttack.ToString();
            labelAttackName.text = Config.instance.GetTextById(13009) + ":";
        }
        else
        {
            labelAttack.text = hero.magAttack.ToString();
            labelAttackName.text = Config.instance.GetTextById(13010) + ":";
        }
        labelPhysicalDefence.text = hero.phyDefence.ToString();
        labelMagicDefence.text = hero.magDefence.ToString();

        //主动技能
        if (hero.ActiveSkill != 0)
        {
            // Only the active-skill cell is enabled in this method. The captain cell stays as
            // ResetHeroDisplay left it.
            goHeroSkill.collider.enabled = true;
            spriteHeroSkill.gameObject.SetActive(true);

            // The icon comes from the Skill table row keyed by ActiveSkill. If no row exists, the
            // cell is still shown and clickable but keeps its previous sprite name.
            Property heroTemplate = Config.instance.GetRow(Config.Table.Skill, hero.ActiveSkill);
            if (heroTemplate != null)
            {
                spriteHeroSkill.spriteName = heroTemplate.GetProperty<string>(PID.Icon, string.Empty);
            }
        }
        // Equips is read by fixed position: 0 is the weapon, 1 the armor and 2 the decoration,
        // matching the Equip/Grid children. A null entry leaves its cell hidden.
        Equip[] equips = hero.Equips;
        if (equips[0] != null)
        {
            goHeroWeapon.collider.enabled = true;
            spriteHeroWeapon.gameObject.SetActive(true);
            spriteHeroWeaponFrame.gameObject.SetActive(true);

            spriteHeroWeapon.spriteName = equips[0].icon;
            spriteHeroWeaponFrame.spriteName = BagGoods.GetIconOfQualityType(equips[0].qualityType);
            // The detail lambda captures this call's local equips array, so it reports the
            // equipment of the hero selected when the listener was added.
            UIDetail.AddListener(goHeroWeapon, () => equips[0].GetInfo());
        }
        if (equips[1] != null)
        {
            goHeroArmor.collider.enabled = true;
            spriteHeroArmor.gameObject.SetActive(true);
            spriteHeroArmorFrame.gameObject.SetActive(true);

            spriteHeroArmor.spriteName = equips[1].icon;
            spriteHeroArmorFrame.spriteName = BagGoods.GetIconOfQualityType(equips[1].qualityType);
            UIDetail.AddListener(goHeroArmor, () => equips[1].GetInfo());
        }
        if (equips[2] != null)
        {
            goHeroDecoration.collider.enabled = true;
            spriteHeroDecoration.gameObject.SetActive(true);
            spriteHeroDecorationFrame.gameObject.SetActive(true);
            spriteHeroDecoration.spriteName = equips[2].icon;
            spriteHeroDecorationFrame.spriteName = BagGoods.GetIconOfQualityType(equips[2].qualityType);
            UIDetail.AddListener(goHeroDecoration, () => equips[2].GetInfo());
        }
    }
    void DisplayLeaugeInfo()
    {
        // Runs after SetData, so these fields already hold the new league's values.
        lableLeagueName.text = friendData.leagueName;
        labelLeagueLevel.text = friendData.leagueLevel.ToString();
        labelLeaguePower.text = friendData.leaguePower.ToString();

        for (int i = 0; i < friendData.formation.Length; i++)
        {
            if (i >= MaxHeroNum)
            {
                break;
            }
            if (friendData.formation[i] == null)
            {
                continue;
            }
            // Re-enabling the collider is what makes an occupied slot clickable again after
            // ResetLeagueDisplay.
            heroIconArray[i].parent.collider.enabled = true;
            heroIconArray[i].icon.gameObject.SetActive(true);
            heroIconArray[i].qualityNum.gameObject.SetActive(true);
            heroIconArray[i].icon.spriteName = friendData.formation[i].icon;
            heroIconArray[i].frame.gameObject.SetActive(true);
            heroIconArray[i].frame.spriteName = BagGoods.GetIconOfQualityType(friendData.formation[i].qualityType);
            // The quality bonus appears only when QualityPerformance is positive. For example, 2
            // gives "+2" and 0 gives an empty label.
            heroIconArray[i].qualityNum.text = (friendData.formation[i].QualityPerformance > 0) ? string.Format("+{0}", friendData.formation[i].QualityPerformance) : string.Empty;
            heroIconArray[i].level.gameObject.SetActive(true);
            // A level of 30, for example, is shown as "LV-30".
            heroIconArray[i].level.text = "LV-" + friendData.formation[i].lev.ToString();
        }
    }

    void OnClickHero(GameObject go)
    {
        string prefix = "Item";
        // The clicked object's name gives the slot. For example, "Item3" parses to 3, which
        // becomes index 2.
        int index = int.Parse(go.name.Substring(prefix.Length));
        index = index - 1;
        // Indexes outside the array or beyond MaxHeroNum are ignored, and the current selection
        // stays.
        if (index < 0 || index >= friendData.formation.Length || index >= MaxHeroNum)
        {
            return;
        }

        // The order matters: highlights are cleared and the panel blanked before DisplayHeroInfo
        // draws the new slot. Otherwise the old highlight and the old equipment cells would
        // remain.
        curSelHeroIndex = index;
        ClearHeroSelect();
        ResetHeroDisplay();
        DisplayHeroInfo();
    }
    void OnClickSkill(GameObject go)
    {
        int index;
        // Only the first character of the name is parsed. "0_Hero" gives 0 and "1_Captain" gives
        // 1, while any other leading character does nothing.
        if (!int.TryParse(go.name.Substring(0, 1), out index))
        {
            return;
        }
        // Index 0 opens UISkillInfo with the selected FormationUnit as its only argument. Index 1
        // only writes a log line.
        if (index == 0)
        {
            //主角技
            UIManager.Instance().OpenWindow(WinID.UISkillInfo, null, new object[] { friendData.formation[curSelHeroIndex] });
        }
        else if (index == 1)
        {
            //队长技
            Main.Log("Click Captain Skill");
        }
    }
}
