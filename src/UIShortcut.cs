/*
 * Runs a collapsible panel of shortcut buttons for activity windows. InitComs creates one grid
 * child per BtnFunction value, wires each child to its window and hides them all. Setting OpenFlag
 * to true re-evaluates every button from activity data, and CheckVisible then sets the open/close
 * sprites and plays the tweens. Events registered in InitListeners refresh single buttons while
 * the window exists, and OnDestroy removes those listeners. The static Open shows the window only
 * while the team model view is current.
 */
using UnityEngine;

internal class UIShortcut : UIWin
{
    /// <summary>
    /// Indexed by BtnFunction values. Each slot matches the entries at the same index in sprites
    /// and in the click handlers built in InitComs.
    /// </summary>
    GameObject[] btnFunctions = new GameObject[(int)BtnFunction.kCount];

    /// <summary>
    /// kCount sizes every per-button array. Because those arrays are declared with both a size and
    /// an initializer, adding a value requires an entry at the same position in sprites and in the
    /// handler list, or the code will not compile.
    /// </summary>
    private enum BtnFunction
    {
        kCutdownTime = 0,   // OnlineReward
        kSign = 1,          // Sign
        kReward = 2,        // SevenDay
        kFirstCharge = 3,   // FirstCharge
        kMonthVip = 4,      // MonthVip
        kChargeReward = 5,  // ChargeReward
        kInvite = 6,        // InviteReward
        kCount = 7,         // count
    }

    const string kContent = "Content";
    const string kOpen = "BtnOpen";
    const string kSpOpen = "spOpen";
    const string kSpClose = "spClose";
    const string kGrid = "Grid";

    static readonly string[] sprites = new string[(int)(BtnFunction.kCount)]
    {
        "zxjl", "jingcaihuodong", "qrdl", "sclb", "yklb", "czhd", "yqyl",
    };


    UIGrid gridGenerator;
    GameObject btnOpen;
    UITweener[] tweeners;

    GameObject VisibleFlag;
    GameObject spOpen;
    GameObject spClose;

    protected override void OnInit()
    {
        InitComs();
        InitListeners();
    }

    protected override void OnOpen(object[] args)
    {
        // Setting OpenFlag to true refreshes every button and plays the tweens, so each open
        // recomputes which shortcuts appear.
        OpenFlag = true;
    }

    protected override void OnClose()
    {
        // Resetting the tweens on close makes the next open animate from the tweens' starting
        // state.
        foreach (var tweener in tweeners)
        {
            tweener.Reset();
        }
    }

    void InitComs()
    {
        // Handlers are listed in BtnFunction order. The first-charge handler asks for
        // first-recharge info and opens its window only in the reply callback.
        var kOnClickEvent = new UIEventListener.VoidDelegate[(int)(BtnFunction.kCount)]
        {
            (GameObject go) => { UIManager.Instance().OpenWindow(WinID.UIActInfo,null,UIActType.Online);},
            (GameObject go) => { UIManager.Instance().OpenWindow(WinID.UIAct); },
            (GameObject go) => { UIManager.Instance().OpenWindow(WinID.UIActInfo,null,UIActType.Sevenday); },
            (GameObject go) => 
            {
                MonoSingleton<ActDataManager>.instance.FirstRechargeInfoReq(()=>{
                    UIManager.Instance().OpenWindow(WinID.UIFirstCharge); }); 
            },
            (GameObject go) => { UIManager.Instance().OpenWindow(WinID.UIMonthVip); },
            (GameObject go) => { UIManager.Instance().OpenWindow(WinID.UIChargeReward); },
            (GameObject go) => { UIManager.Instance().OpenWindow(WinID.UIInvite); },
           
        };

        var tContent = transform.Find(kContent);
        tweeners = tContent.GetComponentsInChildren<UITweener>();

        btnOpen = transform.Find(kOpen).gameObject;
        spOpen = btnOpen.transform.Find(kSpOpen).gameObject;
        spClose = btnOpen.transform.Find(kSpClose).gameObject;

        // The getter reads spOpen.activeSelf, so each click flips whichever state the sprites
        // currently show.
        UIEventListener.Get(btnOpen.gameObject).onClick =
            (GameObject go) =>
            {
                OpenFlag = !OpenFlag;
            };

        gridGenerator = tContent.Find(kGrid).GetComponent<UIGrid>();

        // The loop below needs at least kCount children under the grid, because GetChild throws
        // for an index that does not exist.
        Utils.CopyFixNumChild(gridGenerator.transform, (int)(BtnFunction.kCount));
        for (int i = 0; i < (int)(BtnFunction.kCount); ++i)
        {
            Transform t = gridGenerator.transform.GetChild(i);
            t.name = i.ToString();
            btnFunctions[i] = t.gameObject;
            UIEventListener.Get(btnFunctions[i]).onClick = kOnClickEvent[i];

            UISprite icon = btnFunctions[i].GetComponentInChildren<UISprite>();
            if (icon != null)
            {
                icon.spriteName = sprites[i];
            }

            UILabel label = btnFunctions[i].GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = string.Empty;
            }

            // Every button starts hidden with its effect off. Only the Update/Show methods make
            // buttons visible later.
            SetUIMagicActive(btnFunctions[i], false);
            btnFunctions[i].SetActive(false);
        }

        gridGenerator.sorted = true;
        gridGenerator.comparison =
            (t1, t2) =>
            {
                // The comparison returns -1 only when t1 is inactive and t2 is active, so inactive
                // children sort ahead of active ones. It never returns 0, even for two children in
                // the same state.
                return (!t1.gameObject.activeSelf && t2.gameObject.activeSelf) ? -1 : 1;
            };
        gridGenerator.Reposition();
    }

    /// <summary>
    /// The open state has no field of its own; it is whatever spOpen shows. Setting false only
    /// collapses the panel. CheckVisible can still force a closed state when no button is visible.
    /// </summary>
    bool OpenFlag
    {
        get
        {
            return spOpen.activeSelf;
        }

        set
        {
            if (value)
            {
                UpdateSignUp();
                UpdateSevenRwd();
                UpdateOnlineRwd();
                UpdateMonthVIP();
                ShowFirstCharge();
                UpdateRechargeReward();
                ShowInvite();
                this.gridGenerator.Reposition();
            }
            CheckVisible(value);
        }
    }



    /// <summary>
    /// The object parameter lets this method also serve as an event listener. The sign button is
    /// shown on every call.
    /// </summary>
    void UpdateSignUp(object o = null)
    {
        var signedUpToday = HasSignUpToday();
        btnFunctions[(int)BtnFunction.kSign].SetActive(true);

        gridGenerator.Reposition();
    }

    void UpdateSevenRwd(object o = null)
    {
        // The seven-day button is hidden once that activity has ended.
        if(MonoSingleton<ActDataManager>.instance.SevenDayEnd)
        {
            btnFunctions[(int)BtnFunction.kReward].SetActive(false);
        }
        else
        {
            btnFunctions[(int)BtnFunction.kReward].SetActive(true);

            var notFetchedToday = !MonoSingleton<ActDataManager>.instance.sevenday.fetchToday;
        }

        gridGenerator.Reposition();
    }

    void UpdateMonthVIP(object o = null)
    {
        // A positive MonthlyCardExpiry shows the button; zero or a negative value hides it.
        btnFunctions[(int)(BtnFunction.kMonthVip)].SetActive(Vip.MonthlyCardExpiry > 0);
        
        gridGenerator.Reposition();
    }

    void ShowFirstCharge(object o = null)
    {
        var firstFetched = MonoSingleton<ActDataManager>.instance.FirstFetch;
        // The first-charge button is shown until the first reward is fetched. The charge-reward
        // button depends on FirstFetch as well, so it is refreshed right after.
        btnFunctions[(int)(BtnFunction.kFirstCharge)].SetActive(!firstFetched);
        UpdateRechargeReward();
    }


    /// <summary>
    /// When no button is visible, both sprites are hidden and the tweens play with false,
    /// overriding def. Otherwise the sprites follow def. The return value is true in both branches.
    /// </summary>
    bool CheckVisible(bool def = true)
    {
        bool open = def;
        if (!IsVisible())
        {
            spOpen.SetActive(false);
            spClose.SetActive(false);
            open = false;
        }
        else
        {
            spOpen.SetActive(def);
            spClose.SetActive(!def);
        }

        foreach (var tweener in tweeners)
        {
            tweener.Play(open);
        }

        return true;
    }

    public bool IsVisible()
    {
        // activeInHierarchy also requires active parents, so this returns false whenever the
        // window hierarchy itself is inactive, even if buttons are active on their own.
        for (int i = 0; i < (int)(BtnFunction.kCount); ++i)
        {
            if (btnFunctions[i].activeInHierarchy)
            {
                return true;
            }
        }

        return false;
    }

    bool HasSignUpToday()
    {
        ActEveryDay everyDayInfo = MonoSingleton<ActDataManager>.Instance().everyDayInfo;
        var everyDayInfoReceived = MonoSingleton<ActDataManager>.Instance().GetEveryDayInfo;

        // The result is true while the everyday info has not arrived, whatever signToday holds.
        // Once the info has arrived, the result is signToday.
        return !everyDayInfoReceived || everyDayInfo.signToday;
    }



    void InitListeners()
    {
        // UpdateSignUp is registered for both the sign event and the everyday-reward event.
        // OnDestroy removes the same eight listeners.
        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Sign_Update, UpdateSignUp);
        CSystemEventManager.AddListener(ESystemEventType.OnModelViewChanged, OnModelViewChanged);

        CSystemEventManager.AddListener(ESystemEventType.EN_OnlineRwd_Time, OnUpdateOnlineRwdTime);
        CSystemEventManager.AddListener(ESystemEventType.EN_Online_Reward_Update, OnUpdateOnlineRwd);

        CSystemEventManager.AddListener(ESystemEventType.EN_Sevenday_Update, UpdateSevenRwd);

        CSystemEventManager.AddListener(ESystemEventType.EN_Everyday_Reward_Update, UpdateSignUp);
        CSystemEventManager.AddListener(ESystemEventType.EN_Reward_Update, UpdateRechargeReward);
        CSystemEventManager.AddListener(ESystemEventType.EN_First_Recharge_Update, ShowFirstCharge);

        // The month-VIP button is refreshed again when the VIP reward info reply arrives, which
        // can happen after the first refresh.
        Vip.Instance.TryRequestRewardInfo(() =>
        {
            UpdateMonthVIP();
        });

        MonoSingleton<SceneManager>.instance.RegistCallback(
            (bool switchScene) =>
            {
                // The window closes whenever the scene switches.
                if (switchScene)
                {
                    UIManager.Instance().CloseWindow(WinID.UIShortcut);
                }
                return false;
            });
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Sign_Update, UpdateSignUp);
        CSystemEventManager.RemoveListener(ESystemEventType.OnModelViewChanged, OnModelViewChanged);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_OnlineRwd_Time, OnUpdateOnlineRwdTime);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Online_Reward_Update, OnUpdateOnlineRwd);

        CSystemEventManager.RemoveListener(ESystemEventType.EN_Sevenday_Update, UpdateSevenRwd);

        CSystemEventManager.RemoveListener(ESystemEventType.EN_Everyday_Reward_Update, UpdateSignUp);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Reward_Update, UpdateRechargeReward);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_First_Recharge_Update, ShowFirstCharge);
    }


    void OnUpdateOnlineRwd(object o)
    {
        // An online-reward update also refreshes the sign and seven-day buttons before
        // repositioning the grid.
        UpdateSignUp();
        UpdateSevenRwd();
        UpdateOnlineRwd();
        gridGenerator.Reposition();
    }

    void OnUpdateOnlineRwdTime(object o)
    {
        var go = btnFunctions[(int)BtnFunction.kCutdownTime].gameObject;
        // Timer ticks are ignored while the countdown button is not visible in the hierarchy, so a
        // hidden or closed panel skips the label update.
        if (go.activeInHierarchy)
        {
            UpdateOnlineRwd();
            gridGenerator.Reposition();
        }
    }

    void OnModelViewChanged(object type)
    {
        // Any model view other than Team closes the window. Returning to Team goes through the
        // static Open.
        if (((ModelViewType)type) != ModelViewType.Team)
        {
            UIManager.Instance().CloseWindow(WinID.UIShortcut);
        }
        else
        {
            Open();
        }
    }

    void UpdateRechargeReward(object o = null)
    {
        GameObject go = btnFunctions[(int)BtnFunction.kChargeReward].gameObject;
        var isRewardActive = MonoSingleton<ActiveRewardData>.instance.IsRewardActive();
        // The button shows only when the reward is active and the first recharge has been fetched.
        // For example, an active reward with FirstFetch false stays hidden. The effect below turns
        // on only when the reward is active and can be claimed.
        go.SetActive(isRewardActive && MonoSingleton<ActDataManager>.instance.FirstFetch);
        var isGetAward = isRewardActive && MonoSingleton<ActiveRewardData>.instance.IsRewardGetable();
        SetUIMagicActive(btnFunctions[(int)BtnFunction.kChargeReward], isGetAward);
        gridGenerator.Reposition();
    }

    void SetUIMagicActive(GameObject go, bool active)
    {
        if (go == null)
        {
            return;
        }

        // Buttons without a child named Magic are skipped without error.
        Transform t = go.transform.Find("Magic");
        if (t == null)
        {
            return;
        }
        t.gameObject.SetActive(active);
    }

    void UpdateOnlineRwd()
    {
        GameObject go = btnFunctions[(int)BtnFunction.kCutdownTime].gameObject;
        var state = (ActOnlineRwdType)MonoSingleton<ActDataManager>.instance.onlineReward.state;
        // FINISH_FETCH hides the button. CAN_FETCH shows it enabled, with localized text prefixed
        // by a color string built from Color.green. Every other state shows it disabled, with the
        // remaining-time string.
        if (state == ActOnlineRwdType.FINISH_FETCH)
        {
            go.SetActive(false);
        }
        else if (state == ActOnlineRwdType.CAN_FETCH)
        {
            go.SetActive(true);

            Utils.SetButtonEanble(go, true);

            UILabel label = go.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = Color.green.ToHexString() + Config.instance.GetTextById(31025);
            }
        }
        else
        {
            go.SetActive(true);

            Utils.SetButtonEanble(go, false);

            UILabel label = go.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = MonoSingleton<ActDataManager>.instance.strLeftTime;
            }

        }
    }

    void ShowInvite()
    {
        // The invite button is shown on every refresh, with no data check.
        btnFunctions[(int)(BtnFunction.kInvite)].gameObject.SetActive(true);
    }

    public static void Open()
    {
        // If the window does not exist yet, the team-view check runs after a two-second delay.
        // Otherwise it runs at once. In both cases the window opens only when the current model
        // view is Team.
        if (UIManager.GetUI(WinID.UIShortcut) == null)
        {
            Utils.Instance.DelayCall(2f, () =>
            {
                if (ModelView.Current != null && ModelView.Current.CurType == ModelViewType.Team)
                {
                    UIManager.Instance().OpenWindow(WinID.UIShortcut);
                }
            });
        }
        else
        {
            if (ModelView.Current != null && ModelView.Current.CurType == ModelViewType.Team)
            {
                UIManager.Instance().OpenWindow(WinID.UIShortcut);
            }
        }
    }

}
