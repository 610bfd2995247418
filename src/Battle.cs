/*
 * Runs a grid battle as a lazily created singleton component: each side has a 3x3 set of grids
 * holding entities, and an EState machine takes each wave through Running (walk the path and spawn
 * the next NPC team), WaitForLayout (revival, plot, rearranging), WaitForFight, Fighting and
 * WaitForRun. Taps and drags select grids, preview skill ranges on a shared 6x3 board and move
 * heroes. Every move or attack goes to the server, and its replies drive the next state through
 * ProcessWarOperatorReturn, ActionPlayer playback and OnRoundEnd. The Block counter, the queued
 * attack, the plot flag and the current state together decide whether input is accepted. The
 * MissionComplete and QuitScheduler flags are polled until playback and treasure animations end,
 * and only then does the wave advance or the battle quit. InitBattle must come before InitPVEGame
 * and OnSceneReady, and ClearBattleData or UnInit undo them.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using HeroEraProto;

public class Battle : MonoBehaviour
{
    /// <summary>
    /// States of the battle flow. The State setter passes each change to the handler of the same
    /// name; None has no handler and is used while idle, quitting or playing a video.
    /// </summary>
    public enum EState
    {
        WaitForRun,
        Running,
        WaitForLayout,
        WaitForFight,
        Fighting,
        None,
    }

    /// <summary>
    /// Moment in a wave when a plot may play; PlayPlot and InitPlot combine its value with the wave
    /// number into the key (wave &lt;&lt; 8) + type.
    /// </summary>
    public enum TimeType
    {
        BeforeWave,
        AfterWave,
        // The end of a wave's plot, as GuideBeautySkill names it.
        end = AfterWave
    }

    /// <summary>
    /// Sides of a battle, numbered as HeroEraProto.CampType: 1 the player's, 2 the enemy's.
    /// </summary>
    public enum Camp
    {
        Ally = 1,
        Rival = 2
    }

    /// <summary>
    /// Kind of battle. Only Normal runs the PVE flow with layout, revival, plots and the battle
    /// window. Video never reaches a last turn. PVPSeries and PVPCup send operations through the
    /// PVP message.
    /// </summary>
    public enum Type
    {
        Normal,
        Video,
        PVPSeries,
        PVPCup,
        PVPRank,
    }

    public const int kPreloadRequire  = 400;
    public const int kPermanentRequire = 350;
    /// <summary>
    /// Upper bound on rounds in one turn; ProcessWarOperatorReturn quits the battle once
    /// FightRoundNum is pushed past it.
    /// </summary>
    public const int kMaxFightRounds = 20;
    /// <summary>
    /// Seconds of real time that ResetCallRealTime waits for the server's wave result before
    /// MissingProtocal runs.
    /// </summary>
    const float kTimeoutTime = 30.0f;
    /// <summary>
    /// Each side has 3 columns by 3 rows, so the absolute board used for skill ranges has 6 rows of
    /// 3 and 18 indices in all.
    /// </summary>
    public const int ColCount = 3;
    public const int RowCount = 6;
    public const int HalfMaxUnitCount = 9;
    public const int MaxUnitCount = 18;
    /// <summary>
    /// Minimum real-time gap between two sends of the same message; DistanceRecentlyOpReq measures
    /// what is left of it from the time of the last reply.
    /// </summary>
    const float kOperatorCDTime = 1.0f;
    public const int kMaxCharm = 4;
    /// <summary>
    /// Backing field of the singleton; Instance fills it on first access, and ResetMainBattleVideo
    /// clears it.
    /// </summary>
    static Battle instance;
    /// <summary>
    /// Max-HP reply kept between HPRequest and InitHP; InitHP sets it back to null once it has been
    /// applied.
    /// </summary>
    List<HeroEraProto.CampMaxHPInfo> hpInfos;

    public enum AutoType
    {
        None,
        AI,
        Desposit,
    }
    [HideInInspector]
    AutoType autoFightState;
    /// <summary>
    /// Ally charisma; it is written through CharismaValue so listeners are told, and a goddess
    /// attack spends it down to zero.
    /// </summary>
    int charismaValue;
    private int boxNum;
    /// <summary>
    /// Real time of the last successful reply for each message, keyed by GenerateUniqueMsgID and
    /// used to space out repeat sends.
    /// </summary>
    private readonly Dictionary<int, float> recentlyOpReqTimes = new Dictionary<int, float>();
    /// <summary>
    /// Static, so the chosen speed carries over into the next battle; it holds the actual time
    /// scale, which is 1.2 when the player picked 1.
    /// </summary>
    private static float playSpeed = 1.0f;
    /// <summary>
    /// Number of treasure-gain animations still running; the mission and quit schedulers keep
    /// polling while it is above zero.
    /// </summary>
    private int WaitForEndCount = 0;
    private int fightRoundNum;
    private FightPath path;
    int step;
    /// <summary>
    /// NPC team ID for each wave, read from the Scene table for DunID. Its length is the wave count
    /// IsLastTurn compares against, and OnMissionComplete overwrites entries with the server's IDs.
    /// </summary>
    int[] NextTeamGroup;
    /// <summary>
    /// Team that NextStep spawns next. It starts as the first configured entry and is replaced by
    /// every battle-start and wave-win reply.
    /// </summary>
    int NextTeamIDFromServer;
    /// <summary>
    /// Maps an ally relative grid index (0-8) onto the absolute board with the row order flipped:
    /// relative 0-2 become absolute 6-8, the row that touches the enemy side.
    /// </summary>
    static readonly int[] MyRela2AbsIndexMap = { 6, 7, 8, 3, 4, 5, 0, 1, 2 };
    /// <summary>
    /// Enemy relative indices keep their order on absolute rows 3-5, so enemy relative 0-2
    /// (absolute 9-11) face the ally's row 6-8.
    /// </summary>
    static readonly int[] EnemyRela2AbsIndexMap = { 9, 10, 11, 12, 13, 14, 15, 16, 17 };
    /// <summary>
    /// Inverse of both maps: entries 0-8 undo the ally flip, and entries 9-17 subtract 9 to give
    /// the enemy relative index.
    /// </summary>
    static readonly int[] Abs2RelaIndexMap = { 6, 7, 8, 3, 4, 5, 0, 1, 2 ,0,1,2,3,4,5,6,7,8};
    Dictionary<int, Property> skillRangeConfig;
    /// <summary>
    /// Indexed by each grid object's name, 0-8, and filled by ParseGrids in Awake.
    /// </summary>
    public Grid[] allyGrids;
    public Grid[] enemyGrids;
    /// <summary>
    /// Parents the outer grids go back to when SetGirdGroup ungroups them.
    /// </summary>
    public Transform enemyRootTrans;
    public Transform allyRootTrans;
    /// <summary>
    /// Backing field of GestureEnabled; comparing against it keeps the FingerGestures handlers from
    /// being added twice.
    /// </summary>
    bool gestureEnabled = false;
    /// <summary>
    /// Charisma values at which a goddess attack is possible; CanGodAttack returns the position of
    /// the current value in this array, or -1.
    /// </summary>
    public static readonly int[] SkillCharms = { 2, 3, 4 };
    /// <summary>
    /// Evaluates to 2, the last position in SkillCharms, so auto fight uses the goddess attack only
    /// when charisma equals 4.
    /// </summary>
    public static readonly int AutoGodAttackRequest = SkillCharms.Length - 1;
    private int blockNum;
    public static event VoidCallback onFightStart;
    public static event VoidCallback onVideoStart;
    /// <summary>
    /// Raised after a before-wave or after-wave plot callback finishes, with the plot moment and
    /// the current turn.
    /// </summary>
    public static Action<TimeType, int> onPlotPlayed;
    /// <summary>
    /// Raised from SelectGrid with the tapped entity, or with the boss when the tapped empty grid
    /// is covered by it.
    /// </summary>
    public Action<Entity> onHeroSelected;
    /// <summary>
    /// Hero being dragged; cleared when a drag begins and after each move or operation reply.
    /// </summary>
    EntityHero curSelectHero;
    /// <summary>
    /// Optional check for drags, given [from, to, camp]; a false result snaps the hero back to its
    /// grid.
    /// </summary>
    public Predicate<int[]> MoveValidator;
    int oldGridPos;
    EState state = EState.None;
    Grid curSelectGrid;
    /// <summary>
    /// True while no battle is running; IsBattling reads it, and the Instance getter sets it for a
    /// freshly created object.
    /// </summary>
    bool isQuit;
    public Action<VoidCallback, PVPWarResult> OnPVPBattleEnd;
    int Turns;
    /// <summary>
    /// First EntityBoss of the current enemy team. It can cover several grids through ContainGrids,
    /// so lookups fall back to GetBoss when a grid holds no entity of its own.
    /// </summary>
    EntityBoss boss;
    /// <summary>
    /// Any non-null value blocks input through IsBlock; UnLocked resets it.
    /// </summary>
    iTween UsingiTween;
    bool openEyes;
    /// <summary>
    /// Attack queued while a battle-start request is pending. WaitForFight runs it once, and while
    /// it is set, input is blocked and CanAttack() returns false.
    /// </summary>
    Action requestAttackScheduler;
    static bool IsMemEnought = true;
    /// <summary>
    /// Set by Running so that the before-wave plot plays only on the first WaitForLayout after each
    /// walk.
    /// </summary>
    bool firstAppearance;
    /// <summary>
    /// Request to quit once action playback and treasure animations end; the battle result and a
    /// nonzero PVP result set it.
    /// </summary>
    bool QuitScheduler;
    /// <summary>
    /// Grid a dragged hero left while its move request is pending, so a failed reply can move it
    /// back; -1 when there is none.
    /// </summary>
    int moveOrigin = -1;
    /// <summary>
    /// Set when the server reports a wave won; CheckNextGroupEnemyScheduler turns it into
    /// WaitForRun once playback ends.
    /// </summary>
    bool MissionComplete;
    /// <summary>
    /// Plot IDs keyed by (wave &lt;&lt; 8) + TimeType; left empty for a level that has already been
    /// passed.
    /// </summary>
    Dictionary<int, int> plotData = new Dictionary<int, int>();
    GoddessData goddess;
    /// <summary>
    /// Keeps SendBattleStartRequest from sending again until its reply arrives.
    /// </summary>
    bool sending;
    Type type = Type.Normal;
    /// <summary>
    /// Indexed by the CampType value, so there is a slot for each of the values 0-2.
    /// </summary>
    private readonly EntityGoddess[] goddesses = new EntityGoddess[3];
    /// <summary>
    /// Model ID for each team slot, filled as heroes or NPCs are created.
    /// </summary>
    private BattleUnit[] allyTeam = new BattleUnit[9];
    private BattleUnit[] enemyTeam = new BattleUnit[9];
    /// <summary>
    /// Template rows of every hero added, collected so PreloadFullResource can load their assets.
    /// </summary>
    private readonly List<Property> heroProperties = new List<Property>();
    private readonly List<Property> rivalHeroProperties = new List<Property>();
    public readonly Property Prop = new Property();
    /// <summary>
    /// Drops reported for enemies that are still alive; CheckDrops releases each one once its
    /// holder is dead or gone.
    /// </summary>
    private readonly List<HeroEraProto.WarDropItem> npcDropList = new List<HeroEraProto.WarDropItem>();

    private bool reachedNext = false;
    /// <summary>
    /// Grids that currently carry a range flag, so ClearSkillRangeWithoutBoss can unmark exactly
    /// those.
    /// </summary>
    List<Grid> showRangeGrids = new List<Grid>();

    /// <summary>
    /// Counters for each round, keyed by FightRoundNum. OnRoundStart creates the entry that the hit
    /// and death handlers then update.
    /// </summary>
    private readonly Dictionary<int, KillStreakInfo> ksInfos = new Dictionary<int, KillStreakInfo>();
    /// <summary>
    /// Per-round counters; each array is indexed by the CampType value.
    /// </summary>
    class KillStreakInfo
    {
        public readonly int[] KillNum = new int[3];
        public readonly int[] AliveNum = new int[3];
        public readonly int[] HitNum = new int[3];
    }

    private struct BattleUnit
    {
        public int ModelID;
    }

    /// <summary>
    /// Result of the last PVP operation reply, handed to OnPVPBattleEnd when the battle quits.
    /// </summary>
    PVPWarResult pvpWarResult;
    /// <summary>
    /// Handle of the pending real-time timeout started by ResetCallRealTime; 0 when none is
    /// pending.
    /// </summary>
    uint timerID;

    /// <summary>
    /// Common shape of the PVE and PVP operation replies, so ProcessWarOperatorReturn can handle
    /// both.
    /// </summary>
    class WarOperateReturnCommon
    {
        public int retcode;
        public List<HeroEraProto.WarData> data;
    }

    /// <summary>
    /// True while ActionPlayer plays a round. The schedulers wait on it, and a drag ending in
    /// Fighting only calls TryToFixFightState when it is false.
    /// </summary>
    bool ActionPlaying;
    bool plotRunning;

    /// <summary>
    /// Creates the battle from the Battle resource on first use and leaves it inactive and marked
    /// quit until InitBattle sets it up.
    /// </summary>
    public static Battle Instance
    {
        get
        {
            if (instance == null)
            {
                // If the prefab is active, Awake runs inside Instantiate, parses the grids and
                // stores the same object in instance, so the Instance reads below already find it.
                instance = Instantiate(Resources.Load("Battle", typeof(Battle))) as Battle;
                instance.Initialized = false;
                instance.transform.parent = Main.instance ? Main.instance.transform : null;
                instance.name = "Main_Battle";
                instance.type = Type.Normal;

                // Both cameras are found under the ally root and start hidden; SetHightLightMode
                // later switches the highlight camera.
                CamreControl = Instance.transform.Find("My/1/CameraControl").GetComponent<CameraControl>();
                CamreControl.gameObject.SetActive(false);

                HightlightCamera = Instance.transform.Find("My/1/HightlightController").GetComponent<CameraControl>();
                HightlightCamera.gameObject.SetActive(false);

                // Marked quit and inactive, so IsBattling and BattleActive report false until a
                // battle is set up.
                instance.isQuit = true;
                instance.gameObject.SetActive(false);
            }
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    public static bool IsBattling
    {
        get
        {
            // Unlike Instance, this check never creates the battle object.
            return instance != null && !instance.isQuit;
        }
    }

    public static bool BattleActive
    {
        get
        {
            return instance != null && instance.gameObject.activeSelf;
        }
    }

    public static bool IsInstance
    {
        get
        {
            return instance != null;
        }
    }

    public bool Initialized
    {
        get;
        private set;
    }

    public static bool IsInitialized()
    {
        // Reading Instance here creates the battle object if none exists; a true result also needs
        // a /Path object in the scene.
        return Instance && Instance.Initialized && Instance.Path;
    }

    void Awake()
    {
        Instance = this;
        // The grids and camp roots are the prefab's; nothing else parses them.
        ParseGrids();
    }

    /// <summary>
    /// Only local mode sets up the path here; otherwise OnSceneReady and OnSceneReadyWithoutPreload
    /// call InitPath.
    /// </summary>
    void Start()
    {
        if (Main.instance.Local)
        {
            InitPath();
        }
    }

    /// <summary>
    /// Connects the server's war messages for revive results, wave wins and drops to their
    /// handlers; InitPVEGame calls it for every PVE battle.
    /// </summary>
    void InitNetwork()
    {
        CNetworkManager net = CNetworkManager.Instance();
        net.RegistMessageEventHandle(21, 3, OnWarReviveHeroReturn);
        net.RegistMessageEventHandle(21, 4, OnMissionComplete);
        net.RegistMessageEventHandle(21, 5, OnWarDropGoods);
    }



    public bool IsPVPNow()
    {
        return type == Type.PVPCup || type == Type.PVPRank || type == Type.PVPSeries;
    }

    /// <summary>
    /// Entering again while Initialized is still set clears the previous battle first, so the steps
    /// always run as clear, mark initialized, show, reset data, reset grids.
    /// </summary>
    void InternalInit()
    {
        if (Initialized)
        {
            Main.LogError("Error : Reenter battle. Try to fix it...");
            ClearBattleData(true);
            Main.Log("Clear the last battle data. Fixed it, try to initialize the battle now...");
        }

        Initialized = true;
        SetBattleActive(true);
        InitDatas();
        InitGrid();
    }


    /// <summary>
    /// The ally heroes have to be on their grids before the HPRequest reply is applied, because
    /// InitHP writes HP into whatever entity each grid holds. The callback receives false on any
    /// failure.
    /// </summary>
    public void InitPVEGame(Action<bool> callback)
    {
        InitPlot();
        InitNetwork();
        InitAlly();
        InitNPCTeam();
        InitBattleResultCallback();
        HPRequest(callback);
    }

    /// <summary>
    /// Showing adds the VFX layer to the main camera mask and turns fog on only when the current
    /// scene is a BattleScene; hiding always turns fog off.
    /// </summary>
    void SetBattleActive(bool active)
    {
        gameObject.SetActive(active);
        if (active)
        {
            Main.instance.CameraCtrl.CameraMask |= (1 << (Utils.LayerVFX));

            if (SceneManager.GetCurrent<BattleScene>())
            {
                RenderSettings.fog = true;
            }
        }
        else
        {
            RenderSettings.fog = false;
        }
    }

    public static bool IsWaitForLayerout()
    {
        return Instance.State == EState.WaitForLayout;
    }

    public static bool IsRunning()
    {
        return Instance.State == EState.Running;
    }

    void InitDatas()
    {
        QuitScheduler = false;
        MissionComplete = false;
        autoFightState = AutoType.None;
        boss = null;
        BoxNum = 0;
        // Applies the stored speed to Time.timeScale again; (int)1.2 is 1, which the setter turns
        // back into 1.2.
        PlaySpeed = (int) playSpeed;

        isQuit = false;
        MoveValidator = null;
        WaitForEndCount = 0;
        goddess = null;

        // Reads the wave team list for DunID. An empty list is logged as fatal only for Normal
        // battles, and NextTeamIDFromServer then keeps its old value.
        NextTeamGroup = Config.instance.GetColumn<int[]>(Config.Table.Scene, DunID, PID.NPCTeamID, new int[0]);
        if (NextTeamGroup.Length == 0)
        {
            if (type == Type.Normal)
            {
                Main.LogError("Fatal error!! Can't get the team group in Config.Table.Scene DunID = {0}", DunID);
            }
        }
        else
        {
            NextTeamIDFromServer = NextTeamGroup[0];
        }
        // CurrentTurn counts the waves reached; OnWarStep raises it to 1 on the first arrival.
        CurrentTurn = 0;
        // Clears every input lock, queued attack and plot flag left over from an earlier battle.
        UnLocked();
    }

    bool VerifyMembers(List<HeroEraProto.CampMaxHPInfo> hpInfo)
    {
        hpInfos = hpInfo;
        return InitHP();
    }

    /// <summary>
    /// Asks the server for the max HP of both camps and tells the callback whether the reply was
    /// valid and applied. A null command, a failed retcode or bad grid data all give false.
    /// </summary>
    void HPRequest(Action<bool> callback)
    {
        hpInfos = null;
        CNetworkManager.Instance().SendMessageWithCD<HeroEraProto.WarGetMaxHPRequest>(
            new HeroEraProto.WarGetMaxHPRequest(),
            cmd.CmdRootType.CMD_ROOT_WAR,
            cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO,
            0.0f,
            comm =>
            {
                if (!CheckComm(comm))
                {
                    if (callback != null)
                    {
                        callback(false);
                    }
                    return;
                }

                HeroEraProto.WarGetMaxHPReturn reply = (HeroEraProto.WarGetMaxHPReturn)comm.Object;

                if (reply.retcode != CGlobleConfig.SERVER_RESULT_SUCCESS)
                {
                    if (callback != null)
                    {
                        callback(false);
                    }
                    return;
                }

                if (callback != null)
                {
                    callback(VerifyMembers(reply.data));
                }
            },
            cmd.CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO,
            10.0f);
    }

    /// <summary>
    /// camp_id 1 is the ally side and 2 the enemy side, as in Camp. Any other camp, or a grid index
    /// outside 0-8, rejects the whole reply, although HP already written stays. An empty grid is
    /// only logged and skipped.
    /// </summary>
    bool InitHP()
    {
        if (hpInfos == null)
        {
            Main.LogError("Request HP info before enter pve.");
            return false;
        }

        foreach (var info in hpInfos)
        {
            Grid[] gridArray = null;
            if (info.camp_id == 1)
            {
                gridArray = allyGrids;
            }
            else if (info.camp_id == 2)
            {
                gridArray = enemyGrids;
            }
            else
            {
                Main.LogError("Fatal Error, Server data had damaged!");
                return false;
            }

            foreach (var data in info.hp_info)
            {
                if (data.gird_id <= 8 && data.gird_id >= 0)
                {
                    Entity entity = gridArray[data.gird_id].Entity;
                    if (entity == null)
                    {
                        Main.LogError("Entity is empty. Grid = {0}", data.gird_id);
                        continue;
                    }
                    // Max and current HP are both set, so every unit starts the battle at full
                    // health.
                    entity.MaxHp = data.max_hp;
                    entity.CurHp = data.max_hp;
                }
                else
                {
                    Main.LogError("Fatal Error, Server data had damaged!");
                    return false;
                }
            }
        }
        hpInfos = null;
        return true;
    }

    /// <summary>
    /// Only resets the static speed; Time.timeScale changes on the next write to PlaySpeed.
    /// </summary>
    public static void Reset()
    {
        playSpeed = 1.0f;
    }

    /// <summary>
    /// The getter truncates, so a stored 1.2 reads back as 1. Setting 1 applies 1.2 and any other
    /// value is applied as given, straight to Time.timeScale. Example: setting 2 gives scale 2 and
    /// reads 2; setting 1 gives scale 1.2 and reads 1.
    /// </summary>
    public int PlaySpeed
    {
        get
        {
            return (int) playSpeed;
        }
        set
        {
            if (value == 1)
            {
                playSpeed = 1.2f;
            }
            else
            {
                playSpeed = value;
            }
            Time.timeScale = playSpeed;
        }
    }

    /// <summary>
    /// Restores normal time but keeps the stored speed, so a later ApplySpeed can bring it back.
    /// </summary>
    public void UnInitPlaySpeed()
    {
        Time.timeScale = 1.0f;
    }

    public void ApplySpeed()
    {
        if (isQuit)
            return;
        PlaySpeed = (int) playSpeed;
    }

    /// <summary>
    /// Looks up the root /Path object on first use and caches its FightPath; returns null while no
    /// such object exists and tries again on the next read.
    /// </summary>
    public FightPath Path
    {
        get
        {
            if (!path)
            {
                GameObject go = GameObject.Find("/Path");
                if (!go)
                {
                    return null;
                }
                path = go.GetComponent<FightPath>();
            }
            return path;
        }
    }

    void InitPath()
    {
        FightPath path = Path;
        if (path)
        {
            // Ally targets are relative grids 7, 4 and 1 (absolute 1, 4, 7) and enemy targets are
            // 1, 4 and 7 (absolute 10, 13, 16): the middle column of each side, both listed in
            // increasing absolute row.
            path.SetTargets(
                new Component[] { allyGrids[7], allyGrids[4], allyGrids[1] },
                new Component[] { enemyGrids[1], enemyGrids[4], enemyGrids[7] });
            // The outer grids are parented to each row's middle grid first, so anything that moves
            // the middle grids carries the whole row.
            SetGirdGroup(true);
            path.JumpTo(0);
        }
        else
        {
            Main.LogError("Missing path");
        }
    }

    /// <summary>
    /// A Normal battle is on its last wave when CurrentTurn equals the number of configured teams;
    /// with 3 teams, turn 3 is the last. Video battles never reach a last turn, and every PVP
    /// battle is always on it.
    /// </summary>
    public bool IsLastTurn
    {
        get
        {
            if (type == Type.Normal)
            {
                return CurrentTurn == NextTeamGroup.Length;
            }
            else if (type == Type.Video)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Arrival callback hooked by NextStep. It unhooks itself so later path steps do not run it
    /// again, ungroups the grids, advances CurrentTurn and starts revealing the enemies.
    /// </summary>
    void OnWarStep(int curStep, bool isLastStep)
    {
        Main.Log("Callback step : {0}", curStep);
        Path.OnStep = null;
        PlayIdle();
        SetGirdGroup(false);
        reachedNext = true;
        CurrentTurn++;
        FightCallback();
    }

    void StopAllDust()
    {
        foreach (Grid grid in allyGrids)
        {
            grid.StopDust();
        }
    }

    public int DunID { get; private set; }

    /// <summary>
    /// Grids i*3, i*3+1 and i*3+2 form one row. Grouping parents the two outer grids of each row to
    /// its middle grid, and ungrouping puts them back under the side root. The middle grids' own
    /// parents are never changed here.
    /// </summary>
    void SetGirdGroup(bool bGroup)
    {
        if (bGroup)
        {
            for (int i = 0; i < 3; ++i)
            {
                Transform centerTransform = allyGrids[i * 3 + 1].transform;
                allyGrids[i * 3 + 2].transform.parent = centerTransform;
                allyGrids[i * 3].transform.parent = centerTransform;

                centerTransform = enemyGrids[i * 3 + 1].transform;
                enemyGrids[i * 3 + 2].transform.parent = centerTransform;
                enemyGrids[i * 3].transform.parent = centerTransform;
            }
        }
        else
        {
            for (int i = 0; i < 3; ++i)
            {
                Transform centerTransform = allyRootTrans;
                allyGrids[i * 3 + 2].transform.parent = centerTransform;
                allyGrids[i * 3].transform.parent = centerTransform;

                centerTransform = enemyRootTrans;
                enemyGrids[i * 3 + 2].transform.parent = centerTransform;
                enemyGrids[i * 3].transform.parent = centerTransform;
            }
        }
    }

    /// <summary>
    /// Starts the walk to the next wave. OnWarStep is hooked before Path.NextStep so the arrival is
    /// caught, the grids are grouped for travel, and the next team is spawned hidden while the path
    /// moves.
    /// </summary>
    public void NextStep()
    {
        GamePoolManager.Instance().CleanRepeating(GamePoolType.Battle); //清除那些无线重复创建的vfx
        reachedNext = false;
        Path.OnStep = OnWarStep;
        Utils.StopShake();
        SetGirdGroup(true);
        Path.NextStep();
        ResetGridColor();
        CreateNPCTeam(NextTeamIDFromServer);
    }

    /// <summary>
    /// Without a boss, the enemies fade in and layout begins at once. With a boss, the warning
    /// sequence plays first, then the other enemies show, and WaitForLayout waits for the boss
    /// debut sequence to finish.
    /// </summary>
    void FightCallback()
    {
        reachedNext = false;

        if (boss == null)
        {
            ShowEnemys(true, true);
            State = EState.WaitForLayout;
        }
        else
        {
            SequencerPlay.PlaySeq("SeqBossWarning", "@", GamePoolType.Temp, UICamera.currentCamera.transform, 
                () =>
                {
                    foreach (Grid grid in enemyGrids)
                    {
                        // The boss is skipped here because its debut sequence shows it.
                        if (grid.Entity == null || grid.Entity == boss)
                            continue;

                        grid.Show(true, true);
                    }

                    // When you change scene, all entities in the previous scene will be killed. So...
                    if (boss.Model == null)
                    {
                        State = EState.WaitForLayout;
                    }
                    else
                    {
                        // The boss is hidden here and shown again, raised 10 units, by the
                        // sequencer callback below; State moves to WaitForLayout only from the
                        // other callback.
                        boss.SetActive(false);
                        SequencerPlay.PlaySeq("SeqBossDebut", "@", boss.Model.transform, GamePoolType.Temp, null,
                            () =>
                            {
                                State = EState.WaitForLayout;
                            }, 
                            (sequencer) =>
                            {
                                boss.SetActive(true);
                                boss.Grid.Show(true);
                                boss.Model.transform.position += new Vector3(0.0f, 10.0f, 0.0f);
                            }
                            , false);
                    }


                }, null, true);
        }
    }

    /// <summary>
    /// Reached from the battle-start reply. It resets the round counter, which OnRoundStart uses as
    /// the kill-streak key, and enters WaitForFight.
    /// </summary>
    void OnTurnStart()
    {
        CSystemEventManager.Invoke(ESystemEventType.OnTurnStart, null);
        FightRoundNum = 0;
        State = EState.WaitForFight;
    }

    /// <summary>
    /// Video battles never show the grid planes, whatever is asked.
    /// </summary>
    public void ShowGrids(bool show)
    {
        if (type == Type.Video)
        {
            show = false;
        }

        SetUnderpaintingActive(show);
    }

    /// <summary>
    /// Hiding also clears the selection through CurSelectGrid. This does not loop back, because
    /// only a non-null selection calls ShowGrids.
    /// </summary>
    public void SetUnderpaintingActive(bool show)
    {
        if (!show)
        {
            CurSelectGrid = null;
        }

        foreach (Grid grid in allyGrids)
        {
            grid.ShowPlane(show);
        }

        foreach (Grid grid in enemyGrids)
        {
            grid.ShowPlane(show);
        }
    }

    void ShowEnemys(bool show, bool showEffect = false)
    {
        foreach (Grid grid in enemyGrids)
        {
            grid.Show(show, showEffect);
        }
    }

    /// <summary>
    /// Returns the first ally grid whose entity is the assist hero, or null.
    /// </summary>
    public Grid GetAssistant()
    {
        foreach (var grid in allyGrids)
        {
            if (grid.Entity != null && grid.Entity.IsAssist)
            {
                return grid;
            }
        }
        return null;
    }

    /// <summary>
    /// Reveals the ally heroes one at a time in random order, 0.2 s apart, then the assist hero
    /// after 0.7 s, waits duration and calls cb, which must not be null. WaitForSeconds uses scaled
    /// time, so PlaySpeed shortens every wait.
    /// </summary>
    public IEnumerator ShowAlly(bool show, VoidCallback cb, float duration = 1.2f)
    {
        var list = Utils.RandomSort<Grid>(allyGrids);
        foreach (var grid in list)
        {
            var e = grid.Entity;
            if (e == null || e.IsAssist)
            {
                continue;
            }
            grid.Show(show, true);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.7f);
        var assistant = GetAssistant();
        if (assistant != null)
        {
            assistant.Show(show, true);
        }
        yield return new WaitForSeconds(duration);

        cb();
    }

    public void ShowAlly(bool show, bool showEffect = false)
    {
        foreach (Grid grid in allyGrids)
        {
            grid.Show(show, showEffect);
        }
    }

    /// <summary>
    /// baseIndex is where the skill would be cast from (the grid under the finger during a drag),
    /// and fromGridIndex is the caster's own grid, used only to choose green for healers and red
    /// otherwise. -1 leaves the current marks in place. The boss is focused only when one of the
    /// range grids is covered by it.
    /// </summary>
    void ShowSkillRange(int baseIndex, int rangeID, CampType fromType, int fromGridIndex)
    {
        if (baseIndex == -1)
        {
            return;
        }

        ClearSkillRangeWithoutBoss();

        List<Grid> range = GetGridsByRange(rangeID, baseIndex, fromType, true);

        Grid grid = GetGrid(fromGridIndex, fromType == CampType.camp_type_Enemy);
        bool ownerIsCure = grid != null && grid.Entity != null && grid.Entity.IsCureType;
        bool bossFocus = false;
        foreach (Grid g in range)
        {
            if (!bossFocus && GetBoss(g.Index) != null)
            {
                bossFocus = true;
            }
            g.SetFlag(ownerIsCure ? Grid.Flag.RangeGreen : Grid.Flag.RangeRed, true);
            showRangeGrids.Add(g);
        }

        if (boss)
        {
            boss.Focus(bossFocus);
        }
    }

    public void AttackTip(Grid[] gs, bool active)
    {
    }

    /// <summary>
    /// True when the skill range from the entity's grid holds at least one valid target: its own
    /// camp when classID is 7, the other camp otherwise. An ally attacker also counts an enemy grid
    /// flagged Boss even when that grid holds no entity of its own.
    /// </summary>
    public bool CanAttack(Entity spon)
    {
        var gs = GetGridsByRange(spon.SkillRangeID, spon.Grid.Index, spon.Camp, true);
        if (gs.Count == 0)
        {
            return false;
        }

        Predicate<CampType> filter;

        var isCure = spon.classID == 7;
        if (isCure)
        {
            filter = campType => campType == spon.Camp;
        }
        else
        {
            filter = campType => campType != spon.Camp;
        }

        for (int i = 0; i < gs.Count; ++i)
        {
            if (gs[i].Entity != null && filter(gs[i].Camp))
            {
                return true;
            }

            if (spon.Camp == CampType.camp_type_My_Army && gs[i].Camp == CampType.camp_type_Enemy && gs[i].IsFlag(Grid.Flag.Boss))
            {
                return true;
            }
        }
        return false;
    }

    void ResetGridColor()
    {
        foreach (Grid grid in allyGrids)
        {
            grid.SetFlag(Grid.Flag.Normal, true);
        }
        foreach (Grid grid in enemyGrids)
        {
            grid.SetFlag(Grid.Flag.Normal, true);
        }
    }

    /// <summary>
    /// The boss focus is dropped here but kept by the WithoutBoss variant, which lets
    /// ShowSkillRange redraw and then decide the focus itself.
    /// </summary>
    void ClearSkillRange()
    {
        ClearSkillRangeWithoutBoss();
        if (boss)
        {
            boss.Focus(false);
        }
    }

    void ClearSkillRangeWithoutBoss()
    {
        foreach (Grid g in showRangeGrids)
        {
            g.SetFlag(Grid.Flag.RangeGreen, false);
            g.SetFlag(Grid.Flag.RangeRed, false);
        }
        showRangeGrids.Clear();
    }

    public Dictionary<int, Property> SkillRangeConfig
    {
        get
        {
            if (skillRangeConfig == null)
            {
                skillRangeConfig = Config.Instance.GetTable(Config.Table.SkillRange);
            }
            return skillRangeConfig;
        }
    }

    /// <summary>
    /// Turns a range ID into grids on either side; an unknown range ID gives an empty list.
    /// Negative entries, which are off the board, are skipped. Unless excludeMutilpleGrids is set,
    /// a hit on an occupied grid expands to every grid its entity covers, so the list can hold the
    /// same grid more than once.
    /// </summary>
    public List<Grid> GetGridsByRange(int rangeID, int baseIndex, CampType type, bool excludeMutilpleGrids = false)
    {
        var list = new List<Grid>();
        int[] indices = GetSkillGridRange(rangeID, baseIndex, type);

        if (indices == null)
        {
            return list;
        }

        for (int i = 0; i < indices.Length; i++)
        {
            if (indices[i] < 0)
                continue;

            int absIndex = indices[i];
            CampType t = Abs2RalativeIndex(ref absIndex);

            var grids = t == CampType.camp_type_Enemy ? enemyGrids : allyGrids;
            var g = grids[absIndex];
            if (!excludeMutilpleGrids && g.Entity)
            {
                foreach (var gi in g.Entity.ContainGrids)
                {
                    list.Add(grids[gi]);
                }
            }
            else
            {
                list.Add(g);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns one absolute index (0-17, or -1 off the board) for each offset in the range row's
    /// PID.Range list, or null when the range ID or its list is missing.
    /// </summary>
    public int[] GetSkillGridRange(int rangeID, int baseIndex, CampType eUnitType)
    {
        Property rangeInfo = null;
        if (!SkillRangeConfig.TryGetValue(rangeID, out rangeInfo))
        {
            return null;
        }
        List<int[]> lPos = rangeInfo.GetProperty<List<int[]>>(PID.Range, null);
        if (lPos == null)
        {
            return null;
        }
        int[] rangeIndexs = new int[lPos.Count];
        int i = 0;
        foreach (int[] pos in lPos)
        {
            rangeIndexs[i++] = RangePos2GridIndex(baseIndex, pos, eUnitType);
        }

        return rangeIndexs;
    }

    /// <summary>
    /// Rewrites index in place to the relative index and returns the side: 10 becomes 1 with
    /// camp_type_Enemy, and 7 becomes 1 with camp_type_My_Army. A negative index is left as it is
    /// and gives camp_type_NO.
    /// </summary>
    CampType Abs2RalativeIndex(ref int index)
    {
        if (index < 0)
        {
            return CampType.camp_type_NO;
        }
        int absIndex = index;
        index = Abs2RelaIndexMap[index];
        return absIndex > 8 ? CampType.camp_type_Enemy : CampType.camp_type_My_Army;
    }

    /// <summary>
    /// Every camp other than the enemy's uses the ally map.
    /// </summary>
    int Relative2AbsIndex(int relativeIndex, CampType eUnitType)
    {
        return eUnitType == CampType.camp_type_Enemy ? EnemyRela2AbsIndexMap[relativeIndex] : MyRela2AbsIndexMap[relativeIndex];
    }

    /// <summary>
    /// rangePos is [column offset, row offset] toward the other side; on the enemy side both are
    /// subtracted, which mirrors the board. Example: ally relative 1 is absolute 7 (row 2, column
    /// 1), and [0,1] gives row 3, absolute 10, the enemy's relative 1. Enemy relative 1 (absolute
    /// 10) with [0,1] gives absolute 7. Positions outside 6 rows or 3 columns give -1, and a
    /// malformed offset gives 0 after logging.
    /// </summary>
    public int RangePos2GridIndex(int baseIndex, int[] rangePos, CampType campType)
    {
        if (rangePos == null || rangePos.Length != 2)
        {
            Main.LogError("skill range is error!!!");
            return 0;
        }

        int absIndex = Relative2AbsIndex(baseIndex, campType);

        bool rev = campType == CampType.camp_type_Enemy;

        int h = rev ? absIndex / 3 - rangePos[1] : absIndex / 3 + rangePos[1];
        if (h < 0 || h >= 6)
        {
            return -1;
        }

        int v = rev ? absIndex % 3 - rangePos[0] : absIndex % 3 + rangePos[0];
        if (v < 0 || v >= 3)
        {
            return -1;
        }
        absIndex = h * 3 + v;
        return absIndex;
    }

    public void ParseGrids()
    {
        allyRootTrans = transform.Find("My");
        allyGrids = ParseGrid(allyRootTrans, CampType.camp_type_My_Army);

        enemyRootTrans = transform.Find("Enemy");
        enemyGrids = ParseGrid(enemyRootTrans, CampType.camp_type_Enemy);
    }

    /// <summary>
    /// Despawns whatever each grid holds, resets its flags and then hides the grid planes.
    /// </summary>
    public void InitGrid()
    {
        foreach (Grid grid in allyGrids)
        {
            grid.Despawn();
            grid.SetFlag(Grid.Flag.Normal, true);
        }
        foreach (Grid grid in enemyGrids)
        {
            grid.Despawn();
            grid.SetFlag(Grid.Flag.Normal, true);
        }

        ShowGrids(false);
    }

    /// <summary>
    /// Every Grid child, inactive ones included, must be named with its index 0-8, since the name
    /// decides its slot. A name that is not a number throws, and an index that never appears leaves
    /// a null slot.
    /// </summary>
    static Grid[] ParseGrid(Transform gridRoot, CampType camp)
    {
        Grid[] gridComponents = gridRoot.GetComponentsInChildren<Grid>(true);
        Grid[] grids = new Grid[9];
        foreach (Grid g in gridComponents)
        {
            g.Parse();
            g.Camp = camp;
            grids[int.Parse(g.name)] = g;
        }

        return grids;
    }

    public void SetVideoGoddess(CampType camp, int template)
    {
        EntityGoddessVideo g = GetGoddess<EntityGoddessVideo>(camp);
        g.TemplateID = template;
    }

    /// <summary>
    /// Creates the side's goddess as type T on the first request and caches it by camp. A later
    /// request with another type returns the cached object cast with as, which is null when the
    /// types do not match.
    /// </summary>
    public T GetGoddess<T>(CampType camp) where T : EntityGoddess
    {
        EntityGoddess g = goddesses[(int)camp];
        if (g == null)
        {
            goddesses[(int)camp] = EntityGoddess.CreateGoddess<T>(camp);
            g = goddesses[(int)camp];
        }
        return g as T;
    }

    /// <summary>
    /// Destroys each goddess and empties its slot, so the next GetGoddess creates a new one.
    /// </summary>
    void CleanUpGoddess()
    {
        for (int i = 0; i < goddesses.Length; ++i)
        {
            EntityGoddess g = goddesses[i];
            if (g != null)
            {
                Destroy(g.gameObject);
            }
            goddesses[i] = null;
        }
    }

    /// <summary>
    /// Searches by the entity's team slot rather than by its grid position; null when no entity has
    /// that slot.
    /// </summary>
    public Grid GetGridByTeamIndex(int index, bool isEnemy)
    {
        Grid[] grids = isEnemy ? enemyGrids : allyGrids;
        foreach (Grid g in grids)
        {
            Entity gEntity = g.Entity;
            if (gEntity != null && gEntity.TeamIndex == index)
            {
                return g;
            }
        }
        return null;
    }

    public Entity GetEntity(int gridIndex, CampType camp)
    {
        // 99 代表女神的位置
        if (gridIndex == 99)
        {
            return GetGoddess<EntityGoddess>(camp);
        }

        // Every other index falls through to the grid's entity and then to the boss covering that
        // enemy grid.
        return GetEntityOrBoss(gridIndex, camp);
    }

    /// <summary>
    /// An index outside 0-8 is logged and gives null, which most lookups here pass on to their
    /// callers.
    /// </summary>
    public Grid GetGrid(int index, bool isEnemy)
    {
        if (index < 0 || index >= 9)
        {
            Main.LogError("Failure to get grid : {0}", index);
            return null;
        }

        if (isEnemy)
        {
            return enemyGrids[index];
        }

        return allyGrids[index];
    }

    public Grid[] GetGrids(CampType camp)
    {
        if (camp == CampType.camp_type_Enemy)
        {
            return enemyGrids;
        }
        return allyGrids;
    }

    /// <summary>
    /// A bad index gives Vector3.zero instead of a grid position.
    /// </summary>
    public Vector3 GetGridPos(int index, CampType eFightUnitType)
    {
        Grid g = GetGrid(index, eFightUnitType == CampType.camp_type_Enemy);
        if (g == null)
        {
            return Vector3.zero;
        }
        return g.transform.position;
    }

    public Vector3 GetCenter(CampType eMyCampType)
    {
        // Grid 4 is the middle of a 3x3 side.
        return GetGridPos(4, eMyCampType);
    }

    public Vector3 GetCenter()
    {
        return (GetCenter(CampType.camp_type_Enemy) + GetCenter(CampType.camp_type_My_Army)) / 2.0f;
    }

    /// <summary>
    /// The gesture handlers stay attached only while the battle object is active.
    /// </summary>
    void OnEnable()
    {
        GestureEnabled = true;
    }

    void OnDisable()
    {
        GestureEnabled = false;
    }

    /// <summary>
    /// Only a real change touches the FingerGestures events, so repeated writes never add a handler
    /// twice or remove one that was never added.
    /// </summary>
    public bool GestureEnabled
    {
        get
        {
            return gestureEnabled;
        }
        set
        {
            if (gestureEnabled != value)
            {
                gestureEnabled = value;
                if (value)
                {
                    FingerGestures.OnTap += OnTap;
                    FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
                    FingerGestures.OnFingerDragMove += OnFingerDragMove;
                    FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
                }
                else
                {
                    FingerGestures.OnTap -= OnTap;
                    FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
                    FingerGestures.OnFingerDragMove -= OnFingerDragMove;
                    FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
                }
            }
        }
    }

    /// <summary>
    /// Picks the grid on the grid layer under the finger and selects it; exceptions are logged so
    /// one bad tap does not escape into the gesture callbacks.
    /// </summary>
    void OnTap(Vector2 fingerPos, int tapCount)
    {
        if (IsBlock)
        {
            return;
        }

        try
        {
            Grid pickedGrid = (Utils.PickComponent<Grid>(Camera.main, fingerPos, 1 << Utils.LayerGrid));
            SelectGrid(pickedGrid);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// A null grid changes nothing. Selecting an occupied grid shows its entity's skill range from
    /// where it stands; an empty enemy grid covered by the boss selects the boss's own grid
    /// instead; any other empty grid clears the range.
    /// </summary>
    public void SelectGrid(Grid grid)
    {
        if (grid)
        {
            CurSelectGrid = grid;
            if (grid.Entity)
            {
                if (onHeroSelected != null)
                {
                    onHeroSelected(grid.Entity);
                }

                var h = grid.Entity as EntityHero;
                if (h != null)
                {
                    // Only heroes go through OnHeroSelected, which may offer a revival.
                    OnHeroSelected(h);
                }
                ShowSkillRange(CurSelectGrid.Index, CurSelectGrid.Entity.SkillRangeID, CurSelectGrid.Entity.Camp, CurSelectGrid.Index);
            }
            else if (grid.Camp == CampType.camp_type_Enemy && GetBoss(grid.Index) != null)
            {
                if (onHeroSelected != null)
                {
                    onHeroSelected(boss);
                }
                CurSelectGrid = boss.Grid;
                ShowSkillRange(CurSelectGrid.Index, CurSelectGrid.Entity.SkillRangeID, CurSelectGrid.Entity.Camp, CurSelectGrid.Index);
            }
            else
            {
                ClearSkillRange();
            }
        }
    }

    /// <summary>
    /// Tapping a dead ally hero during layout in a Normal battle offers to revive it.
    /// </summary>
    void OnHeroSelected(EntityHero hero)
    {
        if (hero.Camp == CampType.camp_type_My_Army && type == Type.Normal
            && State == EState.WaitForLayout && hero.IsDead)
        {
            RequestRevival(hero);
        }
    }

    /// <summary>
    /// A positive cost asks for confirmation first, and the hero is checked again when the answer
    /// comes because its state can change while the dialog is open. A send that fails for lack of
    /// diamonds shows a tip.
    /// </summary>
    void RequestRevival(EntityHero hero)
    {
        int cost = Vip.GetReviveCost(Vip.VipLevel);
        if (cost > 0)
        {
            UITipManager.Instance().ShowDefinedTip(15007, (sure) =>
                {
                    if (sure)
                    {
                        if (hero && hero.IsDead && !SendWarReviveHeroRequest(hero.Index, cost))
                        {
                            UITipManager.Instance().ShowTip(15008);
                        }
                    }
                }, cost);
        }
        else
        {
            if (hero && hero.IsDead && !SendWarReviveHeroRequest(hero.Index, cost))
            {
                UITipManager.Instance().ShowTip(15008);
            }
        }
    }

    /// <summary>
    /// True when auto fight is on, the VIP level is below 3, at least one ally is dead and the
    /// player's diamonds cover Vip.GetReviveCost for each of them; with 2 dead at cost 10, 20
    /// diamonds are needed. WaitForLayout then turns auto fight off.
    /// </summary>
    bool CheckNonVIPRevival()
    {
        int deathHeroNum = GetDeathHeroes().Count;
        int vipCost = 0;
        if (MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond >= (vipCost = Vip.GetReviveCost(Vip.VipLevel) * deathHeroNum)
            && deathHeroNum > 0 && AutoFightState != AutoType.None && Vip.VipLevel < 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports through onCallback how many heroes were sent for revival: -1 when CheckNonVIPRevival
    /// holds, 0 when none are dead or the offer is declined or the send fails, otherwise the dead
    /// count. The request uses grid -1 and the total cost for all dead heroes.
    /// </summary>
    void CheckRevival(Action<int> onCallback)
    {
        if (CheckNonVIPRevival())
        {
            onCallback(-1);
            return;
        }

        int deathHeroNum = GetDeathHeroes().Count;

        if (deathHeroNum <= 0)
        {
            onCallback(0);
            return;
        }

        int vipCost = Vip.GetReviveCost(Vip.VipLevel) * deathHeroNum;
        if (vipCost > 0)
        {

            UITipManager.Instance().ShowDefinedTip(15007, (sure) =>
                {
                    if (sure)
                    {
                        if (SendWarReviveHeroRequest(-1, vipCost))
                        {
                            onCallback(deathHeroNum);
                            return;
                        }
                        else
                        {
                            UITipManager.Instance().ShowTip(15008);
                        }
                    }
                    onCallback(0);
                }, vipCost);
        }
        else
        {
            if (SendWarReviveHeroRequest(-1, vipCost))
            {
                onCallback(deathHeroNum);
                return;
            }
            else
            {
                UITipManager.Instance().ShowTip(15008);
            }
            onCallback(0);
        }
    }

    /// <summary>
    /// Only the first finger counts, and only while input is not blocked. It picks a living,
    /// movable ally hero to drag; otherwise curSelectHero stays null and the move and end handlers
    /// do nothing.
    /// </summary>
    void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        if (fingerIndex != 0)
        {
            return;
        }

        if (IsBlock)
        {
            return;
        }

        curSelectHero = null;
        moveOrigin = -1;
        try
        {
            Grid pickedGrid = Utils.PickComponent<Grid>(Camera.main, fingerPos, 1 << Utils.LayerGrid);
            if (pickedGrid && pickedGrid.Entity && !pickedGrid.Entity.IsDead)
            {
                curSelectHero = pickedGrid.Entity as EntityHero;
                if (curSelectHero && curSelectHero.IsMovable && curSelectHero.IsAlly)
                {
                    CurSelectGrid = pickedGrid;
                    curSelectHero.UpdateHeader(false, true, true);
                }
                else
                {
                    curSelectHero = null;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// The hero follows the raycast hit on the grid layer within 1000 units, and over a grid of its
    /// own side the range is previewed as if the skill were cast from there.
    /// </summary>
    void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (fingerIndex != 0)
        {
            return;
        }
        if (IsBlock)
        {
            return;
        }
        try
        {
            if (!curSelectHero)
            {
                return;
            }
            curSelectHero.Grid.ShowHud(false);
            Ray ray = Camera.main.ScreenPointToRay(fingerPos);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 1000, 1 << Utils.LayerGrid))
            {
                curSelectHero.transform.position = hitInfo.point;
                Grid grid = hitInfo.transform.GetComponent<Grid>();
                if (grid && curSelectHero.Grid.Camp == grid.Camp)
                {
                    ShowSkillRange(grid.Index, curSelectHero.SkillRangeID, curSelectHero.Grid.Camp, curSelectHero.Grid.Index);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Dropping on another ally grid swaps the hero with whatever stands there. The move is kept
    /// and sent only in WaitForFight, as a fight operation that enters Fighting, or in
    /// WaitForLayout, as a layout change. In any other state, after a veto, or off an ally grid,
    /// the hero snaps back to its own grid.
    /// </summary>
    void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        if (fingerIndex != 0)
        {
            return;
        }
        if (IsBlock)
        {
            return;
        }
        try
        {
            if (!curSelectHero)
            {
                return;
            }
            Grid pickedGrid = Utils.PickComponent<Grid>(Camera.main, fingerPos, 1 << Utils.LayerGrid);

            if (pickedGrid && pickedGrid.Camp == CampType.camp_type_My_Army && pickedGrid.Entity != curSelectHero)
            {
                // The hero's Grid still reports where it started, because MoveGrid has not run
                // yet.
                oldGridPos = curSelectHero.Grid.Index;
                int newGridPos = pickedGrid.Index;

                if (MoveValidator != null && !MoveValidator(new[] { oldGridPos, newGridPos, (int)curSelectHero.Camp }))
                {
                    // Move back.
                    MoveGrid(curSelectHero, curSelectHero.Grid.Index);
                    CurSelectGrid = curSelectHero.Grid;
                }
                else
                {
                    // A Fighting state with no playback is passed to TryToFixFightState first,
                    // which can turn it into WaitForFight so the drop still counts.
                    if (State == EState.Fighting && !ActionPlaying)
                    {
                        TryToFixFightState();
                    }

                    if (State == EState.WaitForFight)
                    {
                        CurSelectGrid = pickedGrid;
                        moveOrigin = curSelectHero.Grid.Index;
                        MoveGrid(curSelectHero, pickedGrid.Index);
                        SendWarOperatorRequest(oldGridPos, newGridPos);
                    }
                    else if (State == EState.WaitForLayout)
                    {
                        CurSelectGrid = pickedGrid;
                        moveOrigin = curSelectHero.Grid.Index;
                        MoveGrid(curSelectHero, pickedGrid.Index);
                        SendLayoutOperatorRequest(oldGridPos, newGridPos);
                    }
                    else
                    {
                        // Move back
                        MoveGrid(curSelectHero, curSelectHero.Grid.Index);
                        CurSelectGrid = curSelectHero.Grid;
                    }
                }
            }
            else
            {
                // Move back
                MoveGrid(curSelectHero, curSelectHero.Grid.Index);
                CurSelectGrid = curSelectHero.Grid;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Deselects the old grid, turning off its entity's selection and clearing its flag, before
    /// taking the new one. An occupied grid marks its entity, an empty one gets the Select flag,
    /// and any non-null selection turns the grid planes on; null only deselects.
    /// </summary>
    public Grid CurSelectGrid
    {
        get
        {
            return curSelectGrid;
        }
        set
        {
            if (curSelectGrid != null)
            {
                if (curSelectGrid.Entity)
                {
                    curSelectGrid.Entity.Select = false;
                }
                curSelectGrid.SetFlag(Grid.Flag.Select, false);
            }

            curSelectGrid = value;

            if (curSelectGrid)
            {
                if (curSelectGrid.Entity)
                {
                    curSelectGrid.Entity.Select = true;
                }
                else
                {
                    curSelectGrid.SetFlag(Grid.Flag.Select, true);
                }
                ShowGrids(true);
            }
        }
    }

    /// <summary>
    /// Used by PlotRunning to hide the battle interface during a plot and show it again afterwards.
    /// </summary>
    public void SetWindow(bool open)
    {
        UIWin win = UIManager.GetUI(WinID.UIBattleInterface);
        if (win)
        {
            win.gameObject.SetActive(open);
        }
    }

    public static CameraControl CamreControl { get; private set; }

    public void OnVideoStart()
    {
        State = EState.None;
        if (onVideoStart != null)
        {
            onVideoStart();
        }
    }

    /// <summary>
    /// Normal battles reveal the allies first and only then enter initState and raise onFightStart;
    /// other kinds do both at once.
    /// </summary>
    void OnFightStart(EState initState)
    {
        if (type != Type.Normal)
        {
            State = initState;
            if (onFightStart != null)
            {
                onFightStart();
            }
        }
        else
        {
            StartCoroutine(ShowAlly(true, () =>
               {
                   State = initState;
                   if (onFightStart != null)
                   {
                       onFightStart();
                   }
               }));
        }

    }

    /// <summary>
    /// Locks input (Block += 10) for the playback and starts counting at round 1.
    /// </summary>
    public static void InitVideo()
    {
        Battle.Instance.gameObject.SetActive(true);
        Battle.Instance.FightRoundNum = 1;
        Battle.Instance.Locked();
    }

    /// <summary>
    /// Same as OnSceneReady but without the resource preload; callback runs right after the path is
    /// set, before the camera navigation.
    /// </summary>
    public static void OnSceneReadyWithoutPreload(Scene scene, EState initState, Action callback)
    {
        Instance.InitPath();

        if (callback != null)
        {
            callback();
        }

        Instance.Nav(() =>
        {
            Instance.ApplySpeed();
            Instance.DisplayUIBattle();
            Instance.OnFightStart(initState);
        });
    }

    /// <summary>
    /// Sets up the path and runs callback, then preloads every battle resource. After loading,
    /// onBattleReady runs and the camera navigation plays; at its end the speed, the battle window
    /// and the initial state are applied.
    /// </summary>
    public static void OnSceneReady(Scene scene, EState initState, Action callback, VoidCallback onBattleReady)
    {
        Instance.InitPath();

        if (callback != null)
        {
            callback();
        }

        VoidCallback cb = () =>
        {
            if (onBattleReady != null)
            {
                onBattleReady();
            }

            Instance.Nav(() =>
            {
                Instance.ApplySpeed();
                Instance.DisplayUIBattle();
                Instance.OnFightStart(initState);
            });
        };

        Instance.Preload(cb);
    }

    public void Preload(VoidCallback onloaded)
    {
        PreloadFullResource(onloaded);
    }

    /// <summary>
    /// Resets the transform and state, records the kind and level, then runs InternalInit. It must
    /// come before InitPVEGame, since InitDatas and InitPlot read DunID.
    /// </summary>
    public static void InitBattle(Type type, int dunID = 0)
    {
        Instance.transform.position = Vector3.zero;
        Instance.transform.localRotation = Quaternion.identity;
        // Writes the field directly, so no state handler runs.
        Instance.state = EState.None;
        Instance.type = type;
        Instance.DunID = dunID;

        Instance.InternalInit();
    }

    void DisplayUIBattle()
    {
        if (type == Type.Normal)
        {
            UIManager.Instance().OpenWindow(WinID.UIBattleInterface);
        }
    }

    /// <summary>
    /// Setting true forces State to None first, and None has no handler.
    /// </summary>
    public bool IsQuit
    {
        get
        {
            return isQuit;
        }
        set
        {
            if (value)
            {
                State = EState.None;
            }
            isQuit = value;
        }
    }

    /// <summary>
    /// Runs once per battle: marks it quit, raises the fight end, stops the path, frees the allies
    /// and despawns non-plot enemies. When the finish type is not the fail type, the after-wave
    /// plot of the current turn plays before quit(); otherwise quit() runs at once.
    /// </summary>
    public void Quit()
    {
        if (IsQuit)
        {
            return;
        }
        IsQuit = true;

        OnFightEnd();
        if (path)
        {
            path.Stop();
        }
        OnMissionCompleted();

        if (MonoSingleton<CDungeonFinishDataManager>.Instance().currentBattleFinishShowType_ != EBattleWinShowPanelType.EN_BATTLE_FAIL_TYPE)
        {
            PlayPlot(CurrentTurn, TimeType.AfterWave, quit);
        }
        else
        {
            this.quit();
        }
    }

    void OnFightEnd()
    {
        CSystemEventManager.Invoke(ESystemEventType.OnFightEnd, null);
    }

    /// <summary>
    /// Lets the surviving allies move again and removes the enemies, except plot characters.
    /// </summary>
    void OnMissionCompleted()
    {
        SetAllyMovable();
        DespawnEntities(enemyGrids);
    }

    /// <summary>
    /// Does nothing when no battle object exists. Otherwise it tears the battle down and destroys
    /// it; Unity's null check then treats the destroyed instance as missing, so the next Instance
    /// read creates a new one.
    /// </summary>
    public static void UnInit()
    {
        if (instance == null)
        {
            return;
        }

        instance.InternalUninit();
        Destroy(instance.gameObject);
    }

    void InternalUninit()
    {
        IsQuit = true;
        Locked();
        InternalStop();
        ClearBattleData();
    }

    /// <summary>
    /// Stops the coroutines, timers, path and speed of a running battle without clearing its data.
    /// </summary>
    public static void OnForceStop()
    {
        if (!IsBattling)
        {
            return;
        }

        instance.InternalStop();
    }

    /// <summary>
    /// CancelDelayCallRealTime drops the wave timeout, and the enemies are despawned including plot
    /// characters.
    /// </summary>
    void InternalStop()
    {
        StopAllCoroutines();
        CancelDelayCallRealTime();
        DespawnEntities(enemyGrids, false);

        if (path)
        {
            path.Stop();
        }

        UnInitPlaySpeed();
        UIManager.Instance().Destroy(WinID.UIBattleInterface);
    }

    public void OnDunDone(bool done)
    {
        ClearBattleData();
        BattleScene.QuitBattle();
        if (done)
        {
            MonoSingleton<SceneManager>.instance.UnloadCurrent<BattleScene>();
        }
    }

    /// <summary>
    /// Final teardown after the plot: locks input, removes the enemies and the battle window, hides
    /// headers and grids and restores normal time. Normal battles then open the finish sequence;
    /// Video and PVP battles reset the kind to Normal, and PVP hands pvpWarResult to OnPVPBattleEnd
    /// with a callback that leaves the battle scene.
    /// </summary>
    void quit()
    {
        Locked();

        DespawnEntities(enemyGrids, false);
        if (path)
        {
            path.Stop();
        }

        UIManager.Instance().Destroy(WinID.UIBattleInterface);

        UIStoryMode.ForceClose();
        UpdateHeaders(allyGrids, false);
        UnInitPlaySpeed();
        ShowGrids(false);

        if (type == Type.Normal)
        {
            OnExitPVE();
        }
        else if (type == Type.Video)
        {
            type = Type.Normal;
        }
        else
        {
            type = Type.Normal;
            if (OnPVPBattleEnd != null)
            {
                OnPVPBattleEnd(() =>
                    {
                        BattleScene.QuitBattle();
                    }, pvpWarResult);
            }
        }
    }

    /// <summary>
    /// A loss opens the finish sequence directly. A win first calls OnFightEnd on the allies and
    /// plays the departure sequence, then restores time, plays the victory actions and opens the
    /// finish sequence.
    /// </summary>
    void OnExitPVE()
    {
        if (IsLoser())
        {
            MonoSingleton<CDungeonFinishDataManager>.instance.OpenDunFinishSeq();
        }
        else
        {
            DespawnTombstone();

            SequencerPlay.PlaySeq("SeqDeparture", "@", Camera.main.transform.parent, GamePoolType.Battle, null, () =>
            {
                UnInitPlaySpeed();
                PlayWinAction();
                MonoSingleton<CDungeonFinishDataManager>.instance.OpenDunFinishSeq();
            });
        }
    }

    bool IsLoser()
    {
        return (MonoSingleton<CDungeonFinishDataManager>.Instance().currentBattleFinishShowType_ == EBattleWinShowPanelType.EN_BATTLE_FAIL_TYPE);
    }

    public static void ResetMainBattle()
    {
        Main.instance.CameraCtrl.Reset();
        DespawnAllEntities();
    }

    /// <summary>
    /// Unlike UnInit, this skips InternalUninit and clears instance itself.
    /// </summary>
    public static void ResetMainBattleVideo()
    {
        Main.instance.CameraCtrl.Reset();
        ResourceMgr.Instance.DestroyPools(new GamePoolType[] { GamePoolType.MyTeam, GamePoolType.Common });
        MonoSingleton<SceneManager>.instance.UnloadCurrent<BattleScene>();

        if (instance != null)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }

    /// <summary>
    /// On the ally side plot characters are kept; on the enemy side every grid is emptied.
    /// </summary>
    static void DespawnAllEntities()
    {
        DespawnEntities(Instance.allyGrids);
        DespawnEntities(Instance.enemyGrids, false);
    }

    public static void DespawnInVideoMode()
    {
        DespawnEntities(Instance.allyGrids);
        DespawnEntities(Instance.enemyGrids);
    }

    public static List<Entity> GetPlotNPC(Grid[] grids)
    {
        var list = new List<Entity>();

        foreach (Grid grid in grids)
        {
            EntityNPC n = grid.Entity as EntityNPC;
            if (n != null && n.PlotCharacter)
            {
                list.Add(n);
            }
        }
        return list;
    }

    /// <summary>
    /// With excludePlot, NPCs marked as plot characters stay on their grids; every other grid is
    /// despawned, whether empty or not.
    /// </summary>
    static void DespawnEntities(Grid[] grids, bool excludePlot = true)
    {
        foreach (var grid in grids)
        {
            if (excludePlot && grid.Entity != null)
            {
                EntityNPC n = grid.Entity as EntityNPC;
                if (n != null && n.PlotCharacter)
                {
                    continue;
                }
            }

            grid.Despawn();
        }
    }

    /// <summary>
    /// Calls OnFightEnd on every ally entity, dead or alive.
    /// </summary>
    void DespawnTombstone()
    {
        foreach (Grid grid in allyGrids)
        {
            if (grid.Entity)
            {
                grid.Entity.OnFightEnd();
            }
        }
    }

    /// <summary>
    /// Stops the instance's coroutines, including DelayCall and ShowAlly, and its Invoke polls; it
    /// does not cancel the Utils real-time timer.
    /// </summary>
    public static void CleanupSchedulers()
    {
        if (!instance)
        {
            return;
        }
        instance.StopAllCoroutines();
        instance.CancelInvoke();
    }

    /// <summary>
    /// Runs only while Initialized; a second call just logs. It clears Initialized so the next
    /// InitBattle starts clean, drops all per-battle lists, goddesses, entities and the MyTeam
    /// pool, and leaves the object shown only when active is true.
    /// </summary>
    public void ClearBattleData(bool active = false)
    {
        if (Initialized && gameObject != null)
        {
            Main.Log("<color=yellow>Cleaning up battle data.</color>");
            StopAllCoroutines();
            CancelInvoke();
            Entity.UnloadVFX();
            Initialized = false;
            UnInitPlot();
            DespawnAllEntities();
            ksInfos.Clear();
            npcDropList.Clear();
            heroProperties.Clear();
            rivalHeroProperties.Clear();
            CleanFruyValue();
            CleanUpGoddess();
            SetBattleActive(active);
            Buff.RemoveAllVfx(GamePoolType.Battle);
            ResourceMgr.Instance.DestroyPool(GamePoolType.MyTeam);
        }
        else
        {
            Main.Log("<color=yellow>Try to clear battle data again. Check your game logic.</color>");
        }
    }

    private void CleanFruyValue()
    {
        foreach (Grid g in allyGrids)
        {
            g.SetFury(0.0f);
        }

        foreach (Grid g in enemyGrids)
        {
            g.SetFury(0.0f);
        }
    }

    public int GetTeamMemberModelID(int index, CampType type)
    {
        if (index <= 0 || index >= 9)
        {
            Main.LogError("grid index : {0}, CampType : {1}", index, type);
            return -1;
        }

        if (type == CampType.camp_type_Enemy)
        {
            return enemyTeam[index - 1].ModelID;
        }
        else
        {
            return allyTeam[index - 1].ModelID;
        }
    }

    /// <summary>
    /// The player's goddess resources go to the MyTeam pool. The enemy goddess is added only when
    /// VPVP.EnemyBeautyID is positive, in the pool the callee uses by default.
    /// </summary>
    public List<ResourceMgr.PreloadInfo> GetGoddessResources()
    {
        List<ResourceMgr.PreloadInfo> res = new List<ResourceMgr.PreloadInfo>();
        if (Goddess != null)
        {
            List<ResourceMgr.PreloadInfo> l = BattleResource.GetGoddessResources(Goddess.ModelID, Goddess.SkillID, Goddess.SecondSkillID, GamePoolType.MyTeam);
            res.AddRange(l);
        }

        if (VPVP.EnemyBeautyID > 0)
        {
            int enemyMID = BeautyDataManager.GetModelIDByTemplate(VPVP.EnemyBeautyID);
            int enemySkillID = BeautyDataManager.GetSkillIDByTemplate(VPVP.EnemyBeautyID);
            int enemySkillID2 = BeautyDataManager.GetSecondSkillIDByTemplate(VPVP.EnemyBeautyID);
            List<ResourceMgr.PreloadInfo> ll = BattleResource.GetGoddessResources(enemyMID, enemySkillID, enemySkillID2);
            res.AddRange(ll);
        }

        return res;
    }

    /// <summary>
    /// Loads the goddesses, the level's NPC teams, both hero lists and the common assets in one
    /// batch before calling onloaded; AddHero must already have filled the hero lists.
    /// </summary>
    void PreloadFullResource(VoidCallback onloaded)
    {
        List<ResourceMgr.PreloadInfo> res = new List<ResourceMgr.PreloadInfo>();

        res.AddRange(GetGoddessResources());
        res.AddRange(BattleResource.GetNPCTeamResources(DunID));
        res.AddRange(BattleResource.GetHeroTeamResources(heroProperties, GamePoolType.MyTeam));
        res.AddRange(BattleResource.GetHeroTeamResources(rivalHeroProperties));
        res.AddRange(BattleResource.GetCommonResources());

        ResourceMgr.Instance.Preload(res, onloaded, true);
    }

    void PreloadPartResource(VoidCallback onloaded)
    {
        List<ResourceMgr.PreloadInfo> res = new List<ResourceMgr.PreloadInfo>();

        res.AddRange(BattleResource.GetCommonResources());
        ResourceMgr.Instance.Preload(res, onloaded, true);
    }

    /// <summary>
    /// Creates a hero for each formation unit at its battlePos, with teamPos as its team slot, then
    /// the friend's assist hero, if there is one, at its grid with slot 6 and HP 100. Units that
    /// cannot be resolved or created are skipped, and every hero starts hidden until ShowAlly
    /// reveals it.
    /// </summary>
    void InitAlly()
    {
        allyTeam = new BattleUnit[9];
        FormationUnit[] currentFormation = MonoSingleton<FormationDataManager>.Instance().CurrentFormation;
        if (currentFormation == null || currentFormation.Length == 0)
        {
            Main.LogError("Fatal Error.Data corruption.");
            return;
        }
        foreach (FormationUnit fu in currentFormation)
        {
            if (fu == null)
            {
                continue;
            }
            int recruitId = (int)fu.onlyID;
            int pos = fu.battlePos;
            int teamPos = fu.teamPos;
            FormationUnit hero = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(recruitId);
            if (hero == null)
            {
                Main.LogError("Fail to FindHeroByRecruitID: " + recruitId);
                continue;
            }
            var entity = CreateAllyHero(hero.templateID, hero.hp, hero.qualityType, pos, teamPos);
            if (entity == null)
            {
                continue;
            }
            entity.FormationUnit = fu;
        }

        BattleHelper friendBattle = MonoSingleton<BattleHelperData>.Instance().GetCurFriendBattle();
        if (friendBattle != null)
        {
            var newest = CreateAllyHero(friendBattle.heroTemplateID,
                                        100,
                                        friendBattle.heroQualityType,
                                        friendBattle.gridIndex,
                                        6,
                                        isAssist: true);

            newest.ExternFurySkill = friendBattle.final_skill_flag;
        }

        ShowAlly(false);
    }

    /// <summary>
    /// Turns is the length of the level's enemy wave array, or 0 when the level is unknown.
    /// </summary>
    void InitNPCTeam()
    {
        Turns = 0;

        DunItem dunItem;
        if (MonoSingleton<DunData>.instance.dictDunID2Data.TryGetValue(DunID, out dunItem))
        {
            Turns = dunItem.arrayEnemyWave.Length;
            if (Turns == 0)
            {
                Main.LogError("Check out config.Error turns: {0}", Turns);
            }
        }
    }

    /// <summary>
    /// True when the level lies on routeIndex and its index on that route is at most x; false for
    /// unknown levels or when the data is missing.
    /// </summary>
    public static bool IsFrontOfLevel(int dunID, int x, int routeIndex = 1)
    {
        DunItem dunItem;
        Dictionary<int, DunItem> dict = MonoSingleton<DunData>.instance.dictDunID2Data;
        if (dict != null && dict.TryGetValue(dunID, out dunItem))
        {
            return dunItem.routeIndex == routeIndex && dunItem.dunIndex <= x;
        }
        return false;
    }

    public int CurrentTurn { get; private set; }

    /// <summary>
    /// Puts a new hero on grid gridIndex of the chosen side and records its template row for
    /// preloading. pt picks the pool: MyTeam for the player's own heroes, Battle for assist and
    /// rival heroes.
    /// </summary>
    private Entity AddHero(int templateID, int hp, QualityType quality, int gridIndex, bool ally, bool isAssist = false)
    {
        var grid = GetGrid(gridIndex, !ally);
        if (grid == null)
        {
            Main.LogError("Fail to get grid by index = " + gridIndex);
            return null;
        }

        Property heroProperty = Config.Instance.GetRow(Config.Table.HeroTemplate, templateID);
        if (heroProperty == null)
        {
            Main.LogError("Missing Config templateID = " + templateID);
            return null;
        }

        if (ally)
        {
            heroProperties.Add(heroProperty);
        }
        else
        {
            rivalHeroProperties.Add(heroProperty);
        }

        int occup = heroProperty.GetProperty<int>(PID.Class);
        int resID = heroProperty.GetProperty<int>(PID.Resource);
        GamePoolType pt = ally && !isAssist ? GamePoolType.MyTeam : GamePoolType.Battle;
        CampType camp = ally ? CampType.camp_type_My_Army : CampType.camp_type_Enemy;
        Entity e = Entity.CreateHero(templateID, resID, camp, pt, ent =>
         {
             ent.SetBaseInfo(templateID, occup, hp, templateID, quality);
         });
        e.IsAssist = isAssist;
        e.name = templateID.ToString();
        grid.Entity = e;
        return e;
    }

    /// <summary>
    /// NPCs always go on enemy grids, with hp 0 and White quality passed to SetBaseInfo.
    /// </summary>
    private Entity CreateNPC(int id, int index, int resID, int occup)
    {
        var grid = GetGrid(index, true);

        if (grid == null)
        {
            return null;
        }

        var npc = Entity.CreateNPC(id, resID, (ent) =>
        {
            ent.SetBaseInfo(id, occup, 0, 0, QualityType.White);
        });

        grid.Entity = npc;
        return npc;
    }

    /// <summary>
    /// teamIndex has to be 0-8, since allyTeam has 9 slots.
    /// </summary>
    public Entity CreateAllyHero(int templateID, int hp, QualityType quality, int gridIndex, int teamIndex, bool isAssist = false)
    {
        var e = AddHero(templateID, hp, quality, gridIndex, true, isAssist);
        if (e == null)
        {
            Main.LogError("Fail to create ally hero. TemplateID = {0}, Position = {1}", templateID, gridIndex);
        }
        else
        {
            allyTeam[teamIndex].ModelID = e.ModelID;
            e.TeamIndex = teamIndex;
        }
        return e;
    }

    public Entity CreateRivalHero(int templateID, int hp, QualityType quality, int gridIndex, int teamIndex)
    {
        var e = AddHero(templateID, hp, quality, gridIndex, false);
        if (e == null)
        {
            Main.LogError("Fail to add hero");
        }
        else
        {
            enemyTeam[teamIndex].ModelID = e.ModelID;
            e.TeamIndex = teamIndex;
        }
        return e;
    }

    /// <summary>
    /// A negative ID marks a plot character with the ID's absolute value; such NPCs are skipped
    /// while no plot data is loaded, as on a level already passed. The first NPC that is an
    /// EntityBoss becomes the team's boss.
    /// </summary>
    public void CreateNPC(int id, int gridIndex, int teamIndex)
    {
        bool plotCharacter = false;
        if (id < 0)
        {
            if (!PlotExist)
            {
                Main.Log("<color=blue>Plot is not initialized. It seems like that reenter the same level. NPC ID = {0}.</color>", id);
                return;
            }
            plotCharacter = true;
            id = -id;
        }
        int resID = Config.Instance.GetColumn<int>(Config.Table.NPC, id, PID.Resource, 0);
        int occup = Config.Instance.GetColumn<int>(Config.Table.NPC, id, PID.Profession, 0);

        var npcEntity = CreateNPC(id, gridIndex, resID, occup);

        EntityNPC n = npcEntity as EntityNPC;

        if (n == null)
        {
            Main.LogError("NPC create fail! ID = " + id);
            return;
        }

        n.PlotCharacter = plotCharacter;
        npcEntity.name = id.ToString();
        npcEntity.TeamIndex = teamIndex;
        enemyTeam[teamIndex].ModelID = npcEntity.ModelID;
        if (boss == null)
        {
            boss = npcEntity as EntityBoss;
        }
    }

    /// <summary>
    /// Outside local mode, it resets the team slots and the boss and builds the team from the
    /// NPCTeam table's NPC and Pos columns. In every mode the enemies end up hidden until
    /// FightCallback reveals them.
    /// </summary>
    void CreateNPCTeam(int teamID)
    {
        if (!Main.instance.Local)
        {
            // clean up
            enemyTeam = new BattleUnit[9];
            boss = null;

            int[] teams = Config.Instance.GetColumn<int[]>(Config.Table.NPCTeam, teamID, PID.NPC, null);

            if (teams == null)
            {
                Main.LogError(string.Format("can't find npc Team config:{0}", teamID));
                return;
            }

            int[] teamsPos = Config.Instance.GetColumn<int[]>(Config.Table.NPCTeam, teamID, PID.Pos, null);

            CreateNPCTeam(new List<int>(teams), new List<int>(teamsPos));
        }
        ShowEnemys(false);
    }

    /// <summary>
    /// NPC i goes to positions[i] with team slot i; an empty list or mismatched counts create
    /// nothing and return false.
    /// </summary>
    public bool CreateNPCTeam(List<int> enemys, List<int> positions)
    {
        if (enemys.Count == 0 || positions.Count != enemys.Count)
        {
            Main.LogError("Failure to Create Enemy Team!");
            return false;
        }

        boss = null;
        for (int i = 0; i < enemys.Count; ++i)
        {
            CreateNPC(enemys[i], positions[i], i);
        }

        return true;
    }

    /// <summary>
    /// Returns the boss only when its ContainGrids includes index.
    /// </summary>
    public Entity GetBoss(int index)
    {
        if (boss && boss.ContainGrids.Contains(index))
        {
            return boss;
        }
        return null;
    }

    public Entity GetEntityOrBoss(int index, CampType camp)
    {
        var entity = GetUnit(index, camp);
        if (entity == null && camp == CampType.camp_type_Enemy)
        {
            entity = GetBoss(index);
        }
        return entity;
    }

    public Entity GetUnit(int index, CampType camp)
    {
        var isEnemy = camp == CampType.camp_type_Enemy;
        var grid = GetGrid(index, isEnemy);
        if (grid == null)
        {
            return null;
        }
        return grid.Entity;
    }

    public void RemoveUnit(int index, CampType eFightUnitType)
    {
        Grid g = GetGrid(index, eFightUnitType == CampType.camp_type_Enemy);
        if (g != null)
        {
            g.Despawn();
        }
    }

    /// <summary>
    /// Refills living allies to max HP between waves; dead heroes stay dead.
    /// </summary>
    public void RecoverAllHero()
    {
        foreach (Grid grid in allyGrids)
        {
            var e = grid.Entity;
            if (e == null || e.IsDead)
            {
                continue;
            }
            e.CurHp = e.MaxHp;
        }
    }

    /// <summary>
    /// Swaps movable with whatever occupies toIndex on the same side. The occupant is tweened to
    /// movable's old grid and the grid assignments are exchanged at once; after movable's 0.2 s
    /// tween both grids refresh and then cb runs. Moving to its own grid just puts it back in
    /// place.
    /// </summary>
    public void MoveGrid(Entity movable, int toIndex, VoidCallback cb = null)
    {
        if (!movable)
        {
            return;
        }

        bool isEnemy = movable.Camp == CampType.camp_type_Enemy;
        var toGrid = GetGrid(toIndex, isEnemy);
        var myGrid = GetGrid(movable.Index, isEnemy);

        if (!toGrid || !myGrid)
        {
            Main.LogError("GET ERRORS WHILE MOVING ENTITIES");
            return;
        }

        if (toGrid.Entity != null)
        {
            iTween tween = new iTween();
            MoveUnitWithITween(tween, toGrid.Entity, myGrid);
        }

        myGrid.Entity = toGrid.Entity;
        toGrid.Entity = movable;

        VoidCallback OnComplete = () =>
        {
            myGrid.Refresh();
            toGrid.Refresh();
            if (cb != null)
            {
                cb();
            }
        };

        MoveUnitWithITween(UsingiTween, movable, toGrid, OnComplete);
    }

    /// <summary>
    /// Tweens the unit to the grid position plus its offset in 0.2 s and calls cb when the tween
    /// completes.
    /// </summary>
    private void MoveUnitWithITween(iTween tween, Entity unit, Grid toGrid, VoidCallback cb = null)
    {
        Action<iTween, System.Object> OnComplete = (iTween it, System.Object obj) =>
            {
                tween = null;
                if (cb != null)
                {
                    cb();
                }
            };

        tween = iTween.MoveTo(unit.gameObject, iTween.Hash(
            "position", toGrid.transform.position + unit.Offset,
            "time", 0.2f,
            "oncomplete", OnComplete));
    }

    /// <summary>
    /// Moves the entity locally first, then sends the same from and to as a fight operation.
    /// </summary>
    public void MoveAndAttack(int from, int to, CampType camp)
    {
        var entity = GetEntityOrBoss(from, camp);
        if (entity == null)
        {
            Main.LogError("Failure to get the entity.");
            return;
        }

        MoveGrid(entity, to);
        SendWarOperatorRequest(from, to);
    }

    public bool OpenEyes
    {
        get
        {
            return openEyes;
        }
        set
        {
            openEyes = value;
            UpdateHeaders(allyGrids, value);
            UpdateHeaders(enemyGrids, value);
        }
    }

    void UpdateHeaders(Grid[] gs, bool active)
    {
        foreach (Grid g in gs)
        {
            var e = g.Entity;
            Entity.UpdateEntityHeader(e, active);
        }
    }

    /// <summary>
    /// AI mode needs a monthly card; without one a tip shows and nothing changes. Desposit mode is
    /// always allowed. Either auto mode turns gestures off and acts at once, and switching back to
    /// None turns gestures on only when Block is zero.
    /// </summary>
    public AutoType AutoFightState
    {
        get
        {
            return autoFightState;
        }
        set
        {
            if (value == AutoType.Desposit && !VerifyModifyAutofight())
                return;

            if (value == AutoType.AI && !VerifyModifyDelegate())
                return;

            autoFightState = value;

            if (value != AutoType.None)
            {
                GestureEnabled = false;
                AutoFight();
            }
            else
            {
                GestureEnabled = Block == 0;
            }
        }
    }

    bool VerifyModifyAutofight()
    {
        return true;
    }

    bool VerifyModifyDelegate()
    {
        if (Vip.MonthlyCardExpiry > 0)
        {
            return true;
        }
        UITipManager.Instance().ShowTip(37161);
        return false;
    }

    /// <summary>
    /// Only a Normal battle in layout sends the start request, and the caller then queues its
    /// attack.
    /// </summary>
    bool TryToSendBattleStart()
    {
        if (State == EState.WaitForLayout && type == Type.Normal)
        {
            SendBattleStartRequest();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the goddess attack only when charisma has reached the last SkillCharms entry. During
    /// layout CanGodAttack gives -1, so the attack queued behind the battle start is a normal one.
    /// </summary>
    void AutoFight()
    {
        if (state == EState.None)
        {
            return;
        }

        RequestAttack(CanGodAttack() >= AutoGodAttackRequest);
    }

    public int CharismaValue
    {
        get
        {
            return charismaValue;
        }
        set
        {
            charismaValue = value;
            CSystemEventManager.Invoke(ESystemEventType.AllyCharisma, value);
        }
    }

    /// <summary>
    /// Write-only: it only notifies listeners and stores nothing.
    /// </summary>
    public int EnemyCharismaValue
    {
        set
        {
            CSystemEventManager.Invoke(ESystemEventType.EnemyCharisma, value);
        }
    }

    public int BoxNum
    {
        get
        {
            return boxNum;
        }
        set
        {
            boxNum = value;
            CSystemEventManager.Invoke(ESystemEventType.SetBoxNum, value);
        }
    }

    /// <summary>
    /// camp_id 2 is the enemy side. Without a grid or the treasure box UI, the count is added at
    /// once. Otherwise a flying sequence starts over the unit, the count is added when it ends, and
    /// WaitForEndCount stays raised one more second so the schedulers wait for it.
    /// </summary>
    void GainTreasure(WarDropItem item)
    {
        var grid = GetGrid(item.gird_id, item.camp_id == 2);
        var box = UIBattleInterface.Treasure;

        if (grid == null || box == null)
        {
            Main.LogError("Can't not get the grid : {0}, camp : {1}", item.gird_id, item.camp_id);
            BoxNum += item.num;
        }
        else
        {
            // World to screen through the main camera, then screen to UI world space, so the
            // effect starts above the unit's HUD.
            Vector3 from = Camera.main.WorldToScreenPoint(grid.HudRoot.position);
            from = UICamera.mainCamera.ScreenToWorldPoint(from);
            WaitForEndCount++;
            SequencerPlay.PlaySeq("SeqTreasureGain", "@", GamePoolType.Unreuseable, UICamera.mainCamera.transform, 
                () =>
                {
                    BoxNum += item.num;
                    DelayCall(1.0f, () => { WaitForEndCount--; });
                }, sequencer =>
                {
                    if (sequencer == null)
                    {
                        return;
                    }
                    sequencer.transform.position = from;
                    USMoveObjectToScreen.SetParamters(sequencer, box);
                });

        }
    }

    public int FightRoundNum
    {
        get
        {
            return fightRoundNum;
        }
        set
        {
            fightRoundNum = value;
            CSystemEventManager.Invoke(ESystemEventType.OnRoundBound, value);
        }
    }

    /// <summary>
    /// Counter of input locks: Locked adds 10, and the revival wait and layout moves add 1 until
    /// they finish. Any positive value turns gestures off; zero or below is clamped to 0 and turns
    /// them on unless auto fight is running.
    /// </summary>
    int Block
    {
        get
        {
            return blockNum;
        }
        set
        {
            blockNum = value;
            if (blockNum <= 0)
            {
                blockNum = 0;
                GestureEnabled = AutoFightState == AutoType.None;
            }
            else
            {
                GestureEnabled = false;
            }
        }
    }

    /// <summary>
    /// Adds 10, so ten decrements are needed before input opens again; UnLocked clears it at once.
    /// </summary>
    public void Locked()
    {
        Block += 10;
    }

    /// <summary>
    /// Also drops the queued attack, the plot flag and the tween marker, because each of these
    /// blocks input on its own.
    /// </summary>
    public void UnLocked()
    {
        requestAttackScheduler = null;
        plotRunning = false;
        UsingiTween = null;
        Block = 0;
    }

    /// <summary>
    /// Input is possible only in WaitForFight or WaitForLayout, and even then not while locked,
    /// tweening, in a plot, with an attack queued, or in Video or PVPRank battles.
    /// </summary>
    bool IsBlock
    {
        get
        {
            bool result = Block > 0
                || UsingiTween != null
                || plotRunning
                || type == Type.Video
                || type == Type.PVPRank
                || requestAttackScheduler != null;
            return State == EState.WaitForFight || State == EState.WaitForLayout ? result : true;
        }
    }

    /// <summary>
    /// Only a real change runs the state handler and fires the PID.State change with the new and
    /// old values. A change from Running to WaitForRun is refused, with an error logged, unless the
    /// Global table has a non-empty BattleCrash value.
    /// </summary>
    EState State
    {
        get
        {
            return state;
        }
        set
        {
            if (value == EState.WaitForRun && state == EState.Running)
            {
                string a = Config.instance.GetByField<string>(Config.Table.Global, PID.ID1, "BattleCrash", PID.Value, string.Empty);
                if (string.IsNullOrEmpty(a))
                {
                    Main.LogError("wtf!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    return;
                }
            }

            if (state != value)
            {
                EState last = state;
                state = value;
                OnState(value);

                this.Prop.FirePropChangeEvent(PID.State, value, last);
            }
        }
    }

    public bool Go()
    {
        return false;
    }

    public bool IsMaxCharm()
    {
        return CharismaValue == Battle.kMaxCharm;
    }

    /// <summary>
    /// Position of charm in SkillCharms: 2 gives 0, 3 gives 1, 4 gives 2, and anything else gives
    /// -1.
    /// </summary>
    public int CanGodAttack(int charm)
    {
        for (int i = 0; i < Battle.SkillCharms.Length; ++i)
        {
            if (charm == Battle.SkillCharms[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Always -1 outside WaitForFight.
    /// </summary>
    public int CanGodAttack()
    {
        if (State != EState.WaitForFight)
        {
            return -1;
        }

        return CanGodAttack(CharismaValue);
    }

    public bool CanAttack()
    {
        return requestAttackScheduler == null;
    }

    /// <summary>
    /// The field is cleared before the call, so the attack can queue a new one if it lands in
    /// layout again.
    /// </summary>
    private bool RunRequestAtkScheduler()
    {
        if (requestAttackScheduler != null)
        {
            var schedule = requestAttackScheduler;
            requestAttackScheduler = null;
            schedule();
            return true;
        }
        return false;
    }

    /// <summary>
    /// In WaitForFight it sends this round's operation and returns true: -2/-2 for a goddess
    /// attack, which spends all charisma, -1/-1 under AI auto fight, 0/0 otherwise; nothing is sent
    /// once either side is wiped out. In a Normal layout it starts the battle and queues itself to
    /// run at WaitForFight.
    /// </summary>
    public bool RequestAttack(bool useGodAttack)
    {
        if (State == EState.WaitForFight)
        {
            if (!CheckAlive())
            {
                return false;
            }
            ClearSkillRange();

            if (useGodAttack)
            {
                CharismaValue = 0;
                SendWarOperatorRequest(-2, -2);
            }
            else if (AutoFightState == AutoType.AI)
            {
                SendWarOperatorRequest(-1, -1);
            }
            else
            {
                SendWarOperatorRequest(0, 0);
            }
            return true;
        }
        else if (TryToSendBattleStart())
        {
            requestAttackScheduler = () =>
            {
                RequestAttack(useGodAttack);
            };
            return true;
        }
        return false;
    }

    /// <summary>
    /// Non-Normal battles go straight to WaitForFight. Normal ones first offer revival and, when
    /// heroes were sent for it, hold input for 3 s of real time. Then the before-wave plot plays,
    /// only on the first layout after a walk, and finally input opens, or auto fight continues
    /// unless CheckNonVIPRevival turns it off.
    /// </summary>
    void WaitForLayout()
    {
        if (type != Type.Normal)
        {
            State = EState.WaitForFight;
        }
        else
        {
            UpdateHeaders(allyGrids, true);
            StopAllDust();

            Action action = () =>
                {
                    CSystemEventManager.Invoke(ESystemEventType.OnStateChange, EState.WaitForLayout);
                    if (AutoFightState == AutoType.None)
                    {
                        ShowGrids(true);
                        CSystemEventManager.Invoke(ESystemEventType.OnActionReady, "attack");
                    }
                    else if (CheckNonVIPRevival())
                    {
                        AutoFightState = AutoType.None;
                        CSystemEventManager.Invoke(ESystemEventType.OnActionReady, "attack");
                    }
                    else
                    {
                        AutoFight();
                    }
                };

            Action plot = () =>
                {
                    if (!firstAppearance)
                    {
                        action();
                        return;
                    }
                    firstAppearance = false;
                    PlayPlot(CurrentTurn, TimeType.BeforeWave, () =>
                        {
                            action();
                            OnPlotPlayed(TimeType.BeforeWave);
                        });
                };


            CheckRevival(b =>
            {
                if (b <= 0)
                {
                    plot();
                }
                else
                {
                    // Paired with the decrement in the timer, so input stays closed for those 3
                    // seconds.
                    Block++;
                    Utils.DelayCallRealTime(3.0f, () =>
                        {
                            Block--;
                            plot();
                        });
                }
            });
        }
    }

    /// <summary>
    /// Wave won: hides the grids, clears the ranges, frees the allies and despawns non-plot
    /// enemies, then plays the after-wave plot. After the plot the allies heal, charisma returns to
    /// the goddess default, every remaining enemy goes, and State becomes Running, which walks on
    /// to the next wave.
    /// </summary>
    void WaitForRun()
    {
        ShowGrids(false);
        UpdateHeaders(allyGrids, true);
        AttackTip(allyGrids, false);
        ClearSkillRangeWithoutBoss();

        OnMissionCompleted();

        CSystemEventManager.Invoke(ESystemEventType.OnTurnEnd, null);
        CSystemEventManager.Invoke(ESystemEventType.OnStateChange, EState.WaitForRun);
        
        PlayPlot(CurrentTurn, TimeType.AfterWave, () =>
        {
            RecoverAllHero();
            RecoverCharismaValue();
            DespawnEntities(enemyGrids, false);
            if (AutoFightState == AutoType.None)
            {
                CSystemEventManager.Invoke(ESystemEventType.OnActionReady, "go");
            }
            State = EState.Running;
            OnPlotPlayed(TimeType.AfterWave);
        });
    }

    private static void RemoveEntitiesBuff(Grid[] grids)
    {
        foreach (var grid in grids)
        {
            if (grid.Entity != null)
            {
                grid.Entity.RemoveBuffs();
            }
        }
    }

    void SetAllyMovable()
    {
        foreach (var grid in allyGrids)
        {
            if (grid.Entity != null && !grid.Entity.IsDead)
            {
                grid.Entity.IsMovable = true;
            }
        }
    }

    /// <summary>
    /// Walks to the next wave through NextStep and hides the grids and enemies; firstAppearance
    /// arms the before-wave plot for the coming layout.
    /// </summary>
    void Running()
    {
        UpdateHeaders(allyGrids, true);
        AttackTip(allyGrids, false);

        NextStep();
        PlayRunning();
        ShowEnemys(false);
        ShowGrids(false);

        firstAppearance = true;

        CSystemEventManager.Invoke(ESystemEventType.OnStateChange, EState.Running);
    }

    public void PlayRunning()
    {
        foreach (Grid grid in allyGrids)
        {
            if (grid.Entity)
            {
                grid.Entity.Run();
            }
        }
    }

    void PlayWinAction()
    {
        foreach (Grid grid in allyGrids)
        {
            if (grid.Entity)
            {
                grid.Entity.WinAction();
            }
        }
    }

    void OnState(EState state)
    {
        switch (state)
        {
            case EState.WaitForRun:
                WaitForRun();
                break;
            case EState.Running:
                Running();
                break;
            case EState.WaitForLayout:
                WaitForLayout();
                break;
            case EState.WaitForFight:
                WaitForFight();
                break;
            case EState.Fighting:
                Fighting();
                break;
        }
    }

    void Fighting()
    {
        AttackTip(allyGrids, true);
        ShowGrids(false);

        CSystemEventManager.Invoke(ESystemEventType.OnStateChange, EState.Fighting);
    }

    List<Grid> GetGridList(IEnumerable<Grid> grids, Predicate<Grid> filter)
    {
        var list = new List<Grid>();
        foreach (Grid g in grids)
        {
            if (filter(g))
            {
                list.Add(g);
            }
        }
        return list;
    }

    /// <summary>
    /// Ally grids holding a dead entity; their count drives the revival cost.
    /// </summary>
    List<Grid> GetDeathHeroes()
    {
        List<Grid> revivable = new List<Grid>(9);
        foreach (Grid grid in allyGrids)
        {
            if (grid.Entity != null
            && grid.Entity.IsDead)
            {
                revivable.Add(grid);
            }
        }
        return revivable;
    }

    /// <summary>
    /// True only while both sides still have an entity with HP above zero.
    /// </summary>
    bool CheckAlive()
    {
        return CheckEntityAlive(enemyGrids) && CheckEntityAlive(allyGrids);
    }

    bool CheckEntityAlive(Grid[] gs)
    {
        foreach (Grid grid in gs)
        {
            var hero = grid.Entity;
            if (hero && hero.CurHp > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// While actions play or treasure animations run, it polls itself every 0.5 s through Invoke
    /// and returns whether a quit is pending. Once idle, a pending quit clears both flags and calls
    /// Quit. Invoke finds the method by its name string, so renaming it stops the poll.
    /// </summary>
    bool CheckQuitScheduler()
    {
        if (ActionPlaying || WaitForEndCount > 0)
        {
            Invoke("CheckQuitScheduler", 0.5f);
            return QuitScheduler;
        }
        if (QuitScheduler)
        {
            MissionComplete = false;
            QuitScheduler = false;
            Quit();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Polls the same way as CheckQuitScheduler; once idle, a won wave becomes WaitForRun.
    /// </summary>
    bool CheckNextGroupEnemyScheduler()
    {
        if (ActionPlaying || WaitForEndCount > 0)
        {
            Invoke("CheckNextGroupEnemyScheduler", 0.5f);
            return MissionComplete;
        }
        if (MissionComplete)
        {
            MissionComplete = false;
            State = EState.WaitForRun;
            return true;
        }
        return false;
    }

    /// <summary>
    /// An attack queued during layout runs first. Otherwise manual play opens the grids and signals
    /// the attack action, and auto play attacks again.
    /// </summary>
    void WaitForFight()
    {
        UpdateHeaders(allyGrids, true);
        AttackTip(allyGrids, true);
        ClearSkillRange();
        PlayIdle();
        CSystemEventManager.Invoke(ESystemEventType.OnStateChange, EState.WaitForFight);
        if (AutoFightState == AutoType.None)
        {
            if (!RunRequestAtkScheduler())
            {
                ShowGrids(true);
                CSystemEventManager.Invoke(ESystemEventType.OnActionReady, "attack");
            }
        }
        else
        {
            if (!RunRequestAtkScheduler())
            {
                AutoFight();
            }
        }
    }

    public void PlayIdle()
    {
        foreach (Grid grid in allyGrids)
        {
            if (grid.Entity)
            {
                grid.Entity.Idle();
            }
        }
    }

    void OnPlotPlayed(TimeType t)
    {
        if (onPlotPlayed != null)
        {
            onPlotPlayed(t, CurrentTurn);
        }
    }

    public bool IsSurrenderValid()
    {
        return State != EState.Fighting && AutoFightState == AutoType.None && type == Type.Normal;
    }

    /// <summary>
    /// Fetched from BeautyDataManager on first use and kept until InitDatas resets it.
    /// </summary>
    public GoddessData Goddess
    {
        get
        {
            if (goddess == null)
            {
                goddess = MonoSingleton<BeautyDataManager>.Instance().GetCurrentGoddess();
            }
            return goddess;
        }
    }

    private void RecoverCharismaValue()
    {
        if (Goddess != null)
        {
            CharismaValue = goddess.DefCharm;
        }
    }

    /// <summary>
    /// At most one request is in flight. If the last reply to this message came less than
    /// kOperatorCDTime ago, the send waits out the rest in real time; a reply 0.3 s ago gives a 0.7
    /// s delay.
    /// </summary>
    void SendBattleStartRequest()
    {
        if (sending)
        {
            return;
        }

        sending = true;

        float time = DistanceRecentlyOpReq(cmd.CmdRootType.CMD_ROOT_WAR, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER);
        if (time <= 0.0f)
        {
            CNetworkManager.Instance().SendMessageWithCD(cmd.CmdRootType.CMD_ROOT_WAR,
                                                  cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER,
                                                  0.0f,
                                                  OnBattleStartReturn,
                                                  cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER,
                                                  10.0f);
        }
        else
        {
            Utils.DelayCallRealTime(time, () =>
                {
                    CNetworkManager.Instance().SendMessageWithCD(cmd.CmdRootType.CMD_ROOT_WAR,
                                                          cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER,
                                                          0.0f,
                                                          OnBattleStartReturn,
                                                          cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER,
                                                          10.0f);
                });
        }
    }

    public Type BattleType
    {
        get
        {
            return type;
        }
    }

    /// <summary>
    /// Local mode sends nothing and leaves State unchanged; Normal battles use the PVE message and
    /// all others the PVP one.
    /// </summary>
    public void SendWarOperatorRequest(int oldGrid, int newGrid)
    {
        if (Main.Instance().Local)
        {
            return;
        }

        if (type == Type.Normal)
        {
            SendNormalWarOperReq(oldGrid, newGrid);
        }
        else
        {
            SendPVPWarOperReq(oldGrid, newGrid);
        }
    }

    /// <summary>
    /// State becomes Fighting before the send, so input stays blocked until the reply.
    /// </summary>
    void SendNormalWarOperReq(int from, int to)
    {
        HeroEraProto.WarOperateRequest fightRequest = new HeroEraProto.WarOperateRequest();
        fightRequest.new_grid_id = to;
        fightRequest.old_grid_id = from;
        State = EState.Fighting;
        SendOperateMessage(fightRequest);
    }

    /// <summary>
    /// Spaced like SendBattleStartRequest: a reply less than kOperatorCDTime ago delays the send by
    /// the time that is left.
    /// </summary>
    void SendOperateMessage(HeroEraProto.WarOperateRequest fightRequest)
    {
        float time = DistanceRecentlyOpReq(cmd.CmdRootType.CMD_ROOT_WAR, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN);

        if (time <= 0.0f)
        {
            CNetworkManager.Instance().SendMessageWithCD<HeroEraProto.WarOperateRequest>(
                fightRequest,
                cmd.CmdRootType.CMD_ROOT_WAR,
                cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,
                0.0f,
                OnWarOperateReturn,
                cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,
                10.0f);
        }
        else
        {
            Utils.DelayCallRealTime(time, () =>
                {
                    CNetworkManager.Instance().SendMessageWithCD<HeroEraProto.WarOperateRequest>(
                                                fightRequest,
                                                cmd.CmdRootType.CMD_ROOT_WAR,
                                                cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,
                                                0.0f,
                                                OnWarOperateReturn,
                                                cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,
                                                10.0f);
                });
        }
    }

    /// <summary>
    /// Only PVPSeries and PVPCup are sent, each with its own war type; PVPRank returns without
    /// sending and without changing state. State becomes Fighting once the send is made or
    /// scheduled.
    /// </summary>
    void SendPVPWarOperReq(int from, int to)
    {
        HeroEraProto.WarOperateRequest fightRequest = new HeroEraProto.WarOperateRequest();
        if (type == Type.PVPSeries)
        {
            fightRequest.war_type = WarType.war_type_Dialy_Kill;
        }
        else if (type == Type.PVPCup)
        {
            fightRequest.war_type = WarType.war_type_Strength_Chest;
        }
        else
        {
            return;
        }
        fightRequest.new_grid_id = to;
        fightRequest.old_grid_id = from;

        float time = DistanceRecentlyOpReq(cmd.CmdRootType.CMD_ROOT_PVP, cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY);

        if (time <= 0.0f)
        {
            CNetworkManager.Instance().SendMessageWithCD<HeroEraProto.WarOperateRequest>(
                fightRequest,
                cmd.CmdRootType.CMD_ROOT_PVP,
                cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY,
                0.0f,
                OnPVPWarOperateReturn,
                cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY,
                10.0f);
        }
        else
        {
            Utils.DelayCallRealTime(time, () =>
                {
                    CNetworkManager.Instance().SendMessageWithCD<HeroEraProto.WarOperateRequest>(
                                                fightRequest,
                                                cmd.CmdRootType.CMD_ROOT_PVP,
                                                cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY,
                                                0.0f,
                                                OnPVPWarOperateReturn,
                                                cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY,
                                                10.0f);
                });

        }

        State = EState.Fighting;
    }

    /// <summary>
    /// Blocks input until OnMoveRequestReturn. Only up to the first wave (CurrentTurn at most 1)
    /// does a move that involves at least one non-assist hero mark the formation for saving.
    /// </summary>
    void SendLayoutOperatorRequest(int oldGridPos, int newGrid)
    {
        Block++;
        HeroEraProto.WarOperateRequest fightRequest = new HeroEraProto.WarOperateRequest();
        fightRequest.new_grid_id = newGrid;
        fightRequest.old_grid_id = oldGridPos;
        SendLayoutOpReq(fightRequest);

        if (CurrentTurn > 1)
        {
            return;
        }

        var target = GetEntity(newGrid, CampType.camp_type_My_Army);
        var self = GetEntity(oldGridPos, CampType.camp_type_My_Army);

        if (target == null || target.IsAssist)
        {
            if (self == null || self.IsAssist)
            {
                return;
            }
        }

        CSystemEventManager.Invoke(ESystemEventType.SetSaveFormation, true);
    }

    /// <summary>
    /// Same message as the fight operation, but answered by OnMoveRequestReturn and not spaced by
    /// kOperatorCDTime.
    /// </summary>
    void SendLayoutOpReq(HeroEraProto.WarOperateRequest fightRequest)
    {
        CNetworkManager.Instance().SendMessageWithCD<HeroEraProto.WarOperateRequest>(
            fightRequest,
            cmd.CmdRootType.CMD_ROOT_WAR,
            cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,
            0.0f,
            OnMoveRequestReturn,
            cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN,
            10.0f);
    }

    /// <summary>
    /// Returns false without sending when diamonds are below cost. A true result only means the
    /// request went out; the revival itself comes back through OnWarReviveHeroReturn.
    /// </summary>
    bool SendWarReviveHeroRequest(int gridIndex, int cost)
    {
        if (MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond < cost)
        {
            return false;
        }

        HeroEraProto.WarReviveHeroRequest fightRequest = new HeroEraProto.WarReviveHeroRequest();
        fightRequest.gird_id = gridIndex;
        CNetworkManager.Instance().
            SendMessageWithCD<HeroEraProto.WarReviveHeroRequest>(fightRequest,
                                                    cmd.CmdRootType.CMD_ROOT_WAR,
                                                    cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME,
                                                    1.0f,
                                                    OnWarReviveHeroReturn,
                                                    cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME,
                                                    10.0f);
        return true;
    }

    /// <summary>
    /// A null command counts as an invalid reply: it logs, shows a tip whose answer leads to a
    /// relogin, and returns false.
    /// </summary>
    bool CheckComm(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        if (comm != null)
        {
            return true;
        }
        Main.LogError("Receive Invalid Message");
        UITipManager.Instance().ShowTip(21009, (b) =>
            {
                Main.ReLogin();
            });
        return false;
    }

    /// <summary>
    /// Packs the root type into the high 16 bits and the main type into the low bits; root 3 with
    /// main 5 gives 196613.
    /// </summary>
    private static int GenerateUniqueMsgID(cmd.CmdRootType msgType, cmd.CmdMainType msgID)
    {
        return (((int)msgType) << 16) | (int)msgID;
    }

    /// <summary>
    /// Seconds left before this message may be sent again: stored reply time + kOperatorCDTime -
    /// now, or 0 when no reply has been recorded; zero or less means send at once.
    /// </summary>
    private float DistanceRecentlyOpReq(cmd.CmdRootType rootType, cmd.CmdMainType mainType)
    {
        float recentopTime;
        if (!recentlyOpReqTimes.TryGetValue(GenerateUniqueMsgID(rootType, mainType), out recentopTime))
        {
            return 0.0f;
        }

        float interval = recentopTime + kOperatorCDTime - Time.realtimeSinceStartup;
        return interval;
    }

    /// <summary>
    /// Clears the in-flight flag before checking the command, so a failed reply does not block
    /// later starts. It records the reply time, takes the server's team ID for the next wave and
    /// begins the turn.
    /// </summary>
    void OnBattleStartReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        sending = false;
        if (!CheckComm(comm))
        {
            return;
        }
        recentlyOpReqTimes[GenerateUniqueMsgID(cmd.CmdRootType.CMD_ROOT_WAR, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER)] = Time.realtimeSinceStartup;

        HeroEraProto.StartFBWarReturn reply = comm.Object as HeroEraProto.StartFBWarReturn;
        NextTeamIDFromServer = reply.npc_team_id;
        OnTurnStart();
    }


    /// <summary>
    /// Releases the layout lock. On a failed retcode the dragged hero goes back to moveOrigin, and
    /// without a recorded origin MissingProtocal shows the relogin tip. After the first wave, a
    /// layout move continues straight into an attack, manual or auto.
    /// </summary>
    void OnMoveRequestReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        Block--;
        if (!CheckComm(comm))
        {
            return;
        }
        recentlyOpReqTimes[GenerateUniqueMsgID(cmd.CmdRootType.CMD_ROOT_WAR, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN)] = Time.realtimeSinceStartup;
        HeroEraProto.WarOperateReturn reply = (HeroEraProto.WarOperateReturn)comm.Object;
        if (reply.retcode != CGlobleConfig.SERVER_RESULT_SUCCESS)
        {
            Main.LogError("Move back.");

            if (moveOrigin >= 0)
            {
                MoveGrid(curSelectHero, moveOrigin);
            }
            else
            {
                MissingProtocal();
            }
        }
        curSelectHero = null;
        moveOrigin = -1;

        if (CurrentTurn > 1)
        {
            if (AutoFightState == AutoType.None)
            {
                RequestAttack(false);
            }
            else
            {
                AutoFight();
            }
        }
    }

    /// <summary>
    /// Stores the PVP result and processes the reply like a PVE one; any nonzero result asks to
    /// quit once playback ends.
    /// </summary>
    void OnPVPWarOperateReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        Block--;
        if (!CheckComm(comm))
        {
            return;
        }
        recentlyOpReqTimes[GenerateUniqueMsgID(cmd.CmdRootType.CMD_ROOT_PVP, cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY)] = Time.realtimeSinceStartup;

        HeroEraProto.PVPWarOperateReturn reply = comm.Object as HeroEraProto.PVPWarOperateReturn;

        pvpWarResult = reply.result;

        WarOperateReturnCommon warReturn = new WarOperateReturnCommon();
        warReturn.data = reply.data;
        warReturn.retcode = reply.retcode;
        ProcessWarOperatorReturn(warReturn);

        if ((int)reply.result != 0)
        {
            QuitScheduler = true;
        }
    }

    void OnWarOperateReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        Block--;
        if (!CheckComm(comm))
        {
            return;
        }
        recentlyOpReqTimes[GenerateUniqueMsgID(cmd.CmdRootType.CMD_ROOT_WAR, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN)] = Time.realtimeSinceStartup;

        HeroEraProto.WarOperateReturn reply = comm.Object as HeroEraProto.WarOperateReturn;

        WarOperateReturnCommon warReturn = new WarOperateReturnCommon();
        warReturn.data = reply.data;
        warReturn.retcode = reply.retcode;
        ProcessWarOperatorReturn(warReturn);

    }

    /// <summary>
    /// On success it acts only while Fighting: the round count goes up first, and passing
    /// kMaxFightRounds quits. An empty action list ends the wave when a side is wiped out, or else
    /// returns to WaitForFight with a tip; otherwise the actions play between OnRoundStart and
    /// OnRoundEnd. On failure a moved hero goes back and Fighting is passed to TryToFixFightState.
    /// The drag state is cleared either way.
    /// </summary>
    void ProcessWarOperatorReturn(WarOperateReturnCommon returnData)
    {
        if (returnData.retcode == CGlobleConfig.SERVER_RESULT_SUCCESS)
        {
            if (State == EState.Fighting)
            {
                int nRound;
                // The increment goes through the property, so round listeners hear of it before
                // the check; with the limit of 20, the 21st reply quits.
                if ((nRound = ++FightRoundNum) > kMaxFightRounds)
                {
                    Main.LogError("battle error! fight round over kMaxFightRounds!!!! State==" + State);
                    Quit();
                }
                else if (returnData.data.Count <= 0)
                {
                    if (!CheckAlive())
                    {
                        State = EState.WaitForRun;
                    }
                    else
                    {
                        UITipManager.Instance().ShowTip(37051);
                        State = EState.WaitForFight;
                    }
                }
                else
                {
                    // OnRoundStart has to run before playback, so this round's kill-streak entry
                    // exists when hits and deaths are reported.
                    ActionPlaying = true;
                    OnRoundStart();
                    ActionPlayer.Play(returnData.data, () =>
                        {
                            ActionPlaying = false;
                            OnRoundEnd();
                        });
                }
            }
        }
        else
        {
            Main.LogError("Get a invalid operator : return code : {0}, State : {1}", returnData.retcode, State);

            if (moveOrigin >= 0 && curSelectHero)
            {
                MoveGrid(curSelectHero, moveOrigin);
            }
            if (State == EState.Fighting)
            {
                TryToFixFightState();
            }
        }
        curSelectHero = null;
        moveOrigin = -1;
    }

    /// <summary>
    /// With the enemies wiped out and waves left, it moves on to WaitForRun; on the last wave or
    /// with enemies still alive, it returns to WaitForFight.
    /// </summary>
    void TryToFixFightState()
    {
        Main.Log("TryToFixFightState...");
        if (!CheckEntityAlive(enemyGrids))
        {
            if (!IsLastTurn)
            {
                State = EState.WaitForRun;
            }
            else
            {
                State = EState.WaitForFight;
            }
        }
        else
        {
            State = EState.WaitForFight;
        }
    }

    void RevertLayers(Grid[] gs)
    {
        foreach (Grid grid in gs)
        {
            Entity entity = grid.Entity;
            if (entity == null)
            {
                continue;
            }
            entity.RevertModelLayer();
        }
    }

    /// <summary>
    /// A pending quit or a won wave takes over first. Otherwise a Normal battle with living
    /// non-plot NPCs returns to WaitForFight, with a tip when no enemy was hit this round; with
    /// none left it starts the 30 s wait for the server's wave result. Other kinds always return to
    /// WaitForFight.
    /// </summary>
    void OnRoundEnd()
    {
        CSystemEventManager.Invoke(ESystemEventType.OnRoundEnd, null);
        if (!CheckQuitScheduler() && !CheckNextGroupEnemyScheduler())
        {
            if (type == Type.Normal)
            {
                if (CheckNPCAlive())
                {
                    State = EState.WaitForFight;
                    if (!CheckAttackable(CampType.camp_type_Enemy))
                    {
                        UITipManager.Instance().ShowTip(37051);
                    }
                }
                else
                {
                    ResetCallRealTime();
                }
            }
            else
            {
                State = EState.WaitForFight;
            }
        }
    }

    /// <summary>
    /// Replaces any earlier timeout; MissingProtocal runs unless the mission-complete or
    /// battle-result handler cancels it in time.
    /// </summary>
    void ResetCallRealTime()
    {
        CancelDelayCallRealTime();
        timerID = Utils.DelayCallRealTime(kTimeoutTime, MissingProtocal);
    }

    void CancelDelayCallRealTime()
    {
        Utils.CancelDelayCallRealTime(timerID);
        timerID = 0;
    }

    /// <summary>
    /// Counts only NPCs that are not dead, not scheduled to die and not plot characters.
    /// </summary>
    bool CheckNPCAlive()
    {
        foreach (Grid grid in enemyGrids)
        {
            EntityNPC n = grid.Entity as EntityNPC;
            if (n && !n.IsDead && !n.DeadScheduler && !n.PlotCharacter)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// For a successful reply, revives each ally grid listed in it.
    /// </summary>
    public void OnWarReviveHeroReturn(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        if (!CheckComm(comm))
        {
            return;
        }

        HeroEraProto.WarReviveHeroReturn reply = comm.Object as HeroEraProto.WarReviveHeroReturn;
        if (reply != null && reply.retcode == CGlobleConfig.SERVER_RESULT_SUCCESS)
        {
            for (int i = 0; i < reply.gird_id.Count; ++i)
            {
                int index = reply.gird_id[i];
                OnHeroRevived(index);
            }
        }
    }

    /// <summary>
    /// Restores the hero to full HP and shows its header again.
    /// </summary>
    static void OnHeroRevived(int grid)
    {
        var e = Instance.GetUnit(grid, CampType.camp_type_My_Army);
        if (e)
        {
            e.Occup = e.Occup; // 更新卡牌externData
            e.CurHp = e.MaxHp;
            Entity.UpdateEntityHeader(e, true);
        }
    }

    /// <summary>
    /// On the level's result it records a finish or failure, cancels the wave timeout, locks input
    /// and asks to quit; CheckQuitScheduler waits for running actions before calling Quit.
    /// </summary>
    void InitBattleResultCallback()
    {
        MonoSingleton<DunData>.instance.OnBattleResult = (win) =>
            {
                if (win)
                {
                    GameCounter.FinishLevel(DunID.ToString());
                }
                else
                {
                    GameCounter.FailLevel(DunID.ToString());
                }
                CancelDelayCallRealTime();
                QuitScheduler = true;
                Locked();
                CheckQuitScheduler();

            };
    }

    /// <summary>
    /// Only the TimeOut state reacts. After quitting it only cancels the timer; otherwise a tip
    /// leads to a relogin.
    /// </summary>
    public void OnTimeout(CNetworkManager.MsgState state)
    {
        if (state == CNetworkManager.MsgState.TimeOut)
        {
            Main.LogError("OnTimeout Callback");
            CancelDelayCallRealTime();
            if (IsQuit)
            {
                return;
            }
            UITipManager.Instance().ShowTip(37027, (b) =>
                {
                    Main.ReLogin();
                });
        }
    }

    void MissingProtocal()
    {
        Main.LogError("Missing Protocal");
        OnTimeout(CNetworkManager.MsgState.TimeOut);
    }

    /// <summary>
    /// The server's wave win carries the next team ID, written into the wave list at position
    /// CurrentTurn - 1 when the list is long enough. MissionComplete is raised and the timeout
    /// cancelled, and the switch to WaitForRun waits for playback unless a quit is pending.
    /// </summary>
    public void OnMissionComplete(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        HeroEraProto.WarStepWin reply = comm.Object as HeroEraProto.WarStepWin;

        NextTeamIDFromServer = reply.npc_team_id;

        // Match the data from config.
        if (NextTeamGroup.Length >= CurrentTurn)
        {
            NextTeamGroup[CurrentTurn - 1] = NextTeamIDFromServer;
        }
        else
        {
            Main.LogError("Error Config. Diff C/S DunID = {0}", DunID);
        }

        MissionComplete = true;
        CancelDelayCallRealTime();

        if (!QuitScheduler && !IsQuit)
        {
            CheckNextGroupEnemyScheduler();
        }
    }

    bool PlotExist
    {
        get
        {
            return plotData != null && plotData.Count > 0;
        }
    }

    /// <summary>
    /// Levels already passed load no plots. Each Plot row for this scene with a Wave is stored
    /// under (wave &lt;&lt; 8) + type, so wave 2 and type 1 give 513, and a later row with the same
    /// key replaces the earlier one.
    /// </summary>
    void InitPlot()
    {
        plotData.Clear();

        if (MonoSingleton<DunData>.instance.IsDunPassed(DunID))
        {
            Main.Log("Passed and never play plot again.");
            return;
        }
        var plots = Config.instance.Select<int>(Config.Table.Plot, PID.Scene, DunID);
        foreach (var kv in plots)
        {
            int wave = kv.Value.GetProperty<int>(PID.Wave, -1);
            if (wave == -1)
            {
                continue;
            }
            int t = kv.Value.GetProperty<int>(PID.Type, 0);
            int key = (wave << 8) + t;
            plotData[key] = kv.Key;
        }
    }

    void UnInitPlot()
    {
        plotData.Clear();
    }

    /// <summary>
    /// Write-only; hides the battle window while a plot plays and shows it again afterwards.
    /// </summary>
    public bool PlotRunning
    {
        set
        {
            plotRunning = value;
            if (value)
            {
                SetWindow(false);
            }
            else
            {
                SetWindow(true);
            }
        }
    }

    /// <summary>
    /// Buffs are stripped from all units first, even when no plot plays. With no plot data, or no
    /// plot under (step &lt;&lt; 8) + type, cb runs at once; otherwise input is blocked while
    /// UIStoryMode plays it and cb runs after. The type parameter hides the battle kind field
    /// inside this method.
    /// </summary>
    void PlayPlot(int step, TimeType type, VoidCallback cb)
    {
        OnPlayPlotStart();
        if (plotData.Count == 0)
        {
            if (cb != null)
            {
                cb();
            }
            return;
        }

        int key = (step << 8) + (int)type;
        int plotsID;

        if (plotData.TryGetValue(key, out plotsID))
        {
            PlotRunning = true;
            UIStoryMode.PlayPlot(plotsID, () =>
                {
                    PlotRunning = false;
                    if (cb != null)
                    {
                        cb();
                    }
                });
        }
        else if (cb != null)
        {
            cb();
        }
    }

    void OnPlayPlotStart()
    {
        RemoveEntitiesBuff(allyGrids);
        RemoveEntitiesBuff(enemyGrids);
    }

    #region 掉落处理

    /// <summary>
    /// Every drop is announced. A drop from an empty grid or a dead unit flies to the treasure box
    /// at once, and the rest wait in npcDropList for CheckDrops.
    /// </summary>
    void OnWarDropGoods(Sellelio.Unity.Net.Client.ProtobufCommand comm)
    {
        HeroEraProto.WarNpcDrop reply = (HeroEraProto.WarNpcDrop)comm.Object;
        if (reply == null)
        {
            return;
        }

        foreach (WarDropItem item in reply.drop)
        {
            CSystemEventManager.Invoke(ESystemEventType.OnItemDrop, item.item_id);
            Entity e = GetEntityOrBoss(item.gird_id, (CampType)item.camp_id);
            if (e == null || e.IsDead)
            {
                GainTreasure(item);
            }
            else
            {
                npcDropList.Add(item);
            }
        }
    }

    /// <summary>
    /// Removes items in place and advances i only when an item stays in the list.
    /// </summary>
    public void CheckDrops()
    {
        for (int i = 0; i < npcDropList.Count; )
        {
            // 判断NPC是否dead，是的话则弹出掉落
            var item = npcDropList[i];
            Entity e = GetEntityOrBoss(item.gird_id, (CampType)item.camp_id);
            if (e == null || e.IsDead)
            {
                GainTreasure(item);
                npcDropList.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
    }

    public static string WarDropItemToString(WarDropItem item)
    {
        return string.Format("Camp : {0}, Grid : {1}, ItemID : {2}, Count : {3}", item.camp_id, item.gird_id, item.item_id, item.num);
    }
    #endregion

    /// <summary>
    /// Builds the formation from the current grid positions: every non-assist hero with a formation
    /// unit is saved with its recruit ID, its team slot and its present grid as fb_index.
    /// </summary>
    public void SaveFormation(FormationsType type, Action<int> saveCallback)
    {
        HeroEraProto.Formation costData = new HeroEraProto.Formation();
        costData.formation_id = (int)type;
        foreach (Grid g in allyGrids)
        {
            if (g.Entity && !g.Entity.IsAssist && g.Entity.FormationUnit != null)
            {
                HeroEraProto.FormationUnit formation = new HeroEraProto.FormationUnit();
                FormationUnit cur = g.Entity.FormationUnit;
                formation.hero_recruit_id = (int)cur.onlyID;
                formation.team_index = cur.teamPos;
                formation.fb_index = g.Index;
                costData.unit.Add(formation);
            }
        }
        MonoSingleton<FormationDataManager>.instance.SendSaveFormationsReq(costData, saveCallback);
    }

    private static BattleVideo VideoPlayer
    {
        get
        {
            return MonoSingleton<BattleVideo>.instance;
        }
    }

    public static string ToString(HeroEraProto.WarData data)
    {
        if (data == null)
            return string.Empty;

        return string.Format("WarData[campid:{0}, newGrid:{1}, oldGrid:{2}, skill:{3}, data:{4}]", data.camp_id, data.new_grid_id, data.old_grid_id, data.skill_id, data.data);
    }

    public void OnEntityDied(CampType died, CampType spon)
    {
        UpdateKillStreakInfo(died, spon);
    }

    /// <summary>
    /// Updates this round's counters: the dead unit's side loses one alive unit and the killer's
    /// side gains one kill; a round without an entry only warns.
    /// </summary>
    private void UpdateKillStreakInfo(CampType died, CampType spon)
    {
        KillStreakInfo info;
        if (ksInfos.TryGetValue(FightRoundNum, out info))
        {
            info.AliveNum[(int)died] = info.AliveNum[(int)died] - 1;
            info.KillNum[(int)spon] = info.KillNum[(int)spon] + 1;
        }
        else
        {
            Main.LogWarning("Missing kill streak info. Round : {0}", FightRoundNum);
        }
    }

    public void OnEntityHit(CampType respon)
    {
        KillStreakInfo info;
        if (ksInfos.TryGetValue(FightRoundNum, out info))
        {
            info.HitNum[(int)respon] = info.HitNum[(int)respon] + 1;
        }
        else
        {
            Main.LogWarning("Missing kill streak info. Round : {0}", FightRoundNum);
        }
    }

    /// <summary>
    /// Only two or more kills in a round show the banner. The sound cue ID counts up from 11016 for
    /// two kills, so three kills play 11017.
    /// </summary>
    void OnKillStreak(int killCount, CampType spon)
    {
        if (killCount > 1)
        {
            SequencerPlay.PlaySeq("SeqKillStreak", "@", GamePoolType.Battle, UICamera.mainCamera.transform, null,
            (sequencer) =>
            {
                UILabel label = sequencer.transform.FindChild("Label").GetComponent<UILabel>();
                if (label != null)
                {
                    label.font = Utils.FindUIFontByName("font_less_blood");
                    label.text = Config.GetLanguageWithArgs(18667, killCount);
                }
            });

            int killStreakCueID = 11016 + (killCount - 2);
            Utils.PlayEffectSound(Main.audio, killStreakCueID.ToString(), "@", 1.0f);
        }
    }

    /// <summary>
    /// Reading Instance creates a battle object if none exists; a fresh one is marked quit, so the
    /// method then returns.
    /// </summary>
    public static void OnAttackCompeled(CampType spon)
    {
        if (Instance == null || Instance.isQuit)
        {
            return;
        }

        KillStreakInfo info;
        if (Battle.Instance.ksInfos.TryGetValue(Battle.Instance.FightRoundNum, out info))
        {
            Instance.OnKillStreak(info.KillNum[(int)spon], spon);
        }
        else
        {
            Main.LogWarning("Missing kill streak info. Round : {0}", Battle.Instance.FightRoundNum);
        }
    }

    /// <summary>
    /// Returns 0 when the current round has no entry.
    /// </summary>
    public int GetAliveNum(CampType camp)
    {
        KillStreakInfo info;
        if (ksInfos.TryGetValue(FightRoundNum, out info))
        {
            return info.AliveNum[(int)camp];
        }
        else
        {
            Main.LogWarning("Missing kill streak info. Round : {0}", FightRoundNum);
        }
        return 0;
    }

    /// <summary>
    /// True when units of that side took a hit this round; with no entry it assumes true, so no tip
    /// shows.
    /// </summary>
    bool CheckAttackable(CampType respon)
    {
        KillStreakInfo info;
        if (ksInfos.TryGetValue(FightRoundNum, out info))
        {
            return info.HitNum[(int)respon] > 0;
        }
        else
        {
            Main.LogWarning("Missing kill streak info. Round : {0}", FightRoundNum);
        }
        return true;
    }

    /// <summary>
    /// Takes the alive count of each side under the current round number, replacing any older entry
    /// with the same key.
    /// </summary>
    public void OnRoundStart()
    {
        KillStreakInfo info = new KillStreakInfo();
        info.AliveNum[(int)CampType.camp_type_My_Army] = GetAliveNum(allyGrids);
        info.AliveNum[(int)CampType.camp_type_Enemy] = GetAliveNum(enemyGrids);
        ksInfos[FightRoundNum] = info;
        CSystemEventManager.Invoke(ESystemEventType.OnRoundStart, null);

    }

    /// <summary>
    /// Dead units and units scheduled to die are not counted.
    /// </summary>
    private int GetAliveNum(Grid[] grids)
    {
        return GetGridList(grids, grid => grid.Entity != null && !grid.Entity.IsDead && !grid.Entity.DeadScheduler).Count;
    }

    public static string SeqBattleVideo
    {
        get;
        set;
    }

    /// <summary>
    /// Plays the camera navigation sequence and then cb. Normal battles play it directly, and Video
    /// first plays SeqBattleVideo when it is set and opens the quit animation window afterwards;
    /// other kinds call cb with no camera sequence. A missing path only logs, and without a camera
    /// controller the controller is enabled and cb runs at once.
    /// </summary>
    public void Nav(VoidCallback cb)
    {
        if (Path == null)
        {
            Main.LogError("fatal error. Can't load the path");
        }

        if (cb == null)
        {
            cb = () =>
                {
                    Main.Log("Nav finished.");
                };
        }

        Action action = () =>
            {
                var cam = Main.instance.CameraCtrl;
                if (cam)
                {
                    SequencerPlay.PlaySeq("SeqCameraNav", "@", cam.transform, GamePoolType.Common, null, () =>
                    {
                        cb();
                        if (type == Type.Video)
                        {
                            UIManager.Instance().OpenWindow(WinID.UIQuitAnim);
                        }
                    }, (seq) =>
                    {
                        Scene.SetCameraController(true);
                    });
                }
                else
                {
                    Scene.SetCameraController(true);
                    cb();
                }
            };

        if (type == Type.Normal)
        {
            action();
        }
        else if (type == Type.Video)
        {
            if (!string.IsNullOrEmpty(SeqBattleVideo))
            {
                SequencerPlay.PlaySeq(SeqBattleVideo,
                                      "@",
                                      GamePoolType.Temp, null,
                                      () =>
                                      {
                                          action();
                                      }, null, true);
            }
            else
            {
                action();
            }
        }
        else
        {
            cb();
        }
    }

    /// <summary>
    /// Each read instantiates a new copy of the Header prefab, which the caller then owns.
    /// </summary>
    public static GameObject HeaderOrigin
    {
        get
        {
            return Instantiate(Resources.Load("Prefab/Header")) as GameObject;
        }
    }

    public static CameraControl HightlightCamera
    {
        get;
        private set;
    }

    /// <summary>
    /// Highlight mode shows the highlight camera, removes the VFX layer from the main camera and
    /// turns fog off; leaving it reverts the model layers and restores both.
    /// </summary>
    public void SetHightLightMode(bool hightLight)
    {
        HightlightCamera.gameObject.SetActive(hightLight);

        if (!hightLight)
        {
            RevertLayers(allyGrids);
            RevertLayers(enemyGrids);
            Main.instance.CameraCtrl.CameraMask |= (1 << (Utils.LayerVFX));
            RenderSettings.fog = true;
        }
        else
        {
            Main.instance.CameraCtrl.CameraMask &= ~(1 << (Utils.LayerVFX));
            RenderSettings.fog = false;
        }
    }

    /// <summary>
    /// Runs callback after delay on the instance's coroutine, in scaled time, so teardown's
    /// StopAllCoroutines drops it; a null callback or a missing instance only logs.
    /// </summary>
    public static void DelayCall(float delay, VoidCallback callback)
    {
        if (callback == null || instance == null)
        {
            Main.LogError("Error call.");
            return;
        }
        instance.StartCoroutine(call(delay, callback));
    }

    private static IEnumerator call(float delay, VoidCallback callback)
    {
        yield return new WaitForSeconds(delay);

        // A callback that throws is reported through Debug.LogException instead of ending the
        // coroutine with an error.
        try
        {
            callback();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
}
