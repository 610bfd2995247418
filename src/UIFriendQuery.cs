/*
 * Lets the player search for other leagues by name or id and send friend invites from the results.
 * OnInit builds the widgets and subscribes to the query-result event. Query sends the typed text
 * to FriendDataManager, and when EN_QUERY_PLAYER_INFO fires, UpdatePlayers redraws the list from
 * queryList_. Result rows are cloned from a hidden template and kept in players for reuse, so
 * extra rows are hidden rather than destroyed. Each row's invite button runs a chain of checks
 * before it asks for an invite.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIFriendQuery : UIWin 
{
	#region Interface

	protected override void OnInit()
	{
		base.OnInit();
		InitItem();
        // The listener is added here and removed in OnDestroy, so it lives as long as the object,
        // not just while the window is open. OnQueryPlayer therefore checks whether the window is
        // active.
        CSystemEventManager.AddListener(ESystemEventType.EN_QUERY_PLAYER_INFO, new Callback<object>(OnQueryPlayer));
	}

	#endregion

    #region Init Item

    private UILabel lblCount;

    private Transform input;
    private UILabel lblInput;

    private Transform grid;
    private GameObject template;
    private List<FriendItem> players = new List<FriendItem>();

    private void InitItem() 
    {
        //Close
        GameObject btnClose = transform.FindChild("btnClose").gameObject;

        UIEventListener.Get(btnClose).onClick =
            (obj) =>
            {
                UIManager.Instance().CloseWindow(this);
            };

        lblCount = transform.FindChild("Count").GetComponent<UILabel>();

        grid = transform.FindChild("Players/Grid");
        // The template row is hidden so it never shows as a result. It exists only to be cloned in
        // UpdatePlayers.
        template = grid.FindChild("Item").gameObject;
        template.SetActive(false);

        input = transform.FindChild("Input");
        lblInput = input.FindChild("Label").GetComponent<UILabel>();
        lblInput.text = Config.Instance.GetTextById(25039);

        UILabel lblLeagueId = transform.FindChild("ID").GetComponent<UILabel>();
        // The player's own league id is shown after a configured caption, formatted as
        // "caption:id".
        lblLeagueId.text = string.Format("{0}:{1}", Config.Instance.GetTextById(25038), MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_id);

        //Query
        GameObject btnQuery = transform.FindChild("Query").gameObject;
        UIEventListener.Get(btnQuery).onClick =
            (go) =>
            {
                // When CheckCDWithGray returns false, the press is ignored, so repeated presses
                // within the cooldown send no new request.
                if (!Utils.CheckCDWithGray(btnQuery, 3))
                    return;

                Query();
            };
    }
    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_QUERY_PLAYER_INFO, new Callback<object>(OnQueryPlayer));
    }

    private void OnQueryPlayer(object obj)
    {
        // Results that arrive while the window is inactive are not drawn. OnOpen redraws the list
        // when the window opens again.
        if (gameObject.activeInHierarchy)
        {
            UpdatePlayers();
        }
    }

    private void Query() 
    {
        string str = input.GetComponent<UIInput>().text;
        // Empty input sends no request. This includes OnOpen without a search argument, which
        // calls Query on an empty field.
        if (string.IsNullOrEmpty(str))
            return;

        // Text equal to the player's own league name or id shows a tip and sends no search.
        if (MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_name == str 
            || MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_id.ToString() == str)
        {
            UITipManager.Instance().ShowTip(1600);
            return;
        }

        FriendDataManager.Instance().RequstQueryList(str);
    }

    //[1] 刷新列表
    private void UpdatePlayers() 
    {
        List<CPlayer> lists = FriendDataManager.Instance().queryList_;

        // The count label shows the current friend count against the friend limit, for example
        // "caption:12/50".
        lblCount.text = string.Format("{0}:{1}/{2}"
                , Config.Instance.GetTextById(14004)
                , FriendDataManager.Instance().friendList_.Count 
                , FriendDataManager.Instance().GetMaxLimit(ERelationShipType.EN_FRIEND));
       
        //追加Item
        if (players.Count <= lists.Count)
        {
            // When there are at least as many results as rows, existing rows are refilled and new
            // ones cloned for the rest. For example, 3 rows and 5 results reuse 3 rows and clone
            // 2.
            for (int i = 0; i < lists.Count; i++)
            {
                if (i < players.Count)
                {
                    SetItem(lists[i], players[i]);
                }
                else
                {
                    // The template is activated only for the clone, so the copy starts active, and
                    // is then hidden again.
                    template.SetActive(true);
                    GameObject go = NGUITools.AddChild(grid.gameObject, template);
                    template.SetActive(false);
                    // Each clone is named after its list index, so the names run "0", "1", "2",
                    // and so on.
                    go.name = i.ToString();
                    FriendItem item = go.GetComponent<FriendItem>();
                    item.Init();
                    players.Add(item);
                    SetItem(lists[i], item);
                }
            }
        }
        else 
        {
            // When there are fewer results than rows, the first lists.Count rows are refilled and
            // the rest hidden. For example, 5 rows and 2 results hide rows 2 to 4.
            for (int i = 0; i < players.Count; i++)
            {
                if (i < lists.Count)
                {
                    SetItem(lists[i], players[i]);
                }
                else
                {
                    players[i].gameObject.SetActive(false);
                }
            }
        }

        // Repositioning after rows are shown or hidden keeps the visible rows packed in the grid.
        grid.GetComponent<UIGrid>().Reposition();
    }

   //[2] 给Item赋值
    private void SetItem(CPlayer player,FriendItem cItem)
    {
        if (player == null || cItem == null)
            return;

        // Reactivating the row here brings back rows hidden by an earlier, shorter result list.
        cItem.gameObject.SetActive(true);

        //职业，品级
        int tableId = player.iTemplateId_;
        cItem.Open(this, tableId);

        int resourceId = player.leagueIcon;
        cItem.Icon = CPlayerDataManger.GetPlayerSprite(resourceId);
       

        int profession  = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, tableId, PID.Class);
        cItem.Profession = BagGoods.GetProfessionIcon((HeroProfession)profession);
        // iQuality_ is looked up in the HeroQuality table, and the Type column picks the quality
        // frame icon.
        int quality = Config.Instance.GetColumn<int>(Config.Table.HeroQuality, player.iQuality_, PID.Type);
        cItem.Quality = BagGoods.GetIconOfQualityType((QualityType)quality);

         //其他
        cItem.Name = player.strLeagueName_;
        cItem.Level = string.Format("{0}:{1}", Config.Instance.GetTextById(13006), player.iLeagueLV_);
        cItem.LeagueID = string.Format("ID:{0}", player.iLeagueId_);
        cItem.ButtonL = Config.Instance.GetTextById(25041);

        //添加按钮回调
        UIEventListener.Get(cItem.GetButtonL()).onClick = 
            (go) =>
            {
                // The checks run in this order: already a friend, a pending application in either
                // direction, a full friend list, then blacklisted. A blacklisted league is invited
                // only after the player confirms. The normal path invites and shows a tip at once.
                int inviteLeagueId = player.iLeagueId_;
                if (FriendDataManager.Instance().GetFriendInfo(inviteLeagueId) != null)
                {
                    UITipManager.Instance().ShowTip(1602);
                    return;
                }
                if (FriendDataManager.Instance().GetMOApplyInfo(inviteLeagueId) != null
                  || FriendDataManager.Instance().GetOMApplyInfo(inviteLeagueId) != null)
                {
                    UITipManager.Instance().ShowTip(37008);
                    return;
                }
                if (FriendDataManager.Instance().IsFriendListFull())
                {
                    UITipManager.Instance().ShowTip(37009);
                    return;
                }
                if (FriendDataManager.Instance().GetBlackInfo(inviteLeagueId) != null)
                {
                    UITipManager.Instance().ShowTip(19016, (isSure) =>
                    {
                        if (!isSure)
                            return;
                        FriendDataManager.Instance().RequstInviteFriend(inviteLeagueId);
                    });
                    return;
                }
                FriendDataManager.Instance().RequstInviteFriend(inviteLeagueId);
                UITipManager.Instance().ShowTip(19005);
            };
    }

    #endregion

    #region Method

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        // ClearPage empties queryList_ before UpdatePlayers, so a reopened window first shows no
        // result rows.
        ClearPage();
        UpdatePlayers();

        string str = string.Empty;
        // Exactly one argument is taken as the search text, which is then searched at once. Any
        // other count leaves the input empty, so Query sends nothing.
        if (args != null && args.Length >= 1 && args.Length < 2) 
        {
            str = (string)args[0];
        }
        UIInput ipt = input.transform.GetComponent<UIInput>();
        ipt.text = str;
        Query();
    }

    private void ClearPage()
    {
        // This list belongs to FriendDataManager, so clearing it also empties it for any other
        // reader.
        FriendDataManager.Instance().queryList_.Clear();
        lblInput.text = Config.Instance.GetTextById(25039);
    }

    #endregion
}
