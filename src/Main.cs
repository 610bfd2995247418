using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LogLevel
{
    Error,
    Warning,
    Normal,
}

/// <summary>
/// The component on the GameObject "Main". Its Awake builds what the boot scene held, in the order
/// the code needs it; Start enters the login stage.
/// </summary>
public class Main : MonoSingleton<Main>
{
    /// <summary>
    /// Keys of the input lock. Callers also lock with GetInstanceID(), so the keys share the int range.
    /// </summary>
    public enum LockKey
    {
        PlaySeq = 1,
        SendMsg,
        PlayAnim,
        ChangeScene,
        Spawn,
        PlayMagic,
        CameraFade,
    }

    public static new AudioSource audio;

    public LogLevel logLevel = LogLevel.Normal;
    public CameraControl CameraCtrl;
    public UICamera UICamera;
    public string SpecialServer = string.Empty;
    public bool Local;
    public bool ChildrenProtectedEnabled;
    public bool IsPlayNewPlayerAnim;
    public string APKInstallURL = string.Empty;

    public StageType CurStage { get; private set; }

    readonly Dictionary<StageType, CGameStageBase> stages = new Dictionary<StageType, CGameStageBase>
    {
        { StageType.Test, new TestStage() },
        { StageType.Login, new CGameLoginStage() },
        { StageType.MainUI, new CGameMainUIStage() },
        { StageType.Battle, new CGameBattleStage() },
    };

    readonly HashSet<int> locks = new HashSet<int>();
    GameObject msgWaiting;
    GameObject heartWaiting;
    MonoBehaviour[] managers;

    public static void Log(string fmt, params object[] args)
    {
        Debug.Log(Format(fmt, args));
    }

    public static void LogWarning(string fmt, params object[] args)
    {
        Debug.LogWarning(Format(fmt, args));
    }

    public static void LogError(string fmt, params object[] args)
    {
        Debug.LogError(Format(fmt, args));
    }

    public static void LogException(Exception e)
    {
        Debug.LogException(e);
    }

    static string Format(string fmt, object[] args)
    {
        return args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        CGlobleConfig.instance.Init();
        audio = gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<ResourceMgr>();
        gameObject.AddComponent<Utils>();
        gameObject.AddComponent<GameCounter>();
        gameObject.AddComponent<CLogger>();
        gameObject.AddComponent<LogManager>();
        gameObject.AddComponent<PlatformPluginAdapter>();

        CameraCtrl = Child(transform, "CameraControl").AddComponent<CameraControl>();
        // the boot scene's main camera (Camera.main)
        GameObject camera = Child(CameraCtrl.transform, "Camera");
        camera.AddComponent<Camera>().tag = "MainCamera";
        camera.AddComponent<AudioSource>();

        GameObject uiCamera = Child(Child(transform, "UI Root").AddComponent<UIRoot>().transform, "Camera");
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<AudioSource>();
        UICamera = uiCamera.AddComponent<UICamera>();
        UIManager ui = Child(uiCamera.transform, "UIManager").AddComponent<UIManager>();
        Child(ui.transform, "UIBG").AddComponent<UIBG>();
        Child(uiCamera.transform, "UITipManager").AddComponent<UITipManager>();
        Child(uiCamera.transform, "UITipBroadcast").AddComponent<UITipBroadcast>();
        msgWaiting = Child(uiCamera.transform, "MsgWaiting");
        msgWaiting.SetActive(false);
        heartWaiting = Child(uiCamera.transform, "HeartWaiting");
        heartWaiting.SetActive(false);

        Utils.Instance.Init();
        CreateManagers();
    }

    void Start()
    {
        SetCurretStage(StageType.Login);
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The managers that own push handlers must exist before login, or the pushes find no handler.
    /// TopDataManager and ActDataManager read the league and the server time as they are made, so
    /// they come after login, at their first use.
    /// </summary>
    void CreateManagers()
    {
        managers = new MonoBehaviour[]
        {
            CNetworkManager.Instance(), SceneManager.Instance(), CPlayerDataManger.Instance(),
            HeroDataManager.Instance(), FormationDataManager.Instance(), BagDataManager.Instance(),
            BeautyDataManager.Instance(), DayGuideDataManager.Instance(), GuideMgr.Instance(),
            HelperDataManager.Instance(), FriendDataManager.Instance(), MailDataManager.Instance(),
            ChatDataManager.Instance(), ShopDataManager.Instance(), NobilityData.Instance(),
            DunData.Instance(), BattleHelperData.Instance(), CDungeonFinishDataManager.Instance(),
            ActiveRewardData.Instance(), PVPDataManager.Instance(),
        };
        CNetworkManager.instance.keepAlive = () => Utils.Instance.RequestHeartBeat(null);
    }

    public void SetCurretStage(StageType stage, params object[] args)
    {
        CGameStageBase s;
        if (stages.TryGetValue(CurStage, out s))
        {
            s.Quit();
        }
        CurStage = stage;
        if (stages.TryGetValue(stage, out s))
        {
            s.Enter(args);
        }
    }

    /// <summary>
    /// Back to the login screen with fresh managers, whose Init registers their handlers again.
    /// The scene manager stays: it knows the scene to unload. CloseAll spares the resident bars;
    /// the main stage's Quit closes UIMain, UILeague is closed here. The login windows go as leaving
    /// the login level destroys them (LoginScene.OnQuit), so that UIServer registers its handlers again.
    /// </summary>
    public static void ReLogin()
    {
        CNetworkManager.instance.UnInit();
        UIManager.Instance().CloseAll();
        UIManager.Instance().CloseWindow(WinID.UILeague);
        UIManager.Instance().CloseWindow(WinID.UIHome);
        UIManager.Instance().Destroy(WinID.UIServer);
        UIManager.Instance().Destroy(WinID.UICreateRole);
        foreach (MonoBehaviour m in instance.managers)
        {
            if (m && !(m is SceneManager))
            {
                DestroyImmediate(m.gameObject);
            }
        }
        instance.CreateManagers();
        instance.SetCurretStage(StageType.Login);
    }

    public static void GameOver()
    {
        Application.Quit();
    }

    public void MsgWaitingCollider(LockKey key, bool on)
    {
        MsgWaitingCollider((int)key, on);
    }

    /// <summary>
    /// Blocks input while any key is held.
    /// </summary>
    public void MsgWaitingCollider(int key, bool on)
    {
        if (on)
        {
            locks.Add(key);
        }
        else
        {
            locks.Remove(key);
        }
        msgWaiting.SetActive(locks.Count > 0);
    }

    /// <summary>
    /// Like MsgWaitingCollider; a lock still held after timeout seconds calls onTimeout.
    /// </summary>
    public void MsgWaitingSchedule(LockKey key, bool on, float timeout, Action onTimeout)
    {
        MsgWaitingCollider(key, on);
        if (on)
        {
            StartCoroutine(WaitingTimeout((int)key, timeout, onTimeout));
        }
    }

    IEnumerator WaitingTimeout(int key, float timeout, Action onTimeout)
    {
        yield return new WaitForSeconds(timeout);
        if (locks.Contains(key) && onTimeout != null)
        {
            onTimeout();
        }
    }

    public void HeartWaiting(bool on)
    {
        heartWaiting.SetActive(on);
    }
}
