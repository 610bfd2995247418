/*
 * Drives the main scene's model viewing screen. It finds a root node for each ModelViewType under
 * the Models child, spawns and despawns pooled models into those roots, and switches which root is
 * visible and where the camera sits. The five team members sit on a ring under a team root that
 * the player can drag to rotate, and releasing the drag snaps the ring to the nearest member with
 * an iTween rotation. Tap, swipe and drag handlers hang on static FingerGestures events and act
 * only while the current camera is neither earth nor zone. It also keeps tip bubbles, relation
 * lines between formation members, a timed hero speech bubble, and lightmap and render settings
 * that are loaded on entry and released on quit; curType holds the shown type, with Max meaning
 * nothing is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene subclass whose OnEnter and OnQuit build and tear down the view; Start only prepares the
/// carry sequencer and, when Main.instance.Local, the model root table.
/// </summary>
public class ModelView : Scene
{
    private const float rotateSpeed = 0.3f;
    private const int tipPauseNum = 3;
    /// <summary>
    /// Found in InitSeqs and kept inactive until SwitchToEarth plays it; stays null when the
    /// seqFeichuan child is absent, in which case SwitchToEarth skips the animation.
    /// </summary>
    private USSequencer seqCarry = null;
    public static readonly string RootName = "_Models";
    /// <summary>
    /// Static, so tip visibility requested while no ModelView is current survives until a later
    /// instance's RestoreTips applies it; keys are object names, which for interacts equal their
    /// WinID names.
    /// </summary>
    private static Dictionary<string, bool> tips = new Dictionary<string, bool>();
    /// <summary>
    /// Max means no model type is shown; ShowModel sets it, while OnQuit, QuitModelView, OnDragEnd
    /// and RestModelViewType also write it.
    /// </summary>
    private ModelViewType curType = ModelViewType.Max;
    /// <summary>
    /// Spawned model per type; an entry can hold null after SetModel clears a root that had
    /// children.
    /// </summary>
    private Dictionary<ModelViewType, Model> models = new Dictionary<ModelViewType, Model>();
    /// <summary>
    /// Hero last recorded for each type by the SetModel paths, read back by CurHero, GetHero and
    /// ShowModelQuality.
    /// </summary>
    private Dictionary<ModelViewType, Hero> heros = new Dictionary<ModelViewType, Hero>();
    /// <summary>
    /// Indexed by the integer value of ModelViewType and filled lazily by InitRoot; the Team slot
    /// is made to point at the Team0 root.
    /// </summary>
    private Transform[] modelRoots;
    private void Start()
    {
        InitSeqs();

        // On the other path the table is built on the first GetModelRoot call instead.
        if (Main.instance.Local)
            InitRoot();

    }
    /// <summary>
    /// 获取当前场景实例
    /// </summary>
    public static ModelView Current
    {
        // Null when the scene manager's current scene is not a ModelView, which SwitchToEarth and
        // the static ShowTip test for.
        get { return MonoSingleton<SceneManager>.instance.Current as ModelView; }
    }

    /// <summary>
    /// 当前的显示类型
    /// </summary>
    public ModelViewType CurType
    {
        get { return curType; }
    }

    /// <summary>
    /// 获取当前的英雄对象
    /// </summary>
    public Hero CurHero
    {
        get
        {
            // Null when no hero was recorded for the current type, including while curType is Max.
            Hero hero = null;
            heros.TryGetValue(curType, out hero);
            return hero;
        }
    }
    /// <summary>
    /// 获取指定的英雄对象
    /// </summary>
    public Hero GetCurHero(ModelViewType type)
    {
        // Same lookup as GetHero; ShowModelQuality uses this one.
        Hero hero = null;
        heros.TryGetValue(type, out hero);
        return hero;
    }

    protected override void OnEnter()
    {
        base.OnEnter();

        // 切换摄像机监控
        InitCamera();

        // 切换气泡提示监控
        InitTips();

        // 切换交互对象监控
        InitInteracts();
        // Must run after InitTips, because it looks tip objects up in tipGOs, which InitTips
        // fills; tips set while no ModelView was current are applied here.
        RestoreTips();

        InitRelationLine();
        InitFlags();
        UIShortcut.Open();

        // InitTipConfig has to come first: the bubble timer fires three seconds later and uses
        // heroTipRoot, which InitTipConfig looks up. An exception from either is logged instead of
        // propagating out of OnEnter.
        try
        {
            InitTipConfig();
            StartHeroPopTip();
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    protected override void OnQuit()
    {
        // 卸载音效
        ResourceMgr.Instance.UnLoadBundle("SoundEffect1", false);

        // Order: models are despawned, curType is reset, the lightmap assets cached by
        // SetViewModelRendering are released, and last the map scene is told to quit if one is
        // current.
        DefaultCleanUp();
        ClearModels();

        curType = ModelViewType.Max;

        ClearLightMap();

        MapScene mapSceen = MapScene.CurrentScene;
        if (mapSceen != null)
        {
            mapSceen.OnQuit();
        }
    }
    private LightMapScriptableObject mv_lightMap;
    private RenderSettingScriptableObject mv_renderSetting;

    /// <summary>
    /// Releases and forgets both cached assets, so the next SetViewModelRendering loads them again
    /// from scratch.
    /// </summary>
    private void ClearLightMap()
    {
        if (mv_lightMap != null)
        {
            mv_lightMap.Release();
            mv_lightMap = null;
        }
        if (mv_renderSetting != null)
        {
            mv_renderSetting.Release();
            mv_renderSetting = null;
        }
    }


    // 初始化各模型节点的摄像机控制
    private void InitCamera()
    {
        Transform models = transform.FindChild("Models");
        foreach (Transform tsf in models)
        {
            // Children are expected to be named type_suffix: a name without an underscore is
            // skipped, and the part before the first underscore is parsed as a ModelViewType, e.g.
            // Hero_x maps to Hero; an unparsable prefix yields Max and is skipped.
            string[] names = tsf.name.Split('_');
            if (names.Length == 1)
                continue;

            ModelViewType type = names[0].ToEnum(ModelViewType.Max);
            if (type == ModelViewType.Max)
                continue;

            CameraControl camCtrl = tsf.GetComponent<CameraControl>();
            if (!camCtrl)
                Main.LogError(string.Format("{0} is not CameraControl!", tsf.name));

            // Stored under the type name, the key AlignCamera looks up later, and left inactive;
            // AlignCamera passes these controls to AlignCameraCtrl or MoveMainCameraCtrlTo.
            CameraCtrls[type.ToString()] = camCtrl;
            camCtrl.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A missing Models/Team node is tolerated and nothing happens; SetAirShipActive below treats
    /// its node the same way.
    /// </summary>
    private void SetTeamActive(bool active=true)
    {
        Transform TeamRoot = transform.Find("Models/Team");
        if (TeamRoot != null)
        {
            TeamRoot.gameObject.SetActive(active);
        }
    }

    private void SetAirShipActive(bool b)
    {
        Transform feichuan = transform.Find("Building/Conquering/feiting");
        if (feichuan != null)
        {
            feichuan.gameObject.SetActive(b);
        }
    }

    private void InitSeqs()
    {
        Transform seqTransform = transform.Find("seqFeichuan");
        if (seqTransform != null)
        {
            seqCarry = seqTransform.GetComponent<USSequencer>();
            seqCarry.gameObject.SetActive(false);
        }
    }

    //进入星球
    public static void SwitchToEarth(System.Action<bool> callback = null)
    {
        // Without a caller callback the default closes all UI and opens the earth map; with one,
        // only the callback runs and receives whether a ModelView was present.
        System.Action<bool> switchSceneAction = (b) =>
        {
            if (callback != null)
                callback(b);
            else
            {
                UIManager.Instance().CloseAll();
                MapScene.OpenEarth();
            }
        };
        UIManager.Instance().CloseAll();

        // No current ModelView means nothing to animate, so the switch happens at once and reports
        // false.
        ModelView view = ModelView.Current;
        if (view == null)
        {
            switchSceneAction(false);
            return;
        }

        USSequencer seq = view.seqCarry;
        // Without a sequencer, or when nothing is shown (CurType is Max), the view quits and the
        // switch happens immediately.
        if (seq == null || view.CurType == ModelViewType.Max)
        {
            view.QuitModelView();
            switchSceneAction(true);
        }
        else
        {
            // Otherwise the carry animation plays: input is blocked under the sequencer's instance
            // ID and the airship is shown; when playback ends the view quits, the switch runs, and
            // the airship, lock and sequencer object are turned back off.
            Main.instance.MsgWaitingCollider(seq.GetInstanceID(), true);
            seq.gameObject.SetActive(true);
            view.SetAirShipActive(true);
            seq.PlaybackFinished = delegate
            {
                seq.Stop();
                view.QuitModelView();
                switchSceneAction(true);
                view.SetAirShipActive(false);
                Main.instance.MsgWaitingCollider(seq.GetInstanceID(), false);
                seq.gameObject.SetActive(false);
            };

            // The formation leader is loaded into the Team slot and shown first, so the sequencer
            // starts only after the model exists and the camera has aligned; the hero tip is
            // hidden just before playback.
            view.SetModel(ModelViewType.Team,
                MonoSingleton<FormationDataManager>.instance.GetFormationHeader() as Hero,
                    delegate(Model h)
                    {
                        view.ShowModel(ModelViewType.Team, delegate(Hero hero)
                        {
                            view.ShowTip(false);
                            seq.Play();
                        });
                    });
        }
    }

    //获取模型根节点变换组件数组
    private void InitRoot()
    {
        // Runs once: after modelRoots is built, later calls return at the top. Direct children of
        // Models are matched by their exact type name, unlike InitCamera, which parses a prefix;
        // the member roots and the Team entry come from InitTeamRoot.
        try
        {
            if (modelRoots != null)
                return;

            modelRoots = new Transform[9];

            Transform models = transform.FindChild("Models");
            foreach (Transform tsf in models)
            {
                ModelViewType type = tsf.name.ToEnum(ModelViewType.Max);
                if (type == ModelViewType.Max)
                    continue;

                modelRoots[(int)type] = tsf;
            }

            InitTeamRoot(modelRoots[(int)ModelViewType.Team]);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// 获取指定类型的模型根节点
    /// </summary>
    public Transform GetModelRoot(ModelViewType type)
    {
        // Max has no root; any other type triggers the lazy InitRoot, and the result can still be
        // null when no child carried that name.
        if (type == ModelViewType.Max)
            return null;

        InitRoot();

        return modelRoots[(int)type];
    }

    /// <summary>
    /// 获取指定类型的模型实例
    /// </summary>
    public Model GetModel(ModelViewType type)
    {
        Model value;
        if (models.TryGetValue(type, out value))
            return value;

        return null;
    }

    /// <summary>
    /// 清除模型实例
    /// </summary>
    private void ClearModels()
    {
        // Entries holding null, as SetModel leaves after clearing a root, are skipped, and the
        // Team entry is not despawned here. The dictionary is emptied afterwards either way, so
        // GetModel returns null for every type until the next spawn.
        foreach (ModelViewType type in models.Keys)
        {
            Model model = models[type];
            if (!model)
                continue;

            // 编队成员需要另外清理
            if (type == ModelViewType.Team)
                continue;

            model.Despawn();
        }

        models.Clear();
    }
    /// <summary>
    /// Despawns the model but does not remove the dictionary entry.
    /// </summary>
    public void ClearModel(ModelViewType type)
    {
        Model m = GetModel(type);
        if (m)
        {
            m.Despawn();
        }
    }
    /// <summary>
    /// 当前类型的模型实例
    /// </summary>
    public Model CurModel
    {
        get { return GetModel(curType); }
    }

    /// <summary>
    /// 获取指定类型模型的当前英雄对象
    /// </summary>
    public Hero GetHero(ModelViewType type)
    {
        Hero value;
        if (heros.TryGetValue(type, out value))
            return value;

        return null;
    }

    /// <summary>
    /// 设置指定类型的模型
    /// </summary>
    public void SetModel(ModelViewType type, Hero hero, Action<Model> onComplete = null)
    {
        // Team0 through Team, the overview slot included, go through SetTeamMember, which also
        // toggles the Dummy placeholder; every other type records the hero only inside the spawn
        // callback.
        if (type >= ModelViewType.Team0 && type <= ModelViewType.Team)
        {
            SetTeamMember(type, hero, onComplete);
            return;
        }

        // A null hero becomes model ID -1, which makes the next overload clear the root without
        // spawning anything.
        int modelID = hero == null ? -1 : hero.ResID;
        SetModel(type, modelID, delegate(Model model)
        {
            // Recorded even when the spawn failed and model is null.
            heros[type] = hero;

            ShowModelQuality(type);

            if (onComplete != null)
                onComplete(model);
        });
    }

    /// <summary>
    /// 设置指定类型的模型
    /// </summary>
    public void SetModel(ModelViewType type, int modelID, Action<Model> onComplete = null)
    {
        // With no root the callback still fires, with null, so callers chained on it keep going.
        Transform root = GetModelRoot(type);
        if (!root)
        {
            if (onComplete != null)
                onComplete(null);

            return;
        }

        // 1. 删除原有模型
        GamePoolType pooType = GamePoolType.MyTeam;

        // Only Hero models come from the ShowModel pool; every other type, team members included,
        // uses MyTeam.
        switch (type)
        {
            case ModelViewType.Hero:
                pooType = GamePoolType.ShowModel;
                break;
            default:
                break;
        }

        if (root.childCount > 0)
        {
            // Searches inactive children too, and keeps any Model object named Dummy, the
            // placeholder that SetTeamMember and SetTeam toggle.
            Model[] ms = root.GetComponentsInChildren<Model>(true);
            for (int j = 0; j < ms.Length; j++)
            {
                if (ms[j] != null && !ms[j].name.Equals("Dummy"))
                    ms[j].Despawn();
            }

            // Cleared only when the root had children; an empty root leaves the previous entry as
            // it was.
            models[type] = null;
        }

        // 2. 创建模型并添加到场景中
        if (modelID >= 0)
        {
            bool active = root.gameObject.activeSelf;
            root.gameObject.SetActive(active);

            // The Spawn lock blocks input while the asynchronous spawn runs and is released first
            // thing in the callback, whether or not a model came back.
            Main.instance.MsgWaitingCollider(Main.LockKey.Spawn, true);

            Model.Spawn(modelID, root, pooType, delegate(Model model)
            {
                Main.instance.MsgWaitingCollider(Main.LockKey.Spawn, false);

                if (model)
                {
                    // Moved to the hero layer, one of the layers OnTabModel picks against, so the
                    // model can be tapped.
                    Utils.SetLayer(model.gameObject, Utils.LayerHero);
                    models[type] = model;
                }
                else
                    Main.LogError("Can't spawn model - {0} in Pool - {1}", modelID, pooType);

                if (onComplete != null)
                    onComplete(model);
            });
        }
        else if (onComplete != null)
            onComplete(null);
    }

    /// <summary>
    /// Covers only the five single members; the Team overview type is outside the range.
    /// </summary>
    public static bool IsTeamMemberType(ModelViewType t)
    {
        return t >= ModelViewType.Team0 && t <= ModelViewType.Team4;
    }
    /// <summary>
    /// 显示模型
    /// </summary>
    /// <param name="onComplete"></param>
    public void ShowModel(ModelViewType type, Action<Hero> onComplete = null)
    {
        // 隐藏所有模型根节点
        for (int i = 0; i < (int)ModelViewType.Max; ++i)
        {
            // Every root is hidden first, and the switch below re-enables only what the new type
            // needs; modelRoots has to be built by this point.
            modelRoots[i].gameObject.SetActive(false);
        }

        // 刷新摄像机控制
        Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;
        // Ring dragging is off by default and turned back on only through ShowAll, that is, for
        // single-member types.
        Draggable = false;

        // Scene interacts respond only in the Team overview.
        foreach (Interact item in interacts.Values)
        {
            item.SetEnable(type == ModelViewType.Team);
        }

        // Related objects of the two guide interacts are hidden while a single member is shown;
        // those of UIAct are always hidden.
        bool bTeamMember = IsTeamMemberType(type);

        Interact interact = GetInteract(WinID.UIDayGuide);
        if (interact != null)
            interact.SetRelatedObjects(!bTeamMember);

        interact = GetInteract(WinID.UIAct);
        if (interact != null)
            interact.SetRelatedObjects(false);

        interact = GetInteract(WinID.UIGuide);
        if (interact != null)
            interact.SetRelatedObjects(!bTeamMember);

        // Single members reuse the Team0 camera, so cameraType can differ from type.
        ModelViewType cameraType = type;

        switch (type)
        {
            case ModelViewType.Beauty:
                modelRoots[(int)ModelViewType.Beauty].gameObject.SetActive(true);
                break;

            // Team activates the Beauty root and Team0's root, which the Team slot also points to,
            // switches the camera to panning, and turns the ring to the first member before
            // re-aligning and showing the hero tip.
            case ModelViewType.Team:
                modelRoots[(int)ModelViewType.Beauty].gameObject.SetActive(true);
                modelRoots[(int)ModelViewType.Team0].gameObject.SetActive(true);

                // 切换摄像机控制
                Main.instance.CameraCtrl.CameraType = CameraControl.CamType.CAM_Pan;

                // MemberIndex2PosIndex(Team0) gives position 0, so the ring turns back to
                // startAngle.
                FocusMember(MemberIndex2PosIndex(ModelViewType.Team0), () =>
                {
                    if (popHeroTip != null)
                    {
                        popHeroTip.AlignPosition();
                    }
                    ShowTip(true);
                });
                ResetHeroRelationLine();
                break;

            // All five members stay visible with dragging on, and the ring turns to the chosen
            // member; e.g. Team2 maps to position 4, so the target yaw is startAngle + 4 × 72 =
            // startAngle + 288 degrees.
            case ModelViewType.Team0:
            case ModelViewType.Team1:
            case ModelViewType.Team2:
            case ModelViewType.Team3:
            case ModelViewType.Team4:
                ShowAll();

                FocusMember(MemberIndex2PosIndex(type));
                cameraType = ModelViewType.Team0;
                ShowTip(false);
                break;

            case ModelViewType.Hero:
                modelRoots[(int)ModelViewType.Hero].gameObject.SetActive(true);
                break;
        }

        // The event fires before the root check, so listeners learn the requested type even when
        // it has no root.
        CSystemEventManager.Invoke(
            ESystemEventType.OnModelViewChanged, type);

        Transform root = GetModelRoot(type);
        if (!root)
        {
            if (onComplete != null)
                onComplete(null);

            return;
        }

        root.gameObject.SetActive(true);

        Main.instance.MsgWaitingCollider(Main.LockKey.ChangeScene, true);

        // The ChangeScene lock is held until the camera alignment finishes; the callback then
        // records the camera name and sets a horizontal-only drag speed.
        AlignCamera(cameraType, () =>
        {
            if (onComplete != null)
                onComplete(CurHero);

            Main.instance.MsgWaitingCollider(Main.LockKey.ChangeScene, false);
            SceneManager.CurrentScene.CurCamera = cameraType.ToString();

            Main.instance.CameraCtrl.DragSpeed = new Vector2(0.05f, 0);
        });

        // Assigned after AlignCamera is called, so AlignCamera and IsTeamCamera still see the
        // previous type when choosing between snapping and animating.
        curType = type;
    }

    /// <summary>
    /// 显示单个编队成员
    /// </summary>
    public void ShowSingle()
    {
        // Acts only for types ordered up to Team4; the loop treats root indices 0 to 4 as the
        // member roots and keeps active only the one whose index equals curType.
        if (curType > ModelViewType.Team4)
            return;

        ResetHeroRelationLine();

        Draggable = false;
        for (int i = 0; i <= 4; i++)
        {
            modelRoots[i].gameObject.SetActive((int)curType == i);
        }
    }
    /// <summary>
    /// 显示所有编队成员
    /// </summary>
    public void ShowAll()
    {
        // Reads CurrentFormation at indices 0 to 4, so it needs at least five slots; relation
        // lines are added for each filled slot, and lines already on are not reset here.
        Draggable = true;
        FormationUnit[] curUnits = MonoSingleton<FormationDataManager>.instance.CurrentFormation;
        for (int i = 0; i <= 4; i++)
        {
            modelRoots[i].gameObject.SetActive(true);
            FormationUnit fu = curUnits[i];
            if (fu != null)
            {
                UpdateHeroRelation(fu, (ModelViewType)i);
            }
        }
    }

    /// <summary>
    /// 隐藏指定类型的模型系
    /// </summary>
    public void HideModel(ModelViewType type)
    {
        // GetModelRoot returns null for Max or for a type with no named child, so this expects a
        // type that has a root.
        Transform root = GetModelRoot(type);
        root.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示模型品质
    /// </summary>
    private void ShowModelQuality(ModelViewType type)
    {
        // Applies the recorded hero's quality to the first Model under the root; nothing happens
        // without a root, a model or a hero, so it has to run after heros[type] is set, as both
        // SetModel paths do.
        Transform root = GetModelRoot(type);
        if (!root)
            return;

        Model model = root.GetComponentInChildren<Model>();
        if (model)
        {
            Hero hero = GetCurHero(type);
            if (hero != null)
                Utils.SetModelQuality(model, hero.qualityType);
        }
    }

    // 是否为编队摄像机
    private bool IsTeamCamera(ModelViewType targetType)
    {
        // True only for a move between the Team overview and a single member, in either direction;
        // staying on the same type gives false.
        if (targetType == CurType)
            return false;

        return (targetType == ModelViewType.Team && IsTeamMemberType(CurType)) ||
               (CurType == ModelViewType.Team && IsTeamMemberType(targetType));
    }

    // 按照当前类型对齐指定类型的摄像机
    private void AlignCamera(ModelViewType targetType, Action cb)
    {
        // Max returns without ever calling cb.
        if (targetType == ModelViewType.Max)
            return;

        CameraControl camCtrl = null;
        if (CameraCtrls != null)
            camCtrl = CameraCtrls[targetType.ToString()];

        // A first showing (CurType is still Max, because ShowModel updates it afterwards) snaps at
        // once; a move between overview and member animates the main camera control, towards the
        // root when no control was registered; anything else snaps too. In the snap cases cb runs
        // synchronously.
        if (CurType == ModelViewType.Max)
        {
            AlignCameraCtrl(camCtrl);

            if (cb != null)
                cb();
        }
        else if (IsTeamCamera(targetType))
        {
            if (!camCtrl)
            {
                Transform root = GetModelRoot(targetType);
                MoveMainCameraCtrlTo(root, cb);
            }
            else
                MoveMainCameraCtrlTo(camCtrl, cb);
        }
        else
        {
            AlignCameraCtrl(camCtrl);

            if (cb != null)
                cb();
        }
    }

    //! 总是启动
    protected void OnEnable()
    {
        // Tap handling follows the component's enabled state, unlike swipe and drag, which follow
        // SwipeEnabled and Draggable.
        FingerGestures.OnTap += OnTabModel;
    }
    //! 总是停止
    protected void OnDisable()
    {
        FingerGestures.OnTap -= OnTabModel;
    }

    private void OnDestroy()
    {
        // Going through the setters removes the swipe and drag handlers from the static
        // FingerGestures events, which would otherwise keep referencing this object.
        SwipeEnabled = false;
        Draggable = false;
    }

    static bool CheckCurrent()
    {
        Scene scene = SceneManager.CurrentScene;
        // Gestures count only while a scene is current and its current camera is neither earth nor
        // zone.
        return scene != null &&
            !scene.IsInclusionCurrentCamera("earth", "zone");
    }

    void OnTabModel(Vector2 fingerPos, int tapCount)
    {
        try
        {
            if (!CheckCurrent())
                return;

            GameObject go = null;

            // Picks from the main camera against the beauty, hero and interact layers only.
            go = Utils.PickObject(Camera.main, fingerPos,
                (1 << Utils.LayerBeauty | 1 << Utils.LayerHero | 1 << Utils.LayerInteract));

            if (go == null)
                return;

            // Nothing happens unless OnModelTab is assigned, even for an enabled Interact; an
            // enabled Interact then takes the tap itself, and any other hit goes to OnModelTab
            // with its transform.
            if (OnModelTab != null)
            {
                Interact interact = go.GetComponent<Interact>();
                if (interact
                    && interact.enabled)
                {
                    interact.OnTap(tapCount);
                }
                else
                    OnModelTab(go.transform, tapCount);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private bool swipeEnabled = false;
    public bool SwipeEnabled
    {
        get { return swipeEnabled; }
        set
        {
            // Subscribes or unsubscribes only on an actual change, so repeated sets never add the
            // handler twice.
            if (swipeEnabled != value)
            {
                swipeEnabled = value;
                if (value)
                    FingerGestures.OnSwipe += OnSwipe;
                else
                    FingerGestures.OnSwipe -= OnSwipe;
            }
        }
    }

    /// <summary>
    /// Supply the next and previous entries on a swipe; the result may be a model ID as an int or a
    /// Hero, and anything else is ignored.
    /// </summary>
    public Func<bool, object> OnNext;
    public Func<object> OnPrev;

    void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        try
        {
            if (!swipeEnabled)
                return;

            // Swipes are ignored while ring dragging is on, so a horizontal drag on the team ring
            // does not also flip models; swipes slower than 100 are dropped too.
            if (draggable)
                return;

            if (velocity < 100)
                return;

            SwipeDirectionAction(direction);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }
    public void SwipeDirectionAction(FingerGestures.SwipeDirection direction)
    {
        // A right swipe asks OnPrev and a left swipe asks OnNext(false); an int result reloads the
        // current type by model ID only when positive, a Hero result goes through the hero
        // overload, and both report to OnCurModelChanged.
        if (direction == FingerGestures.SwipeDirection.Right)
        {
            if (OnPrev != null)
            {
                object obj = OnPrev();
                if (obj is int)
                {
                    int modelID = (int)obj;
                    if (modelID > 0)
                        SetModel(curType, modelID, OnCurModelChanged);
                }
                else
                {
                    Hero hero = obj as Hero;
                    if (hero != null)
                        SetModel(curType, hero, OnCurModelChanged);
                }
            }
        }
        else if (direction == FingerGestures.SwipeDirection.Left)
        {
            if (OnNext != null)
            {
                object obj = OnNext(false);
                if (obj is int)
                {
                    int modelID = (int)obj;
                    if (modelID > 0)
                        SetModel(curType, modelID, OnCurModelChanged);
                }
                else
                {
                    Hero hero = obj as Hero;
                    if (hero != null)
                        SetModel(curType, hero, OnCurModelChanged);
                }
            }
        }
    }

    public Action<Transform, int> OnModelTab;
    public Action<Model> OnCurModelChanged;



    // 当前成员索引，如果不是成员将返回-1
    public int CurMemberIndex
    {
        // Offset of curType from memberStart, e.g. Team3 gives 3; the Team overview and any type
        // outside the five members give -1.
        get
        {
            // type = teamstart + index
            // indxe = type - teamstart
            int memberIndex = (int)curType - (int)memberStart;

            if (memberIndex < 0 || memberIndex >= memberCount)
                return -1;

            return memberIndex;
        }
    }

    private int memberCount = 5;
    /// <summary>
    /// The two maps are inverses of each other: ring position 2 holds Team4 and Team4 sits at
    /// position 2, position 4 holds Team2, while Team0, Team1 and Team3 keep their own positions.
    /// </summary>
    private ModelViewType[] MemberIndexMap = { ModelViewType.Team0, ModelViewType.Team1, ModelViewType.Team4, ModelViewType.Team3, ModelViewType.Team2 };
    private int[] PosIndexMap = { 0, 1, 4, 3, 2 };
    /// <summary>
    /// 将位置索引转换为和modelviewtype一致的成员索引
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private ModelViewType PosIndex2MemberIndex(int index)
    {
        if (index > MemberIndexMap.Length)
        {
            return ModelViewType.Team0;
        }
        return MemberIndexMap[index];
    }
    /// <summary>
    /// 将和modelviewtype一致的成员索引转化为位置索引
    /// </summary>
    /// <param name="memberIndex"></param>
    /// <returns></returns>
    private int MemberIndex2PosIndex(ModelViewType memberIndex)
    {
        // E.g. Team2 gives offset 2 and PosIndexMap[2] = 4; non-member types return -1.
        int index = (int)memberIndex - (int)memberStart;
        if (index < 0 || index >= PosIndexMap.Length)
        {
            return -1;
        }
        return PosIndexMap[index];
    }

    /// <summary>
    /// 刷新编队信息
    /// </summary>
    public void SetTeam()
    {
        // Walks the formation slots in order, pairing slot i with Team0 + i after clearing the
        // relation lines; a filled slot loads its hero and hides both the Dummy placeholder and
        // the tip on its parent.
        ResetHeroRelationLine();

        ModelViewType type = ModelViewType.Team0;
        FormationUnit[] units = MonoSingleton<FormationDataManager>.instance.CurrentFormation;
        for (int i = 0; i < units.Length; ++i)
        {
            Transform dummy = GetModelRoot(type).FindChild("Dummy");
            if (units[i] != null)
            {
                SetModel(type, units[i], null);
                if (dummy)
                {
                    dummy.gameObject.SetActive(false);
                    ShowTip(dummy.parent, false);
                }

            }
            else
            {
                SetModel(type, null);
                // For an empty slot, the tip on the Dummy's parent shows only when
                // GetMemberOpenLevel returns -1 for that member's offset.
                int indx = MonoSingleton<FormationDataManager>.instance.GetMemberOpenLevel((int)type - (int)memberStart);

                if (dummy)
                {
                    dummy.gameObject.SetActive(true);
                    ShowTip(dummy.parent, indx == -1);
                }
            }
            type++;
        }
    }

    /// <summary>
    /// 英雄连线
    /// </summary>
    private Dictionary<string, GameObject> dictHeroRelationLines = new Dictionary<string, GameObject>();

    /// <summary>
    /// 初始化英雄连线
    /// </summary>
    private void InitRelationLine()
    {
        // Each child of RelationLines is keyed by the last two characters of its name, e.g. a name
        // ending in 13 gives key 13, which EnableRelationLine(1, 3) or (3, 1) turns on; every line
        // starts hidden.
        dictHeroRelationLines.Clear();
        Transform tfLineRoot = transform.Find("Models/Team/RelationLines");
        for (int i = 0; i < tfLineRoot.childCount; i++)
        {
            string name = tfLineRoot.GetChild(i).gameObject.name;
            string strKey = name.Substring(name.Length - 2);
            dictHeroRelationLines[strKey] = tfLineRoot.GetChild(i).gameObject;
        }
        ResetHeroRelationLine();
    }

    private void UpdateHeroRelation(Hero hero, ModelViewType type)
    {
        // Only the five member types pass. The slot number is the last character of the type's
        // name, so Team3 gives 3; for each active hero-type relation of this hero, every partner
        // found in the current formation lights the line between the two slots.
        bool bValid = type == ModelViewType.Team0 || type == ModelViewType.Team1 || type == ModelViewType.Team2 || type == ModelViewType.Team3 || type == ModelViewType.Team4;
        if (!bValid)
            return;
        int curIndex;
        int i;
        string name = type.ToString();
        curIndex = int.Parse(name.Substring(name.Length - 1));
        MonoSingleton<HeroRelationData>.instance.UpdateRelationData(hero);
        List<HeroRelationData.RelationData> listData = MonoSingleton<HeroRelationData>.instance.listRelationData;
        for (i = 0; i < listData.Count; i++)
        {
            if (listData[i].type == ChanceType.Hero && listData[i].isActive)
            {
                foreach (HeroRelationData.NeedObjData itemData in listData[i].listObjeData)
                {
                    int findIndex = GetFormationIndexByID(itemData.goods.templateID);
                    if (findIndex != -1)
                    {
                        EnableRelationLine(curIndex, findIndex);
                    }
                }
            }

        }
    }

    /// <summary>
    /// 根据id获取当前英雄编队索引
    /// </summary>
    /// <param name="templateID"></param>
    /// <returns></returns>
    private int GetFormationIndexByID(int templateID)
    {
        // Returns the first slot holding the template, as the digit at the end of the matching
        // member type's name, or -1 when the template is absent.
        int retIndex = -1;
        ModelViewType type = ModelViewType.Team0;
        FormationUnit[] units = MonoSingleton<FormationDataManager>.instance.CurrentFormation;
        for (int i = 0; i < units.Length; ++i)
        {
            if (units[i] != null && units[i].templateID == templateID)
            {
                string name = type.ToString();
                retIndex = int.Parse(name.Substring(name.Length - 1));
                break;
            }
            type++;
        }
        return retIndex;
    }

    /// <summary>
    /// 重置所有连线显示信息
    /// </summary>
    private void ResetHeroRelationLine()
    {
        foreach (var relationLine in dictHeroRelationLines)
        {
            relationLine.Value.SetActive(false);
        }
    }

    /// <summary>
    /// 根据索引显示连线(两边设置)
    /// </summary>
    /// <param name="index1"></param>
    /// <param name="index2"></param>
    private void EnableRelationLine(int index1, int index2)
    {
        // Both orders are tried because a line may be named with the pair either way round;
        // missing keys are ignored.
        string key1 = string.Format("{0}{1}", index1, index2);
        string key2 = string.Format("{0}{1}", index2, index1);
        if (dictHeroRelationLines.ContainsKey(key1))
        {
            dictHeroRelationLines[key1].SetActive(true);
        }
        if (dictHeroRelationLines.ContainsKey(key2))
        {
            dictHeroRelationLines[key2].SetActive(true);
        }
    }

    private void SetTeamMember(ModelViewType type, Hero hero, Action<Model> onComplete = null)
    {
        // On success the model's parent is reset to zero world rotation, the Dummy hidden and the
        // quality applied; on failure or a null hero, the recorded hero is cleared and the Dummy
        // shown.
        int modelID = hero == null ? -1 : hero.ResID;

        SetModel(type, modelID, delegate(Model model)
        {
            Transform dummy = GetModelRoot(type).FindChild("Dummy");
            if (model)
            {
                heros[type] = hero;

                model.transform.parent.eulerAngles = Vector3.zero;

                if (dummy) dummy.gameObject.SetActive(false);

                ShowModelQuality(type);
            }
            else
            {
                heros[type] = null;
                if (dummy) dummy.gameObject.SetActive(true);
            }

            if (onComplete != null)
                onComplete(model);
        });
    }

    /// <summary>
    /// Children of the Team root whose names parse to a type from memberStart to memberStart +
    /// memberCount inclusive overwrite their modelRoots slots.
    /// </summary>
    private void InitTeamRoot(Transform root)
    {
        teamRoot = root;

        foreach (Transform tsf in root)
        {
            ModelViewType type = tsf.name.ToEnum(ModelViewType.Max);
            if (type >= memberStart && type <= memberStart + memberCount)
                modelRoots[(int)type] = tsf;
        }

        // The ring's initial yaw and the member spacing, 360 / 5 = 72 degrees in integer division,
        // are the base for FocusMember and OnDragEnd.
        startAngle = teamRoot.localEulerAngles.y;
        intervalAngle = 360 / memberCount;

        // 为了使得现有代码框架可用，特设此数据作为Team
        modelRoots[(int)ModelViewType.Team] = modelRoots[(int)memberStart];
    }
    #region 集团系统

    private Transform teamRoot;
    private int intervalAngle;
    private ModelViewType memberStart = ModelViewType.Team0;
    /// <summary>
    /// draggable tracks whether the drag handlers are attached; isDragging is set on drag begin and
    /// cleared only when a FocusMember tween completes, so a new drag cannot start while the snap
    /// is still running.
    /// </summary>
    private bool draggable = false;
    private bool isDragging = false;
    private float startAngle;
    private float startX;

    /// <summary>
    /// Called with the focused member's offset from Team0 once the snap tween ends.
    /// </summary>
    public Action<int> OnTeamMemberFocus;

    /// <summary>
    /// Like SwipeEnabled, attaches or detaches all three drag handlers only on an actual change.
    /// </summary>
    private bool Draggable
    {
        set
        {
            if (draggable != value)
            {
                draggable = value;
                if (value)
                {
                    FingerGestures.OnDragBegin += OnDragBegin;
                    FingerGestures.OnDragMove += OnDragMove;
                    FingerGestures.OnDragEnd += OnDragEnd;
                }
                else
                {
                    FingerGestures.OnDragBegin -= OnDragBegin;
                    FingerGestures.OnDragMove -= OnDragMove;
                    FingerGestures.OnDragEnd -= OnDragEnd;
                }
            }
        }
    }

    private void OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        try
        {
            if (!CheckCurrent())
                return;

            // A drag that begins before the previous snap has finished is ignored.
            if (isDragging)
                return;

            startX = fingerPos.x;
            isDragging = true;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        try
        {
            if (!CheckCurrent())
                return;

            if (!isDragging)
                return;

            Vector3 turn = teamRoot.localEulerAngles;
            // Rotates the ring against the finger's horizontal movement at 0.3 degrees per unit of
            // delta, e.g. a delta of 100 turns it back 30 degrees.
            turn.y -= delta.x * rotateSpeed;
            teamRoot.localEulerAngles = turn;

            // Members are straightened on every move so they keep their own orientation while the
            // ring turns.
            MembersFaceToMe();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// 初始化集团系统标记
    /// </summary>
    private void InitFlags()
    {
    }

    // 使用偏移的角度筛选出面朝摄像机方向成员
    private void MembersFaceToMe()
    {
        // Sets the world rotation of each of the five member roots to zero, cancelling the ring's
        // yaw; missing roots are skipped.
        for (int i = (int)memberStart + memberCount, j = (int)memberStart; j < i; j++)
        {
            Transform root = modelRoots[j];
            if (root)
                root.eulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Returns the target member at once, before the 0.5-second tween ends; index is a ring
    /// position, e.g. 4 maps to Team2 at startAngle + 288 degrees.
    /// </summary>
    private ModelViewType FocusMember(int index, Action recallFinish = null)
    {
        ModelViewType targetType = PosIndex2MemberIndex(index);

        Vector3 turn = teamRoot.localEulerAngles;
        float angle = startAngle + intervalAngle * index;
        turn.y = angle;

        // When the tween ends, dragging is allowed again, the focus sequence plays on the target's
        // model if it has one, and OnTeamMemberFocus and recallFinish are called in that order.
        Action<iTween, object> onComplete = delegate(iTween it, object obj)
        {
            isDragging = false;
            for (int i = (int)memberStart + memberCount, j = (int)memberStart; j < i; j++)
            {
                Model focus = GetModel((ModelViewType)j);
                if (focus && j == (int)targetType)
                {
                    SequencerPlay.PlaySysSeq("SeqMemberFocus", focus.transform);
                }
            }
            if (OnTeamMemberFocus != null)
            {
                OnTeamMemberFocus((int)targetType - (int)memberStart);
            }
            if (recallFinish != null)
            {
                recallFinish();
            }
        };

        Action<iTween, object> onUpdate = delegate(iTween it, object obj)
        {
            MembersFaceToMe();
        };

        iTween.RotateTo(teamRoot.gameObject, iTween.Hash("islocal", true, "rotation", turn, "time", 0.5f, "onupdate", onUpdate, "oncomplete", onComplete));

        return targetType;
    }
    private void OnDragEnd(Vector2 fingerPos)
    {
        try
        {
            if (!CheckCurrent())
                return;

            if (!isDragging)
                return;

            // 拖动后重新对齐成员面朝摄像机
            MembersFaceToMe();

            Vector3 euler = teamRoot.localEulerAngles;
            // Snaps to the nearest multiple of 72 degrees from the start, e.g. startAngle 0 and
            // yaw 150: 150 / 72 ≈ 2.08 rounds to 2, giving 144 and position 2, which FocusMember
            // turns into Team4 and which becomes curType.
            float angle = euler.y - startAngle;
            angle = Mathf.RoundToInt(angle / intervalAngle) * intervalAngle % 360;

            int index = (int)angle / intervalAngle;
            curType = FocusMember(index);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }
    #endregion
    #region cb为直接可参与ModelView操作的情况
    public static void Enter(Action<ModelView> cb)
    {
        // Reuses the current ModelView when there is one, reapplying remembered tips; otherwise
        // loads MainScene and calls cb with null if loading failed. In both cases EneterModelView
        // runs before cb.
        ModelView current = SceneManager.GetCurrent<ModelView>();
        if (current)
        {
            current.RestoreTips();
            current.EneterModelView();
            if (cb != null)
                cb(current);
        }
        else
        {
            MonoSingleton<SceneManager>.instance.Enter<ModelView>("MainScene", delegate(ModelView scene)
            {
                if (scene == null)
                {
                    Main.LogError("main scene is empty.");
                    if (cb != null)
                        cb(null);
                    return;
                }

                scene.EneterModelView();
                if (cb != null)
                    cb(scene);
            }, false);
        }
    }
    #endregion

    /// <summary>
    /// 进入模型界面
    /// </summary>
    public void EneterModelView()
    {
        // The airship and team nodes are shown only after the map scene has finished opening.
        SceneManager.CurrentScene.InitBorder(transform);

        MapScene.OpenMapScene(() =>
        {
            SetAirShipActive(true);
            SetTeamActive(true);
        });

        SetViewModelRendering();

        // Coming from the earth or zone camera, the screen fades in over one second, with input
        // held under the CameraFade lock until the fade ends.
        if (CurCamera == "earth" || CurCamera == "zone")
        {
            Action<iTween, object> onFadeComplete = delegate(iTween it, object obj)
            {
                Main.instance.MsgWaitingCollider(Main.LockKey.CameraFade, false);
                CameraControl.StopFade();
            };

            CameraControl.StopFade();
            Main.instance.MsgWaitingCollider(Main.LockKey.CameraFade, true);

            // 添加摄像机渐入效果
            iTween.CameraFadeAdd();
            iTween.CameraFadeFrom(iTween.Hash("amount", 1, "time", 1, "oncomplete", onFadeComplete));
        }
    }

    private void QuitModelView()
    {
        // Returns at once when no type is shown, so repeated calls do nothing.
        if (Current.CurType == ModelViewType.Max)
        {
            return;
        }


        // 标记其它模块要使用的共享资源资源被释放
        curType = ModelViewType.Max;

        ClearModels();

        // Same one-second fade and lock as on entry; the changed event fired afterwards carries
        // Max.
        Action<iTween, object> onComplete = delegate(iTween it, object obj)
        {
            Main.instance.MsgWaitingCollider(Main.LockKey.CameraFade, false);
            CameraControl.StopFade();
        };

        CameraControl.StopFade();
        Main.instance.MsgWaitingCollider(Main.LockKey.CameraFade, true);

        // 添加摄像机渐入效果
        iTween.CameraFadeAdd();

        // 添加摄像机渐入效果
        iTween.CameraFadeFrom(iTween.Hash("amount", 1, "time", 1, "oncomplete", onComplete));

        CSystemEventManager.Invoke(
            ESystemEventType.OnModelViewChanged, curType);
    }

    #region 气泡提示

    /// <summary>
    /// 显示对象和提示气泡的映射
    /// </summary>
    private Dictionary<string, GameObject> tipGOs = new Dictionary<string, GameObject>();

    // 初始化提示映射
    private void InitTips()
    {
        // Each tagged tip is keyed by its grandparent's name, is hidden at start, and a later tip
        // with the same key replaces the earlier one.
        GameObject[] tags = GameObject.FindGameObjectsWithTag(Tag.Tip);

        foreach (GameObject tag in tags)
        {
            // Tips是Interact的子节点，父节点名称不会重复(策划双保险)，可作为索引
            tipGOs[tag.transform.parent.parent.name] = tag;

            tag.SetActive(false);
        }
    }

    // 恢复提示映射
    private void RestoreTips()
    {
        // Names with no tip object only log a warning, and a destroyed tip object is skipped.
        foreach (string tsfName in tips.Keys)
        {
            GameObject tip;
            if (tipGOs.TryGetValue(tsfName, out tip))
            {
                if (tip)
                    tip.SetActive(tips[tsfName]);
            }
            else
                Main.LogWarning("can't find tips for object:" + tsfName);
        }
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="root">父节点</param>
    /// <param name="show">布尔变量</param>
    public void ShowTip(Transform root, bool show)
    {
        // Keyed by the node's name; the state is saved to the static tips map only when a tip
        // object exists for that name.
        if (!root)
            return;

        GameObject tip;
        bool exists = tipGOs.TryGetValue(root.name, out tip);

        if (!exists || !tip)
            return;

        tip.SetActive(show);
        tips[root.name] = show;
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="ID">窗口ID</param>
    /// <param name="show">布尔变量</param>
    public static void ShowTip(WinID ID, bool show)
    {
        // Without a current ModelView the request is stored under the WinID name for RestoreTips
        // to apply later; otherwise it goes to the interact's transform, whose name is that same
        // WinID name.
        if (!Current)
        {
            tips[ID.ToString()] = show;
        }
        else
        {
            Interact interact = Current.GetInteract(ID);

            if (!interact)
            {
                Main.LogWarning("can't find interact:" + ID);
                return;
            }

            Current.ShowTip(interact.transform, show);
        }
    }
    #endregion

    #region 交互对象
    /// <summary>
    /// 交互对象映射
    /// </summary>
    private Dictionary<WinID, Interact> interacts = new Dictionary<WinID, Interact>();

    private void InitInteracts()
    {
        try
        {
            // Only Interact objects whose name parses to a WinID are initialized and registered; a
            // missing InteractObjects node throws and is logged, leaving the map as it was.
            var root = GameObject.Find("/ModelView/InteractObjects").transform;
            var interacts = root.GetComponentsInChildren<Interact>();
            foreach (var interact in interacts)
            {
                WinID id = interact.name.ToEnum(WinID.Max);

                if (id == WinID.Max)
                    continue;

                interact.Init();

                this.interacts[id] = interact;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// 根据交互窗口ID获取交互对象
    /// </summary>
    /// <param name="ID">交互窗口ID</param>
    /// <returns>交互对象</returns>
    public Interact GetInteract(WinID ID)
    {
        Interact value;
        if (interacts.TryGetValue(ID, out value))
            return value;

        return null;
    }

    private Transform summonNode;
    // 英雄通天塔召唤的美女节点
    public Transform SummonNode
    {
        // Looked up once and cached; stays null, and is looked up again on the next access, when
        // Models/Hero is absent.
        get
        {
            if (summonNode == null)
                summonNode = transform.Find("Models/Hero");
            return summonNode;
        }
    }

    /// <summary>
    /// 刷黄光效果
    /// </summary>
    public void EnableHeroSummonEffect(bool bShow)
    {
        if (SummonNode == null)
            return;
        // Plays the effect only when no child of that name exists or it has no children, so
        // repeated calls don't stack effects; hiding destroys the node.
        Transform tran = SummonNode.Find("zhaohuan_01");
        if (bShow)
        {
            if (tran == null || tran.childCount == 0)
            {
                Magic.PlayMagic("zhaohuan_01", "@", SummonNode, GamePoolType.Temp);
            }
        }
        else
        {
            if (tran != null)
                GameObject.Destroy(tran.gameObject);
        }
    }
    #endregion
    #region 提示气泡
    private PopTip popHeroTip;
    private bool isShowHeroTip = false;
    private int[] pauseTime = new int[] { 5, 10, 15 };
    private int heroTipNum = 0;
    private int petTipNum = 0;

    /// <summary>
    /// 初始化提示ID行数
    /// </summary>
    private void InitTipConfig()
    {
        // Row count of the word table, which bounds the random row picked in DisplayHeroPopTip.
        heroTipNum = Config.instance.GetTable(Config.Table.HeroWords).Count;

        heroTipRoot = transform.Find("Models/Team/Team0/_R/Pop");
        if (heroTipRoot == null)
        {
            Debug.LogError("no pop node");
        }
    }

    private Transform heroTipRoot = null;
    private void DisplayHeroPopTip()
    {
        // Reschedules itself through Invoke every time, alternating between showing a random line
        // for 10 seconds and hiding for 5, 10 or 15 seconds; the bubble is created once, on the
        // first show. Random.Range with int bounds excludes the upper one, so rows run from 1 to
        // heroTipNum and pause indices from 0 to 2.
        isShowHeroTip = !isShowHeroTip;
        if (isShowHeroTip)
        {
            if (popHeroTip == null)
            {
                Vector3 offsetScale = new Vector3(0.01f, 0.01f, 0.01f);
                popHeroTip = PopTip.Create(heroTipRoot, heroTipRoot.position, offsetScale);
            }
            int randID = Config.instance.GetColumn<int>(Config.Table.HeroWords, UnityEngine.Random.Range(1, (heroTipNum + 1)), PID.Text);

            popHeroTip.Show(true);
            popHeroTip.SetText(Config.instance.GetTextById(randID));
            Invoke("DisplayHeroPopTip", 10);
        }
        else
        {
            popHeroTip.Show(false);
            int randPauseID = UnityEngine.Random.Range(0, 3);
            Invoke("DisplayHeroPopTip", pauseTime[randPauseID]);
        }
    }
    private void StartHeroPopTip()
    {
        Invoke("DisplayHeroPopTip", 3);
    }
    /// <summary>
    /// Toggles the _R node under Team0 and the Pop node found by InitTipConfig; the timed bubble
    /// keeps cycling, only its parents' visibility changes.
    /// </summary>
    private void ShowTip(bool show)
    {
        var _R = transform.Find("Models/Team/Team0/_R");
        if (_R == null)
        {
            return;
        }
        if (show)
        {
            DoShowTip();
        }
        else
        {
            _R.gameObject.SetActive(false);
            heroTipRoot.gameObject.SetActive(false);
        }
    }
    private void DoShowTip()
    {
        var _R = transform.Find("Models/Team/Team0/_R");
        if (_R == null)
        {
            return;
        }
        _R.gameObject.SetActive(true);
        heroTipRoot.gameObject.SetActive(true);
    }

    private void SetViewModelRendering()
    {
        try
        {
            // Each asset is loaded once and cached until ClearLightMap, then reapplied on later
            // entries; any exception from either asset is reduced to a single log line.
            if (mv_lightMap == null)
            {
                mv_lightMap = LightMapScriptableObject.Load("ModelView.lightmap");

                if (mv_lightMap)
                {
                    mv_lightMap.Apply();
                }
            }
            else mv_lightMap.Apply();

            if (mv_renderSetting == null)
            {
                mv_renderSetting = RenderSettingScriptableObject.Load("ModelView.rendersetting");

                if (mv_renderSetting)
                {
                    mv_renderSetting.Apply();
                }
            }
            else mv_renderSetting.Apply();
        }
        catch (Exception)
        {
            Debug.LogError("Read lightmap or rendersetting error");
        }
    }

    /// <summary>
    /// 在战报中需要单独对ModelView界面进行操作
    /// </summary>
    public void RestModelViewType()
    {
        // Resets only curType, leaving models and heros in place; a later ShowModel then aligns
        // the camera as on a first showing.
        curType = ModelViewType.Max;
    }
    #endregion
}
