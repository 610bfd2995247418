/*
 * Runs the home screen window. Opening it closes all windows and runs one-time login setup. It
 * then enters the model view to load the goddess and team models, wire the tappable scene objects,
 * set a pan camera and open the shortcut bar. The one-time setup sends data requests to several
 * managers and registers two event listeners, which OnDestroy removes. It also schedules local
 * notifications from the notice table through the platform plugin. Tap handlers open other
 * windows; the summon and shop handlers first check the player level from the SystemLev table.
 */
using System.Collections.Generic;

public class UIHome : UIWin
{
    /// <summary>
    /// Guards InitGameInfo so that its requests, listeners and effect spawns run once per instance,
    /// even though the window can be opened again.
    /// </summary>
    private bool init = false;

    public static UIHome Instance
    {
        get
        {
            // The "as" cast yields null if the registered UI is not a UIHome, so callers must
            // null-check Instance.
            UIHome ret = UIManager.GetUI(WinID.UIHome) as UIHome;          
            return ret;
        }
    }

    public override bool ReOpenable
    {
        get
        {
            return true;
        }
    }

    #region THIS
    /// <summary>
    /// Each interact is fetched by window id and skipped when absent. Most of them are enabled,
    /// have their count cleared and get a tap handler. One exception stops the wiring of every
    /// later interact and is only logged.
    /// </summary>
    private void InitInteracts()
    {
        try
        {
            ModelView mv = ModelView.Current;
            Interact inte = mv.GetInteract(WinID.UIFriend);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = (count) =>
                {
                    // When friend applications are pending, the friend window opens on its Info
                    // tab; otherwise it opens on its default tab.
                    if (MonoSingleton<FriendDataManager>.Instance().applyNum_ > 0)
                    {
                        UIManager.Instance().OpenWindow(WinID.UIFriend, new object[] { UIFriendType.Info });
                    }
                    else
                    {
                        UIManager.Instance().OpenWindow(WinID.UIFriend);
                    }
                };
            }

            inte = mv.GetInteract(WinID.UIMail);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = (count) =>
               {
                   UIManager.Instance().OpenWindow(WinID.UIMail);
               };
            }

            inte = mv.GetInteract(WinID.UIDayGuide);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = (cr) =>
                {
                    // The Task tab is chosen only when tasks can be fetched and both activity
                    // counts are zero. For example, TaskFetchNum 2 with ActivityNum 0 and
                    // ActivityFetchNum 0 opens Task, while ActivityNum 1 opens the default tab.
                    if (MonoSingleton<DayGuideDataManager>.instance.TaskFetchNum > 0 &&
                    MonoSingleton<DayGuideDataManager>.instance.ActivityFetchNum == 0 &&
                    MonoSingleton<DayGuideDataManager>.instance.ActivityNum == 0)
                    {
                        UIManager.Instance().OpenWindow(WinID.UIDayGuide, new object[] { UIDayGuideType.Task });
                    }
                    else
                    {
                        UIManager.Instance().OpenWindow(WinID.UIDayGuide);
                    }
                };
            }

            inte = mv.GetInteract(WinID.UIAct);
            if (inte != null)
            {
                // Unlike the others, this interact is disabled and its related objects are hidden,
                // though a tap handler is still assigned.
                inte.SetRelatedObjects(false);
                inte.SetEnable(false);
                inte.Count = string.Empty;
                inte.onTap = (count) =>
                {
                    UIManager.Instance().OpenWindow(WinID.UIAct);
                };
            }

            inte = mv.GetInteract(WinID.UIBag);
            // The bag interact keeps its existing count, because only its enable state and handler
            // are set.
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.onTap = (count) => { UIManager.Instance().OpenWindow(WinID.UIBag); };
            }

            inte = mv.GetInteract(WinID.UIDun);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = (count) =>
                {
                    // The earth view is switched to only in the callback, after the world map data
                    // request has returned.
                    MonoSingleton<DunData>.instance.RequestWorldMapData(() => 
                    {
                        ModelView.SwitchToEarth();                        
                    });                    
                };
            }

            inte = mv.GetInteract(WinID.UIGuide);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = (count) => { UIManager.Instance().OpenWindow(WinID.UIGuide); };
            }

            inte = mv.GetInteract(WinID.UIHeroSummon);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = delegate (int count)
                {
                    // The required level is read from row 7 of the SystemLev table. If CheckLevel
                    // fails, the tap does nothing; if it passes, the summon window opens on
                    // Diamond and an open event is raised.
                    int level = Config.instance.GetColumn<int>(Config.Table.SystemLev, 7, PID.Level);
                    
                    if (MonoSingleton<CPlayerDataManger>.instance.CheckLevel(level))
                    {
                        UIManager.Instance().OpenWindow(WinID.UIHeroSummon, new object[] { HeroSummon.Diamond });
                        CSystemEventManager.Invoke(ESystemEventType.OnUIMainOpenWinID, WinID.UIHeroSummon);
                    }
                };
            }

            inte = mv.GetInteract(WinID.UIShop);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = delegate (int count)
                {
                    // Uses the same level gate as summon but reads row 6, and raises no event.
                    int level = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 6, PID.Level);
                    
                    if (MonoSingleton<CPlayerDataManger>.instance.CheckLevel(level))
                    {
                        UIManager.Instance().OpenWindow(WinID.UIShop);
                    }
                };
            }

            inte = mv.GetInteract(WinID.UICharge);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = (count) => { UIManager.Instance().OpenWindow(WinID.UICharge); };
            }

            inte = mv.GetInteract(WinID.UIBeauty);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                inte.onTap = delegate (int count)
                {
                    UIManager.Instance().OpenWindow(WinID.UIBeauty);
                };
            }

            inte = mv.GetInteract(WinID.UISociaty);
            if (inte != null)
            {
                inte.SetEnable(true);
                inte.Count = string.Empty;
                // This interact shows predefined tip 11102 for 3 seconds instead of opening a
                // window.
                inte.onTap = (count) => { UITipManager.Instance().ShowDefinedTip(11102, 3f); };
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Assigned to the model view's tap callback. It looks at which named model root the tapped
    /// part sits under: Beauty opens the beauty window and raises an event, Team0 opens the team
    /// window, and any other part is ignored.
    /// </summary>
    private void OnTapModel(UnityEngine.Transform bodyPart, int tapCount = 0)
    {
        if (Utils.HasParent(bodyPart.transform, ModelViewType.Beauty.ToString()))
        {
            UIManager.Instance().OpenWindow(WinID.UIBeauty);
            CSystemEventManager.Invoke(ESystemEventType.OnUIMainOpenWinID, WinID.UIBeauty);
        }
        else if (Utils.HasParent(bodyPart.transform, ModelViewType.Team0.ToString()))
        {
            UIManager.Instance().OpenWindow(WinID.UITeam);
        }
    }
    #endregion

    #region BASE

    public static UIHome Create()
    {
        // The window's GameObject is deactivated so it stays hidden until it is opened through
        // UIManager.
        UIHome home = UIManager.SafeGetUI<UIHome>();

        home.gameObject.SetActive(false);
        return home;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        UIManager.Instance().CloseAll();

        InitGameInfo();

        #region ModelView

        // The model setup and the shortcut bar wait for the callback from ModelView.Enter, so they
        // run only once the view is available.
        ModelView.Enter((mv) => 
        {
            InitModelView(mv);            
            UIShortcut.Open();
        });

        #endregion
    }

    /// <summary>
    /// The order is goddess, team leader, pooled spawns of the other members, show team, then
    /// interacts, camera and notice. A null view returns at once, and any exception is logged.
    /// </summary>
    private void InitModelView(ModelView mv)
    {
        try
        {
            if (!mv) return;
            ShowGoddess(mv);

            FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationHeader();
            mv.SetModel(ModelViewType.Team, unit, (model) =>
            {
            });

            FormationUnit[] formation = MonoSingleton<FormationDataManager>.instance.CurrentFormation;
            // Starts at index 1, skipping slot 0, and skips empty slots, so only filled slots
            // after the first are spawned into the MyTeam pool.
            for (int i = 1; i < formation.Length; i++)
            {
                if (formation[i] != null)
                {
                    ResourceMgr.Instance.SpawnByPool(formation[i].ResID.ToString(), "@", null, GamePoolType.MyTeam, true, true);
                }
            }
            
            mv.ShowModel(ModelViewType.Team, (hero) =>
            {
                // After the team model is shown, the guide gets End and then TapModel, and only
                // then CheckHome.
                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.TapModel);
                MonoSingleton<GuideMgr>.instance.CheckHome();
            });
            mv.SwipeEnabled = false;
            mv.OnModelTab = OnTapModel;

            InitInteracts();
            Main.instance.CameraCtrl.CameraType = CameraControl.CamType.CAM_Pan;
            // A drag speed of 0 on y means dragging pans the camera only horizontally.
            Main.instance.CameraCtrl.DragSpeed = new UnityEngine.Vector2(0.05f, 0f);
            UINotice.AutoOpen();
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }
    
    /// <summary>
    /// With a positive beauty template id, the model resource id comes from the Beauty table.
    /// SetModel runs only when there is no current model or its id differs, so the same goddess is
    /// not reloaded. With no template, the Beauty model of ModelView.Current is hidden instead of
    /// removed.
    /// </summary>
    public static void ShowGoddess(ModelView mv)
    {
        if (mv == null)
        {
            return;
        }
        int templateID = MonoSingleton<BeautyDataManager>.Instance().TemplateID;

        if (templateID > 0)
        {
            int goddessID = Config.instance.GetColumn<int>(Config.Table.Beauty, templateID, PID.Resource);
            if (mv.CurModel == null || mv.CurModel.ID != goddessID)
            {
                mv.SetModel(ModelViewType.Beauty, goddessID);
            }
        }
        else
        {
            Model model = ModelView.Current.GetModel(ModelViewType.Beauty);
            if (model)
            {
                model.gameObject.SetActive(false);
            }
        }
    }

    void InitGameInfo()
    {
        if (init) return;

        init = true;
        InitListeners();

        //活动信息发送协议
        MonoSingleton<ActDataManager>.instance.RequestAll();
        MonoSingleton<DayGuideDataManager>.instance.RequestActiveInfo();

        //商城信息发送协议
        MonoSingleton<ShopDataManager>.instance.RequstShopInfo();

        //通告信息发送协议
        LocalBroadcast.SetLocalBroadcastSchedule();

        //请求招募次数
        MonoSingleton<HeroDataManager>.instance.ReqSummonCount();

        //请求祈福结果
        MonoSingleton<ActDataManager>.instance.SendPrayInfo();

        CSystemEventManager.Invoke(ESystemEventType.EN_LOGIN_IN_GAME_SUCCESS, null);
        
        // Called directly with null to schedule notifications now. The same handler also reruns on
        // each EN_Pubsh_Event.
        GetPushConfig(null);

        ResourceMgr.Instance.SpawnByPool("SeqEntranceEffect", "@", null, GamePoolType.Common, false, true);
        ResourceMgr.Instance.SpawnByPool("SeqEntranceZoneMapEffect", "@", null, GamePoolType.Common, false, true);
        UIManager.Instance().Destroy(WinID.UIQuitAnim);

        // The blacklist and dungeon-usage requests wait 2 seconds after the other login requests.
        Utils.Instance.DelayCall(2.0f, () => 
        {
            MonoSingleton<FriendDataManager>.Instance().RequstBlackList();

            MonoSingleton<DunData>.instance.RequestUsedData();            
        });
    }

    private void InitListeners()
    {
        // Both listeners are removed in OnDestroy, so each registration here must have a matching
        // removal there.
        CSystemEventManager.AddListener(ESystemEventType.OnGoddessInfoPush, OnGoddessInfoPushed);
        CSystemEventManager.AddListener(ESystemEventType.EN_Pubsh_Event, GetPushConfig);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.OnGoddessInfoPush, OnGoddessInfoPushed);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_Pubsh_Event, GetPushConfig);
    }

    void OnGoddessInfoPushed(object o)
    {
        // Gets the current model view from SceneManager; ShowGoddess returns early if it is null.
        ShowGoddess(SceneManager.GetCurrent<ModelView>());
    }

    void GetPushConfig(object o)
    {
        // Does nothing unless the platform plugin is enabled.
        if (PlatformPlugin.IsEnable)
        {
            //写下每个通知对应的通知开启系统等级
            const int leagueLevel = 22;

            //玩家开启系统等级
            int sysLevel = Config.instance.GetColumn<int>(Config.Table.SystemLev, leagueLevel, PID.Level);

            //玩家的军团等级
            int leagueLev = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level;

            //预先获取所有通知的表
            pushTable = Config.instance.GetTable(Config.Table.NoticeWord);

            List<Push> pushs = new List<Push>();

            // With an empty notice table, the method returns before any alarm is scheduled.
            if (pushTable.Count == 0) return;

            foreach (var item in pushTable)
            {
                Push push = new Push();

                // Each property read passes a fallback as the second argument, for example
                // "13:00:00" for the start time. Title and content ids are turned into text
                // through GetTextById.
                push.startTime = item.Value.GetProperty<string>(PID.StartTime, "13:00:00");
                push.endTime = item.Value.GetProperty<string>(PID.EndTime, "14:30:00");

                int titleId = item.Value.GetProperty(PID.Title, 11701);
                push.title = Config.instance.GetTextById(titleId);

                int contextId = item.Value.GetProperty(PID.Context, 11703);
                push.content = Config.instance.GetTextById(contextId);

                // The index is read as a number and turned into a string, because every Push field
                // is a string.
                push.index = item.Value.GetProperty(PID.Index, 10001).ToString();
                push.action = item.Value.GetProperty(PID.Action, "Action1");

                pushs.Add(push);

            }

            // A second pass hands each built notice to the plugin's StartAlarm, with start time,
            // end time, title, content, index and action in that order.
            for (int i = 0; i < pushs.Count; i++)
            {
                Push it = pushs[i];

                PlatformPlugin.Instance.Call(U3DCallback.StartAlarm, null, it.startTime, it.endTime, it.title, it.content, it.index, it.action);
            }
        }
    }

#endregion

    #region VARS_PUSH
    Dictionary<int, Property> pushTable = new Dictionary<int, Property>();

    /// <summary>
    /// Holds one notice row as strings, in the form StartAlarm receives them.
    /// </summary>
    class Push
    {
        public string startTime;
        public string endTime;
        public string title;
        public string content;
        public string index;
        public string action;
    }
    #endregion
}
