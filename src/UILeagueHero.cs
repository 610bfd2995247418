/*
 * Shows another league's summary and up to five formation heroes from a LeagueInfoProp passed when
 * the window opens. OnInit finds the labels and the five slot widgets by path once. Each OnOpen
 * then hides every slot, copies the message into the reused friendData, and draws only the filled
 * slots. Each drawn slot gets a detail listener that returns its own hero's info.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILeagueHero : UIWin
{
    private const int MaxHeroNum = 5; // 英雄总数量

    private UILabel lableLeagueName; // 番号
    private UILabel labelLeagueLevel; // 番号等级
    private UILabel labelLeaguePower; // 番号战力

    /// <summary>
    /// Slot widgets. Index i maps to the child named Item(i+1); the size matches MaxHeroNum, though
    /// the loops use the literal 5.
    /// </summary>
    private UILeagueHero.HeroIconItem[] heroIconArray = new UILeagueHero.HeroIconItem[5]; // 英雄列表

    private int curSelHeroIndex; // 选中的英雄

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    #region Init
    private void InitItem()
    {
        lableLeagueName = base.transform.Find("LeagueInfo/leagueName").GetComponent<UILabel>();
        labelLeagueLevel = base.transform.Find("LeagueInfo/LeagueLevel/value").GetComponent<UILabel>();
        labelLeaguePower = base.transform.Find("LeagueInfo/LeaguePower/value").GetComponent<UILabel>();

        for (int i = 0; i < 5; i++)
        {
            heroIconArray[i] = new UILeagueHero.HeroIconItem();
            // Every slot must exist under Formation/Grid with icon, frame, qualityNum, level and
            // sel children, since each Find result is used directly.
            heroIconArray[i].parent = base.transform.Find("Formation/Grid/Item" + (i + 1).ToString()).gameObject;
            heroIconArray[i].icon = base.transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/icon").GetComponent<UISprite>();
            heroIconArray[i].frame = base.transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/frame").GetComponent<UISprite>();
            heroIconArray[i].qualityNum = base.transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/qualityNum").GetComponent<UILabel>();
            heroIconArray[i].level = base.transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/level").GetComponent<UILabel>();
            heroIconArray[i].sel = base.transform.Find("Formation/Grid/Item" + (i + 1).ToString() + "/sel").GetComponent<UISprite>();
        }

        UIEventListener.Get(base.transform.Find("BntBack").gameObject).onClick = delegate(GameObject obj)
        {
            UIManager.Instance().CloseWindow(WinID.UILeagueHero);
        };
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Any argument count other than one returns early, leaving whatever the previous opening
        // drew.
        if (args.Length != 1)
        {
            return;
        }
        HeroEraProto.LeagueInfoProp data = (HeroEraProto.LeagueInfoProp)args[0];

        // Reset must come first because display only turns filled slots on; otherwise a slot
        // filled last time but empty now would keep its old hero.
        ResetLeagueDisplay();
        SetData(data);
        DisplayLeaugeInfo();
    }

    /// <summary>
    /// One instance is reused across openings; its five formation slots line up with the five icon
    /// slots.
    /// </summary>
    private class FriendData
    {
        public int leagueID;
        public string leagueName;
        public int leagueLevel;
        public int leaguePower;
        public FormationUnit[] formation = new FormationUnit[5];
    }
    private UILeagueHero.FriendData friendData = new UILeagueHero.FriendData();

    // 设置数据
    private void SetData(HeroEraProto.LeagueInfoProp info)
    {
        friendData.leagueID = info.league_id;
        friendData.leagueName = info.league_name;
        friendData.leagueLevel = info.league_lvl;
        friendData.leaguePower = info.league_power;

        // Slots are cleared so heroes from an earlier message do not linger where this one has
        // none.
        for (int i = 0; i < friendData.formation.Length; ++i)
            friendData.formation[i] = null;

        for (int i = 0; i < info.unit.Count; i++)
        {
            // A zero template id marks an empty position. Its slot stays null and later units keep
            // their own index, so gaps stay in place.
            if (info.unit[i].template_id == 0)
                continue;

            List<int> equipIDList = new List<int>();
            List<int> strength_level = new List<int>();
            for (int j = 0; j < info.unit[i].equip.Count; j++)
            {
                // Empty equipment entries are skipped. The id and strength lists are appended
                // together, so entry j of one matches entry j of the other.
                if (info.unit[i].equip[j].equip_id == 0)
                    continue;
                equipIDList.Add(BagGoods.GetTemplateIDByID(info.unit[i].equip[j].equip_id));
                strength_level.Add(info.unit[i].equip[j].str_level);
            }
           
            // The position is the unit's index in the message, so the hero appears in the same
            // slot it occupies there.
            friendData.formation[i] = new FormationUnit(
                pos: i,
                templateId: info.unit[i].template_id,
                level: info.unit[i].level,
                qualityId: info.unit[i].quality,
                equipTemplateIDs: equipIDList,
                equipLevs: strength_level);
        }
    }

    private void ResetLeagueDisplay()
    {
        lableLeagueName.text = string.Empty;
        labelLeagueLevel.text = string.Empty;
        labelLeaguePower.text = string.Empty;

        for (int i = 0; i < 5; i++)
        {
            // The slot's collider is disabled so empty slots take no taps and show no detail.
            heroIconArray[i].parent.collider.enabled = false;
            heroIconArray[i].icon.gameObject.SetActive(false);
            heroIconArray[i].frame.gameObject.SetActive(false);
            heroIconArray[i].qualityNum.gameObject.SetActive(false);
            heroIconArray[i].level.gameObject.SetActive(false);
            heroIconArray[i].sel.gameObject.SetActive(false);
        }
    }

    private class HeroIconItem
    {
        public GameObject parent;
        public UISprite icon;
        public UISprite frame;
        public UILabel qualityNum;
        public UILabel level;
        public UISprite sel;
    }
    #endregion

    #region Display
    private void DisplayLeaugeInfo()
    {
        lableLeagueName.text = friendData.leagueName;
        labelLeagueLevel.text = friendData.leagueLevel.ToString();
        labelLeaguePower.text = friendData.leaguePower.ToString();

        for (int i = 0; i < friendData.formation.Length; ++i)
        {
            // Guards the icon array if the formation ever holds more slots than the five widgets.
            if (i >= 5)
                break;

            if (friendData.formation[i] == null)
                continue;

            // Copied into a local inside the loop so each detail callback keeps its own unit. The
            // shared for variable i would equal the array length by the time any callback runs.
            FormationUnit formationHeroData = friendData.formation[i];

            heroIconArray[i].parent.collider.enabled = true;
            heroIconArray[i].icon.gameObject.SetActive(true);
            heroIconArray[i].icon.spriteName = friendData.formation[i].icon;

            heroIconArray[i].frame.gameObject.SetActive(true);
            heroIconArray[i].qualityNum.gameObject.SetActive(true);
            heroIconArray[i].frame.spriteName = BagGoods.GetIconOfQualityType(friendData.formation[i].qualityType);
            // Quality performance 3 shows "+3"; zero or less leaves the label empty.
            heroIconArray[i].qualityNum.text = friendData.formation[i].QualityPerformance > 0 ?
                string.Format("+{0}", friendData.formation[i].QualityPerformance) : string.Empty;

            heroIconArray[i].level.gameObject.SetActive(true);
            // Level 12 shows as "LV-12".
            heroIconArray[i].level.text = "LV-" + friendData.formation[i].lev;
            UIDetail.AddListener(heroIconArray[i].parent, delegate()
            {
                return formationHeroData.GetInfo();
            });
        }
    }
    #endregion
}
