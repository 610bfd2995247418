/*
 * Shows a window that lists the player's friends or blocked players. Each list has its own UIPage,
 * found among the window's children and keyed by the enum value that matches the page object's
 * name. Opening the window picks the list kind and a page index, shows only that page, and copies
 * the matching list from FriendDataManager into a local list for the page. The page then calls
 * OnItemLoad with each row, which fills a FriendItem and binds its buttons to FriendDataManager
 * requests. System events for gifts, fetches, list changes and deletions copy the active list
 * again, and every handler reads the shared pageType.
 */
using HeroEraProto;
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIInteract : UIWin
{

    /// <summary>
    /// Title label; SwitchTo sets its text for the Friend and Black kinds only.
    /// </summary>
    private UILabel topic;
    /// <summary>
    /// Kind of list now shown. OnOpen sets it, and the arrow buttons, OnItemLoad and OnUpdatePage
    /// read it, so it must be a key present in pages before any of them runs.
    /// </summary>
    private UIInteractType pageType;
    private int num;
    /// <summary>
    /// Filled in InitPage from page object names. Looking up a kind that has no child page of the
    /// same name throws KeyNotFoundException.
    /// </summary>
    Dictionary<UIInteractType, UIPage> pages = new Dictionary<UIInteractType, UIPage>();

    /// <summary>
    /// InitPage replaces this with the UIPage components found under the window; SwitchTo walks it
    /// to show one page and hide the rest.
    /// </summary>
    private UIPage[] itemPages = new UIPage[2];


    /// <summary>
    /// Local lists handed to the pages. Sort clears and refills them, so each page holds this
    /// window's list object rather than the manager's.
    /// </summary>
    private List<CFriend> friendsList = new List<CFriend>();
    private List<CBlackList> blacksList = new List<CBlackList>();

    /// <summary>
    /// The order matters: InitItem finds the title label and arrow buttons, InitPage fills pages,
    /// and the listeners come last so no handler runs while pages is still empty.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitPage();
        InitListeners();

    }
    /// <summary>
    /// The CDN fetch and list-update events go straight to OnUpdatePage, while the gift, vitality
    /// and delete events show a tip first. Each AddListener here has a matching RemoveListener in
    /// OnDestroy.
    /// </summary>
    private void InitListeners()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_PRESENT_UPDATE, OnPresentUpdate);
        CSystemEventManager.AddListener(ESystemEventType.EN_CDN_FETCH_UPDATE, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.EN_GET_VITALITY_EVENT,OnVitalityEvent);
        CSystemEventManager.AddListener(ESystemEventType.EN_FRIEND_LIST_UPDATE, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.EN_BLACK_LIST_UPDATE, OnUpdatePage);
        CSystemEventManager.AddListener(ESystemEventType.EN_DELETE_LEAGUE, OnLeagueDelete);
    }

    /// <summary>
    /// Removes the same six handlers, so the event manager keeps no reference to a destroyed
    /// window.
    /// </summary>
    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_PRESENT_UPDATE, OnPresentUpdate);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_CDN_FETCH_UPDATE, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_GET_VITALITY_EVENT, OnVitalityEvent);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_FRIEND_LIST_UPDATE, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_BLACK_LIST_UPDATE, OnUpdatePage);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_DELETE_LEAGUE, OnLeagueDelete);
    }

    /// <summary>
    /// The payload must be a DeleteReturn, or the cast throws. The tip depends on which list the
    /// entry left; any other del_type shows no tip but still refreshes the page.
    /// </summary>
    void OnLeagueDelete(object obj)
    {
        var returnMsg = (DeleteReturn)obj;
        if(returnMsg.del_type == FriendType.FRIEND_TYPE_FRIEND)
        {
            UITipManager.Instance().ShowTip(19003);
        }
        else if(returnMsg.del_type == FriendType.FRIEND_TYPE_BLACK)
        {
            UITipManager.Instance().ShowTip(19015);
        }
        OnUpdatePage(null);
    }

    /// <summary>
    /// Shows a fixed tip, then copies the active list into its page again so the rows are redrawn.
    /// </summary>
    void OnVitalityEvent(object o)
    {
        UITipManager.Instance().ShowTip(19002);
        OnUpdatePage(null);
    }
    /// <summary>
    /// Same pattern after a gift: tip first, then a refresh.
    /// </summary>
    void OnPresentUpdate(object o)
    {
        UITipManager.Instance().ShowTip(19027);
        OnUpdatePage(null);
    }
    private void InitItem()
    {
        // FindChild returns null for a missing child, so the .gameObject access here throws unless
        // the prefab has this exact path.
        GameObject closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };

        // The arrows step from the indicator's current index, so the indicator must follow the
        // page that pageType names.
        var indicator = transform.FindChild("PageIndicator").GetComponent<UIPageIndicator>();

        GameObject left = transform.FindChild("Left").gameObject;
        UIEventListener.Get(left).onClick = (GameObject go) =>
        {
            UIPage current = pages[pageType];
            // Bounds are not checked here; on index 0 this asks GoToPage for -1.
            current.GoToPage(indicator.Current - 1);
        };

        GameObject right = transform.FindChild("Right").gameObject;
        UIEventListener.Get(right).onClick = (GameObject go) =>
        {
            UIPage current = pages[pageType];
            current.GoToPage(indicator.Current + 1);
        };

        topic = transform.FindChild("Title/Topic").GetComponent<UILabel>();
    
    }

    private void InitPage()
    {
        // Without includeInactive, GetComponentsInChildren skips inactive objects, so a page must
        // be active in the prefab when OnInit runs; each one is hidden below after Init.
        itemPages = transform.GetComponentsInChildren<UIPage>();

        foreach (var itemPage in itemPages)
        {
            // Each page object's name must equal a UIInteractType member name, or Enum.Parse
            // throws ArgumentException outside the try below. A second page with the same name
            // replaces the first in pages.
            UIInteractType type = (UIInteractType)Enum.Parse(typeof(UIInteractType), itemPage.gameObject.name);
            pages[type] = itemPage;

            try
            {
                if (!itemPage)
                {
                    Main.LogError("there is no page");
                    continue;
                }
                itemPage.Init();
                itemPage.gameObject.SetActive(false);
                // Every row the page loads goes through OnItemLoad, which picks the row filler by
                // pageType.
                itemPage.OnItemLoad = OnItemLoad;
            }
            catch (Exception e)
            {
                // An exception from one page is logged, and the loop moves on to the next page.
                Debug.LogException(e);
            }
        }
    }


    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        // Opening needs a page type (a UIFriendType, as the callers give it); the page number is 0
        // unless given. Without arguments the window shows whatever state it last had.
        if (args == null || args.Length < 1)
            return;

        pageType = (UIInteractType)args[0];
        // When present, args[1] must be a boxed int, or the cast throws InvalidCastException.
        num = args.Length > 1 ? (int)args[1] : 0;
        // Visibility and title are set first, then the data: UpdatePage opens the now-active page
        // and fills it.
        SwitchTo(pageType);
        UpdatePage(pageType, num);
        FriendDataManager.instance.ClearLeagueInfo();
    }
    /// <summary>
    /// Matches pages to the type by object name, the same rule InitPage uses, so only the page for
    /// type stays active. Other kinds keep the previous title text.
    /// </summary>
    private void SwitchTo(UIInteractType type)
    {
        foreach (var page in itemPages)
        {
            if (page.gameObject.name == type.ToString())
            {
                page.gameObject.SetActive(true);
            }
            else
            {
                page.gameObject.SetActive(false);
            }
        }

        switch (type)
        {
            case UIInteractType.Friend:
                topic.text = Config.Instance.GetTextById(14004);
                break;
            case UIInteractType.Black:
                topic.text = Config.Instance.GetTextById(25003);
                break;
        }
    }

    /// <summary>
    /// Opens the page, gives it data through Sort, then moves to pageIndex, so the jump lands on
    /// the freshly copied list.
    /// </summary>
    private void UpdatePage(UIInteractType type, int pageIndex)
    {
        UIPage page = pages[pageType];
        page.Open(this);
        Sort(type);
        page.GoToPage(pageIndex);
    }

    /// <summary>
    /// Copies the manager's current list into the local list in the manager's own order and gives
    /// it to the page. Kinds other than Friend and Black leave the page's data as it was.
    /// </summary>
    private void Sort(UIInteractType type)
    {
        UIPage page = pages[pageType];
        switch (type)
        {
            case UIInteractType.Friend:
                friendsList.Clear();
                friendsList.AddRange(FriendDataManager.Instance().friendList_);
                page.SetData(friendsList);
                break;
            case UIInteractType.Black:
                blacksList.Clear();
                blacksList.AddRange(FriendDataManager.Instance().blackList_);
                page.SetData(blacksList);
                break;
        }
    }

    /// <summary>
    /// Called by a page with a row transform and that row's element. The as-cast gives null when
    /// the element does not match pageType, and LoadItem then returns without touching the row.
    /// </summary>
    private void OnItemLoad(Transform item, object data)
    {
        var itemCmp = item.GetComponent<FriendItem>();
        switch (pageType)
        {
            case UIInteractType.Friend:
                var friendData = data as CFriend;
                LoadItem(friendData, itemCmp);
                break;
            case UIInteractType.Black:
                var blackData = data as CBlackList;
                LoadItem(blackData, itemCmp);
                break;
        }
    }

    /// <summary>
    /// Fills one friend row and binds its four buttons. When IsOverOneWeek is true for the last
    /// login time, the row shows a fixed icon, "ID: &lt;id&gt;" as the name, and blank profession,
    /// quality, level and favour. The login time and buttons are filled either way.
    /// </summary>
    private void LoadItem(CFriend friendData, FriendItem cItem)
    {
        if (friendData == null || cItem == null)
            return;
        cItem.Open(this, new object[] { friendData.iLeagueId_ });
        bool isRL = FriendDataManager.Instance().IsOverOneWeek(friendData.iLeagueLoginTime_);

        int tID = friendData.iTemplateId_;
        int iconTID = friendData.leagueIcon;

        cItem.Icon = isRL ? "icon_common_onbattle" : CPlayerDataManger.GetPlayerSprite(iconTID);

        int proType = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, tID, PID.Class, 0);
        cItem.Profession = isRL ? String.Empty : BagGoods.GetProfessionIcon((HeroProfession)proType);

        int quality = Config.Instance.GetColumn<int>(Config.Table.HeroQuality, friendData.iQuality_, PID.Type, 0);
        cItem.Quality = isRL ? String.Empty : BagGoods.GetIconOfQualityType((QualityType)quality);
        cItem.Name = isRL ? String.Format("ID: {0}",friendData.iLeagueId_) : friendData.strLeagueName_;

        cItem.Level = isRL ? String.Empty : String.Format("{0}:{1}", Config.Instance.GetTextById(13006), friendData.iLeagueLV_);


        // Favour text is the quality colour prefix followed by the favour value. Hatred is passed
        // as NONE, so only the favour branch of GetFavourOrHatred runs.
        var friendFavourState = FriendDataManager.Instance().GetFriendFavourState(friendData.iFavour_);
        var str = GetFavourOrHatred(friendFavourState, EEnemyHatredType.NONE, friendData.GetQualityType(friendFavourState), friendData.iFavour_);
        cItem.Favour = isRL ? String.Empty : str;
        cItem.LoginTime = FriendDataManager.Instance().GetLoginTime(friendData.iLeagueLoginTime_);

        //赠送按钮状态
        int presentNum = FriendDataManager.Instance().GetPresentNum(friendData.iLeagueId_);
        EDonateVitalityType dState = FriendDataManager.Instance().GetDonateVitalityState(presentNum);
        // A state outside these three cases leaves the left button's text and enabled state as
        // they were.
        switch (dState)
        {
            case EDonateVitalityType.EN_VITALITY_DONATE_AVAILABLE:
                {
                    int vitalityPresentNumMax =
                        MonoSingleton<FriendValueConfig>.Instance()
                            .GetFriendValueAttribute(10).iParamValue_;
                    cItem.ButtonL = Config.Instance.GetTextById(25015);
                    Utils.SetButtonEanble(cItem.GetButtonL(), true);
                    break;
                }
            case EDonateVitalityType.EN_VITALITY_DONATE_OVER:
                {
                    cItem.ButtonL = Config.Instance.GetTextById(25016);
                    Utils.SetButtonEanble(cItem.GetButtonL(), false);
                    break;
                }
            case EDonateVitalityType.EN_VITALITY_DONATE_TIMES_FULL:
                {
                    cItem.ButtonL = Config.Instance.GetTextById(25017);
                    Utils.SetButtonEanble(cItem.GetButtonL(), false);
                    break;
                }
        }

        //领取按钮状态
        int hadFetchNum = FriendDataManager.Instance().GetHadFetchNum(friendData.iLeagueId_);
        int canFetchNum = FriendDataManager.Instance().GetCanFetchNum(friendData.iLeagueId_);
        EGetVitalityType gState = FriendDataManager.Instance().GetVitalityState(hadFetchNum, canFetchNum);
        switch (gState)
        {
            case EGetVitalityType.EN_GRAY:
                {
                    cItem.ButtonR = Config.Instance.GetTextById(25018);
                    Utils.SetButtonEanble(cItem.GetButtonR(), false);
                    break;
                }
            case EGetVitalityType.EN_VITALITY_GET_AVAILABLE:
                {
                    cItem.ButtonR = Config.Instance.GetTextById(25018);
                    // Even in the available state, the button is disabled when canFetchNum is 0.
                    Utils.SetButtonEanble(cItem.GetButtonR(), canFetchNum == 0 ? false : true);
                    break;
                }
            case EGetVitalityType.EN_VITALITY_GET_OVER:
                {
                    cItem.ButtonR = Config.Instance.GetTextById(25020);
                    Utils.SetButtonEanble(cItem.GetButtonR(), false);
                    break;
                }
            case EGetVitalityType.EN_VITALITY_GET_TIMES_FULL:
                {
                    cItem.ButtonR = Config.Instance.GetTextById(25019);
                    Utils.SetButtonEanble(cItem.GetButtonR(), false);
                    break;
                }
        }

        // Assigning onClick replaces any earlier handler, so a row filled again sends requests
        // only for its current friend.
        UIEventListener.Get(cItem.GetButtonL()).onClick = (go)=>
        {
            FriendDataManager.Instance().RequstDonatedVitality(friendData.iLeagueId_);
        };
        UIEventListener.Get(cItem.GetButtonR()).onClick = (go) =>
        {
            FriendDataManager.Instance().RequstGetVitality(friendData.iLeagueId_);
        };

        UIEventListener.Get(cItem.GetBtnLook()).onClick = (go) =>
        {
            // The hero window opens only in the ReqFormation callback, with the info it returns.
            FriendDataManager.instance.ReqFormation(friendData.iLeagueId_, String.Empty, info =>
            {
                UIManager.Instance().OpenWindow(WinID.UIFriendHero, null, new object[] { info });
            });
        };

        UIEventListener.Get(cItem.GetBtnDel()).onClick = (go) =>
        {
            // Deleting needs confirmation: only a true status sends the request. The list then
            // refreshes through the EN_DELETE_LEAGUE event.
            UITipManager.Instance().ShowTip(19011, (status)=>
            {
                if (status)
                {
                    FriendDataManager.Instance().RequstDeleteLeague(FriendType.FRIEND_TYPE_FRIEND, friendData.iLeagueId_);
                }
            });
        };
    }

    /// <summary>
    /// Uses the same layout as a friend row, except that a stale entry gets an empty icon. There is
    /// no favour text and no right-button binding, and the left button only shows a tip.
    /// </summary>
    private void LoadItem(CBlackList blackData, FriendItem cItem)
    {
        if (blackData == null || cItem == null)
            return;
        cItem.Open(this, new object[] {blackData.iLeagueId_});
        bool isRL = FriendDataManager.Instance().IsOverOneWeek(blackData.iLeagueLoginTime_);

        int tID = blackData.iTemplateId_;
        int iconTID = blackData.leagueIcon;
        cItem.Icon = isRL ? String.Empty : CPlayerDataManger.GetPlayerSprite(iconTID);

        int proType = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, tID, PID.Class, 0);
        cItem.Profession = isRL ? String.Empty : BagGoods.GetProfessionIcon((HeroProfession)proType);

        int quality = Config.Instance.GetColumn<int>(Config.Table.HeroQuality, blackData.iQuality_, PID.Type, 0);
        cItem.Quality = isRL ? String.Empty : BagGoods.GetIconOfQualityType((QualityType)quality);
        cItem.Name = isRL ? String.Format("ID: {0}", blackData.iLeagueId_) : blackData.strLeagueName_;
        cItem.Level = isRL ? String.Empty : String.Format("{0}:{1}", Config.Instance.GetTextById(13006), blackData.iLeagueLV_);

        cItem.LoginTime = FriendDataManager.Instance().GetLoginTime(blackData.iLeagueLoginTime_);

        UIEventListener.Get(cItem.GetButtonL()).onClick = (go) =>
        {
            UITipManager.Instance().ShowTip(11102);
        };

        UIEventListener.Get(cItem.GetBtnLook()).onClick = (go) =>
        {
            FriendDataManager.instance.ReqFormation(blackData.iLeagueId_, String.Empty, info =>
            {
                UIManager.Instance().OpenWindow(WinID.UIFriendHero, null, new object[] { info });
            });
        };

        UIEventListener.Get(cItem.GetBtnDel()).onClick = (go) =>
        {
            UITipManager.Instance().ShowTip(19014, (status) =>
            {
                if (status)
                {
                    FriendDataManager.Instance().RequstDeleteLeague(FriendType.FRIEND_TYPE_BLACK, blackData.iLeagueId_);
                }
            });
        };

    }

    /// <summary>
    /// Favour text is used unless favourType is ZERO. A hatred other than NONE overwrites it, after
    /// an error is logged if both were set, and max matters only for hatred. The result always
    /// starts with the quality colour prefix, so ZERO favour with NONE hatred returns the prefix
    /// alone.
    /// </summary>
    string GetFavourOrHatred(EFriendFavourType favourType,EEnemyHatredType hatredType,QualityType quality,int cur,int max = 0)
    {
        string valueText = String.Empty;
        if (favourType != EFriendFavourType.EN_FRIEND_FAVOUR_ZERO)
        {
            valueText = FriendDataManager.Instance().SetFavour(cur, favourType);
            if (hatredType != EEnemyHatredType.NONE)
            {
                Main.LogError("Parameters: favour and hatred must one of them should be none!");
            }
        }
        if (hatredType != EEnemyHatredType.NONE)
        {
            valueText = FriendDataManager.Instance().SetHatred(cur,max);
        }

        return BagGoods.GetColorTextOfQualityType(quality) + valueText; 
    }

    /// <summary>
    /// Refreshes only while the current page is shown, so events that arrive while it is hidden do
    /// nothing and OnOpen reloads the data later. The Unity bool check on page is also false for a
    /// destroyed page.
    /// </summary>
    private void OnUpdatePage(object obj)
    {
        UIPage page = pages[pageType];
        if (page && page.gameObject.activeInHierarchy)
        {
            Sort(pageType);
        }
    }




}
