/*
 * Lists battle helpers from friends in a paged view and lets the player pick or unpick one for the
 * next battle. OnInit finds the UIPage and subscribes to EN_BATTLE_HELPER_UPDATE. OnOpen and every
 * later update pass BattleHelperData's friendBattleList to the page, which calls OnItemLoad to
 * fill each row. Clicking a row toggles CurFriendLeagueID and closes the window, and closing
 * reopens UIBattleStartFriends.
 */
using UnityEngine;

public class UIFriendSelect : UIWin 
{
    #region Interface

    protected override void OnInit()
    {
        InitItem();

        CSystemEventManager.AddListener(ESystemEventType.EN_BATTLE_HELPER_UPDATE, OnUpdateEventHandler);

        // 引导
        OnPlayOpenAnimEnd = () => GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_BATTLE_HELPER_UPDATE, OnUpdateEventHandler);
    }

    private void OnUpdateEventHandler(object obj)
    {
        // Updates that arrive while the window is inactive are skipped. OnOpen runs this handler
        // directly, so the list is refreshed on opening.
        if(!gameObject.activeSelf)
          return ;
        
        // OnItemLoad is assigned before SetData so the page has the row callback when it fills
        // rows.
        page.OnItemLoad = OnItemLoad;
        page.SetData(BattleHelperData.Instance().friendBattleList);
    }

    #endregion

    #region Variable

    private UIPage page;
    #endregion

    #region Init

    private void InitItem()
    {
        page = transform.GetComponentInChildren<UIPage>();
        if (!page)
        {
            Main.LogError("UIFrientSelect has no UIPage Component!");
        }

        GameObject btnClose = transform.FindChild("close").gameObject;
        UIEventListener.Get(btnClose).onClick =
            (go) =>
            {
                UIManager.Instance().CloseWindow(this);
            };
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        page.Open(this);

        // Reuses the update path to load the current list, then shows the first page.
        OnUpdateEventHandler(null);
        page.GoToPage(0);
    }

    protected override void OnClose()
    {
        base.OnClose();

        // Every close, including the one after a row is picked, returns to UIBattleStartFriends.
        UIManager.Instance().OpenWindow(WinID.UIBattleStartFriends);
    }
    
    /// <summary>
    /// 绑定item 和数据
    /// </summary>
    /// <param name="item">模板item</param>
    /// <param name="data">数据</param>
    private void OnItemLoad(Transform item, object data)
    {
        BattleHelper friend = data as BattleHelper;
        // Data that is not a BattleHelper, or rows without a FriendItem, are left untouched.
        if (friend == null)
            return;
        FriendItem cItem = item.GetComponent<FriendItem>();
        if (!cItem)
            return;
        cItem.Open(this, 0, data);

        //头像，相对于英雄的头像
        Property heroTemplate = Config.Instance.GetRow(Config.Table.HeroTemplate, friend.heroTemplateID);
        if (heroTemplate == null)
            return;
        // The row icon is the hero template's Resource value turned into a string.
        int iResource = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, friend.heroTemplateID, PID.Resource);
        cItem.Icon = iResource.ToString();
        //卡片等级
        int _profession = heroTemplate.GetProperty<int>(PID.Class);
        cItem.Profession = BagGoods.GetProfessionIcon((HeroProfession)_profession);
        cItem.Quality = BagGoods.GetIconOfQualityType(friend.heroQualityType); 
        cItem.Level = Config.Instance.GetTextById(13006) + ":" + friend.heroLevel.ToString();

        //头像，相对于军团的头像
        int iLeagueResource = friend.leagueIcon;
        cItem.LeagueIcon = CPlayerDataManger.GetPlayerSprite(iLeagueResource);
        // A qualityShow of zero or less leaves the label blank. For example, 3 gives "+3".
        if (friend.qualityShow <= 0)
        {
            cItem.Qualitylevel = string.Format("");
        }
        else
        {
            cItem.Qualitylevel = string.Format("+{0}", friend.qualityShow);
        }
        //关系
        cItem.Relation = BagGoods.GetColorTextOfQualityType((QualityType)friend.relationLevel) + Config.Instance.GetTextById(friend.relationName);
        //友好度
        cItem.FriendShip = Config.Instance.GetTextById(14006) + ":" + friend.friendShip;
        //名字
        cItem.Name = friend.leagueName;

        //描述
        if (friend.leagueID == BattleHelperData.Instance().CurFriendLeagueID)
        {
            cItem.SetDesc(Config.Instance.GetTextById(14010), new Color32(255, 10, 10, 255));
        }
        else
        {
            cItem.SetDesc(Config.Instance.GetTextById(14009), new Color32(255, 255, 255, 255));
        }

        //按钮
        UIEventListener.Get(cItem.gameObject).onClick = 
            (go) => {
                // Clicking the chosen helper again sets -1 and clears the choice. Any other row
                // selects its league; for example, if cur is 42, clicking 42 gives -1 and clicking
                // 7 gives 7.
                int cur = BattleHelperData.Instance().CurFriendLeagueID;
                BattleHelperData.Instance().CurFriendLeagueID = (cur == friend.leagueID) ? -1 : friend.leagueID;
                UIManager.Instance().CloseWindow(this);

                // 引导
                GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
            };
    }

    #endregion
}
