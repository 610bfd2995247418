/*
 * Runs a world map with two views: a rotatable earth made of zone bodies, and a pannable zone map
 * of battle paths and dungeon nodes. The static entry points (OpenEarth, OpenZone, OpenLastZone,
 * GoTo, QuitBattle) first request map data from DunData. OpenMapScene then finds or creates the
 * MapScene object under ModelView, runs Init on it and calls a callback, which calls OnOpenEarth
 * or OnOpenZone on the shared CurrentScene. In the earth view, RotateEnable hands drag, swipe and
 * finger callbacks to Main's camera control, FixedUpdate spins the earth with inertia, and
 * UpdateCurrentZone picks the zone whose anchor faces the camera. In the zone view, LoadRoute
 * reuses or instantiates one path prefab per zone and UpdateRouteData colours its nodes from
 * dungeon progress. Selection lives in static fields, so Close, which releases lighting assets and
 * removes the listeners added in Init, leaves it in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//用于设置灯光贴图的配置
public class MapScene : MonoBehaviour
{
    /// <summary>
    /// Assigned when OpenMapScene initialises the scene and cleared by Close. The static entry
    /// points and UpdateRoute dereference it inside their callbacks, so those callbacks must run
    /// after OpenMapScene has set it.
    /// </summary>
    public static MapScene CurrentScene = null;

    //标记对应lightmap配置资源和RenderSetting配置资源
    private const Int32 MaxLMNum = 2;

    //地球上下坐标最大偏转角度
    private const Int32 maxVerDegree = 30;

    /// <summary>
    /// Found in InitCameras and registered in SceneManager's CameraCtrls under "earth". OnOpen
    /// switches it to Static on every open.
    /// </summary>
    private CameraControl camControlForEarth;
    /// <summary>
    /// Registered under "zone". OpenZone returns early while this object is active.
    /// </summary>
    private CameraControl camControlForZone;
    private GameObject goZone;
    private GameObject pathParent;

    //dungeon配置
    private Dictionary<Int32, BattlePath[]> dictBattlePaths = new Dictionary<Int32, BattlePath[]>();
    /// <summary>
    /// Root of the path prefab that LoadRoute most recently activated. AlignCamWithLastDun searches
    /// under it.
    /// </summary>
    public GameObject Paths
    {
        get { return goPaths; }
    }
    private GameObject goPaths;

    /// <summary>
    /// Static backing field, so the selected zone outlives Close and a battle. OpenLastZone and
    /// QuitBattle read it when the map is rebuilt.
    /// </summary>
    private static Int32 selZoneID_;
    //用于保存当前选择的东西
    public static Int32 selRouteID;
    public static Int32 selRouteIndex;

    /// <summary>
    /// Read by CurDunItem and by Fight, which enters the battle for this ID.
    /// </summary>
    public static Int32 selDunID;
    public static Int32 selZoneID { get { return selZoneID_; } set { selZoneID_ = value; } }
    /// <summary>
    /// TryGetValue leaves the out variable at its default, so this returns null when selDunID is
    /// not in the dungeon table.
    /// </summary>
    public DunItem CurDunItem
    {
        get
        {
            DunItem dunItem;
            MonoSingleton<DunData>.instance.dictDunID2Data.TryGetValue(selDunID, out dunItem);
            return dunItem;
        }
    }
    /// <summary>
    /// Read by QuitBattle. When true, returning from battle shows the league window and the earth
    /// instead of the last zone.
    /// </summary>
    public static Boolean isOpenNewZone;  // 是否打开新开放的zone
    /// <summary>
    /// QuitBattle does nothing unless this is true.
    /// </summary>
    public static Boolean isBackMapScene; // 是否退出战斗后回到原先录入 

    //地球旋转
    private iTween iTweenEarthVertRotate;
    /// <summary>
    /// EnterDun requests the helper list only while this is true, then clears it. Later EnterDun
    /// calls on this instance skip the request.
    /// </summary>
    public Boolean isNeedHelperData = true;

    //这个标记，用来说明MapScene是否已经初始化过了
    private Boolean bInited = false;

    //LightMapScriptableObject引用
    private LightMapScriptableObject[] array_mv_lightMap = new LightMapScriptableObject[MaxLMNum];
    //RenderSettingScriptableObject引用
    private RenderSettingScriptableObject[] array_mv_renderSetting = new RenderSettingScriptableObject[MaxLMNum];


    /// <summary>
    /// The zone state on the earth. Invalid greys the zone and turns off its collider. The other
    /// two states restore the material and show a flag.
    /// </summary>
    private enum State
    {
        Invalid = 0,
        Conquered,//已通关
        Conqering,//探索中
    };
    /// <summary>
    /// Cast from a zone's posIndex, so posIndex 1, 2 and 3 mean Up, Center and Down.
    /// UpdateCurrentZone compares these as integers against GetCurrentZonePos.
    /// </summary>
    private enum ZonePos
    {
        Invalid = 0,
        Up,
        Center,
        Down,
    }

    /// <summary>
    /// One gray material shared by all zones, created lazily by SetGray.
    /// </summary>
    Material grayZoneMeshMat;
    /// <summary>
    /// A single slot for all zones, overwritten each time SetGray reads a non-gray material.
    /// </summary>
    Material normalZoneMeshMat;
    /// <summary>
    /// The gray material is built once from "&lt;shader&gt;_Gray" and the current main texture,
    /// then reused for every zone. Each call records the zone's shared material as the normal
    /// one unless it is the gray one, so restoring puts back the last non-gray material read.
    /// </summary>
    void SetGray(Renderer zoneMesh, Boolean enable)
    {
        // The Unity null check also returns for a renderer that has been destroyed.
        if (!zoneMesh)
        {
            return;
        }
        if (zoneMesh.sharedMaterial != grayZoneMeshMat)
        {
            normalZoneMeshMat = zoneMesh.sharedMaterial;
        }
        if (!normalZoneMeshMat)
        {
            return;
        }
        if (enable)
        {
            if (!grayZoneMeshMat)
            {
                // The gray shader must exist under the normal shader's name plus "_Gray". If it is
                // missing, the zone keeps its normal material.
                String grayShaderName = String.Format("{0}_Gray", normalZoneMeshMat.shader.name);
                Shader grayShader = Shader.Find(grayShaderName);
                if (!grayShader)
                {
                    UnityEngine.Debug.LogWarning("gray shader: {0} is not exist!", this.grayZoneMeshMat);
                    return;
                }
                grayZoneMeshMat = new Material(grayShader);
                grayZoneMeshMat.mainTexture = normalZoneMeshMat.mainTexture;
            }
            zoneMesh.material = grayZoneMeshMat;
        }
        else
        {
            if (zoneMesh.material != normalZoneMeshMat)
            {
                zoneMesh.material = normalZoneMeshMat;
            }
        }
    }

    /// <summary>
    /// WorldMap root: the earth, its camera control, the ActiveDun object and the zone title
    /// sequence.
    /// </summary>
    GameObject earthRoot;
    /// <summary>
    /// Spun around its local Y axis to change longitude. Zone bodies are its children, named by
    /// zone ID.
    /// </summary>
    Transform earthObj;
    /// <summary>
    /// Parent of earthObj, tilted around X to show the Up, Center or Down band of zones.
    /// </summary>
    Transform earthVertObj;

    /// <summary>
    /// Tapping this object opens UIActivityDun instead of a zone.
    /// </summary>
    Transform ActiveDun;
    /// <summary>
    /// Indexed directly by zone ID, with slot 0 unused. Entries stay null for IDs with no body.
    /// </summary>
    Transform[] zoneBodys;

    /// <summary>
    /// Title sequence with level, name and tip labels, bound by InitTitle and refreshed by
    /// ShowZoneInfo.
    /// </summary>
    USSequencer seqTitle;
    UILabel level;
    UILabel Name;
    UILabel tip;

    /// <summary>
    /// Clears all three flags before setting one, so a Random flag shown earlier is hidden too.
    /// This is why OnOpenEarth calls CheckRandomCopy after its SetZoneState loop.
    /// </summary>
    void SetZoneState(int i, State state)
    {
        var zoneBody = zoneBodys[i];
        if (!zoneBody) { return; }
        var zoneMesh = zoneBody.FindChild("ZoneMesh").GetComponent<MeshFilter>();
        if (!zoneMesh)
        {
            return;
        }

        SetFlag(zoneBody, "Conquered", false);
        SetFlag(zoneBody, "Conquering", false);
        SetFlag(zoneBody, "Random", false);

        // Invalid also turns off the mesh collider, so taps on a locked zone never reach
        // OnClickZone.
        switch (state)
        {
            case State.Invalid:
                SetGray(zoneMesh.renderer, true);
                zoneMesh.collider.enabled = false;
                break;
            case State.Conquered:
                SetGray(zoneMesh.renderer, false);
                zoneMesh.collider.enabled = true;
                SetFlag(zoneBody, "Conquered", true);
                break;
            case State.Conqering:
                SetGray(zoneMesh.renderer, false);
                zoneMesh.collider.enabled = true;
                SetFlag(zoneBody, "Conquering", true);
                break;
        }

    }
    Transform[] zoneArcCtess;
    public float[] angles;

    /// <summary>
    /// World data is requested first because OnOpenEarth reads dictZoneID2Data to set each zone's
    /// state.
    /// </summary>
    public static void OpenEarth()
    {
        MonoSingleton<DunData>.instance.RequestWorldMapData(() =>
        {
            MapScene.OpenMapScene(()=>
            {
                CurrentScene.OnOpenEarth();
            });
        });
        
    }
    public static void OpenZone(Int32 zoneID)
    {
        try
        {
            // Already in the zone view, so a second tap does not rebuild it.
            if (SceneManager.CurrentScene.CameraCtrls["zone"].gameObject.activeSelf)
            {
                return;
            }
            // Set before the request so that GetAlignDun in the callback and UpdateRouteData read
            // the new zone.
            selZoneID = zoneID;
            // Raises the ChangeScene wait state with a 5.0 value and a callback that lowers it.
            // The open callback below also lowers it once the zone has loaded.
            Main.instance.MsgWaitingSchedule(Main.LockKey.ChangeScene, true, 5.0f, () =>
            {
                Main.instance.MsgWaitingCollider(Main.LockKey.ChangeScene, false);
            });
            MonoSingleton<DunData>.instance.RequestZoneMapData(zoneID, () =>
            {
                MapScene.OpenMapScene(() =>
                {
                    Main.instance.MsgWaitingCollider(Main.LockKey.ChangeScene, false);
                    // GetAlignDun is computed after the zone data arrives, because it reads the
                    // freshly requested progress.
                    Int32 alignDunID = CurrentScene.GetAlignDun(MapScene.selZoneID);
                    // eagleEye true plays the entrance effect before the camera moves to the zone.
                    CurrentScene.OnOpenZone(zoneID, alignDunID, true);
                });
            });
        }
        catch (Exception ex)
        {

            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Reopens the stored selZoneID with no wait lock and no entrance effect. QuitBattle uses this
    /// to return to the zone the player left.
    /// </summary>
    public static void OpenLastZone() 
    {
        MonoSingleton<DunData>.instance.RequestZoneMapData(selZoneID, () =>
        {
            MapScene.OpenMapScene(() =>
            {
                Int32 alignDunID = CurrentScene.GetAlignDun(MapScene.selZoneID);
                CurrentScene.OnOpenZone(selZoneID, alignDunID);
            });
        });
    }

    /// <summary>
    /// Prefers the last ready normal dungeon. A result of 0 means none, so it falls back to the
    /// last normal dungeon. It can still return 0, and AlignCamWithLastDun then uses the first
    /// dungeon of the first zone.
    /// </summary>
    private Int32 GetAlignDun(Int32 zoneID)
    {
        Int32 alignDunID = MonoSingleton<DunData>.instance.GetLastReadyNormalDunID(zoneID);
        if (alignDunID == 0)
        {
            alignDunID = MonoSingleton<DunData>.instance.GetLastNormalDunID(zoneID);
        }
        return alignDunID;
    }

    /// <summary>
    /// Closes the zone bar and resets the main camera, then OnQuit releases the lighting assets and
    /// removes the listeners. Nulling CurrentScene makes the next OpenMapScene run Init again,
    /// which adds the listeners back.
    /// </summary>
    public static void Close()
    {
        if (CurrentScene != null)
        {
            UIManager.Instance().CloseWindow(WinID.UIDunBar);
            Main.instance.CameraCtrl.Reset();
            CurrentScene.OnQuit();
            CurrentScene = null;
        }
    }

    /// <summary>
    /// Has three paths. With a live CurrentScene it only reopens it. Otherwise it uses the MapScene
    /// object found under ModelView, or enters ModelView first and then looks again. recall runs
    /// only after Init and OnOpen.
    /// </summary>
    public static void OpenMapScene(Action recall)
    {
        try
        {
            if (CurrentScene == null)
            {
                //准备资源...
                UILoadPackage.Load();
                // Declared before the lambda so the lambda captures the variable and sees the
                // value assigned later, either at once or inside the ModelView.Enter callback.
                var goMapScene = default(GameObject);

                Action InitMapScene = () =>
                {
                    CurrentScene = goMapScene.GetComponent<MapScene>();
                    CurrentScene.Init();
                    CurrentScene.OnOpen();
                    if (recall != null)
                    {
                        recall();
                    }
                };

                goMapScene = GameObject.Find("/ModelView/MapScene");
                if (!goMapScene)
                {
                    // If MapScene is still missing after ModelView is entered, an error is logged
                    // and recall is never invoked, so the caller's open never completes.
                    ModelView.Enter((ModelView mv) =>
                    {
                        goMapScene = GameObject.Find("/ModelView/MapScene");
                        if (!goMapScene)
                        {
                            Main.LogError("no mapscene");
                            return;
                        }
                        InitMapScene();
                    });
                }
                else
                {
                    InitMapScene();
                }
            }
            else
            {
                // Skips Init and only reactivates the object and resets both cameras to Static.
                // The caller's recall then sets the active view.
                CurrentScene.OnOpen();
                if (recall != null)
                {
                    recall();
                }
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }
    /// <summary>
    /// Listeners are added on every call, since OnQuit removes them; the rest is guarded to run
    /// only once per instance. The earth must be initialised
    /// before the cameras, because InitCameras reads earthRoot.
    /// </summary>
    void Init()
    {
        try
        {
            CSystemEventManager.AddListener(ESystemEventType.EN_RandomCopy, this.UpdateRemdomCopy);
            CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, UpdateRoute);
            CSystemEventManager.AddListener(ESystemEventType.OnModelViewChanged, this.OnExitEarth);
            if (this.bInited)
            {
                return;
            }
            bInited = true;
            this.InitEarth();
            // goZone must also be set before InitCameras, which reads the zone camera control from
            // it.
            goZone = transform.FindChild("ZoneMap").gameObject;
            this.InitCameras();
            // LoadRoute hides, reuses and parents zone path prefabs under this object.
            pathParent = goZone.transform.FindChild("Path").gameObject;
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }
    /// <summary>
    /// The config value for the zone is used 1-based. For example, 2 gives index 1 and loads
    /// "EarthZone.lightmap2" and "EarthZone.rendersetting2", while 0 (the default when the column
    /// is missing) gives -1, which maps to slot 0. A cached asset is applied again without
    /// reloading. A failed load leaves the slot null, so the next call tries again.
    /// </summary>
    void SetEarthZoneRendering(Int32 zoneID = 1)
    {
        try
        {
            Int32 index = this.GetLightMapIndexByZoneID(zoneID) - 1;
            if (index >= array_mv_lightMap.Length || index < 0)
            {
                index = 0;
            }
            //加载地球上每个区域灯光贴图信息
            if (array_mv_lightMap[index] == null)
            {
                array_mv_lightMap[index] = LightMapScriptableObject.Load("EarthZone.lightmap" + (index + 1).ToString());
                if (array_mv_lightMap[index])
                {
                    array_mv_lightMap[index].Apply();
                }
            }
            else
            {
                array_mv_lightMap[index].Apply();
            }
            //加载地球上每个区域渲染设置信息
            if (array_mv_renderSetting[index] == null)
            {
                array_mv_renderSetting[index] = RenderSettingScriptableObject.Load("EarthZone.rendersetting" + (index + 1).ToString());
                if (array_mv_renderSetting[index])
                {
                    array_mv_renderSetting[index].Apply();
                }
            }
            else
            {
                array_mv_renderSetting[index].Apply();
            }
        }
        catch (System.Exception)
        {
            UnityEngine.Debug.LogError("Read lightmap or rendersetting error");
        }
    }
    //取得当前区域ID对应灯光贴图和渲染设置资源的Index
    int GetLightMapIndexByZoneID(int zoneID)
    {
        // Reads the ZoneConfig column named Time, with 0 when absent. SetEarthZoneRendering
        // subtracts 1 from it.
        return Config.instance.GetColumn<int>(Config.Table.ZoneConfig, zoneID, PID.Time, 0);
    }

    private String GetBackgroundByZoneID(Int32 zoneID)
    {
        return Config.instance.GetColumn<String>(Config.Table.ZoneConfig, zoneID, PID.Background, String.Empty);
    }

    /// <summary>
    /// Releases assets before removing listeners. The GameObject stays active until something else
    /// changes it.
    /// </summary>
    public void OnQuit()
    {
        this.Clear();
        this.RemoveListeners();
    }

    void RemoveListeners()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, UpdateRoute);
        CSystemEventManager.RemoveListener(ESystemEventType.OnModelViewChanged, this.OnExitEarth);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_RandomCopy, this.UpdateRemdomCopy);
    }
    /// <summary>
    /// Each released asset is nulled, so SetEarthZoneRendering loads it again the next time instead
    /// of applying a released object.
    /// </summary>
    void Clear()
    {
        for (Int32 index = 0; index < MaxLMNum; index++)
        {
            if (array_mv_lightMap[index] != null)
            {
                array_mv_lightMap[index].Release();
                array_mv_lightMap[index] = null;
            }
            if (array_mv_renderSetting[index] != null)
            {
                array_mv_renderSetting[index].Release();
                array_mv_renderSetting[index] = null;
            }
        }
    }
    //功能函数
    void InitCameras()
    {
        // The earth camera control rotates and the zone camera control pans. A zone camera outside
        // SceneManager's border is moved to the border centre with its height kept. Both are
        // registered by name and then deactivated, and the views are driven through
        // Main.instance.CameraCtrl and the CurCamera string.
        camControlForEarth = earthRoot.transform.Find("CameraControl").GetComponent<CameraControl>();
        camControlForEarth.CameraType = CameraControl.CamType.CAM_Rot;
        camControlForZone = goZone.transform.Find("CameraControl").GetComponent<CameraControl>();
        camControlForZone.CameraType = CameraControl.CamType.CAM_Pan;

        Vector3 ret;
        if (!SceneManager.CurrentScene.CheckBorder(this.camControlForZone, out ret))
        {
            Main.LogWarning("ZoneCameraControl:{0} is out of border, we align it to the center", this.camControlForZone.name);
            var center = SceneManager.CurrentScene.Border.bounds.center;
            this.camControlForZone.transform.position = new Vector3(center.x, this.camControlForZone.transform.position.y, center.z);
        }

        SceneManager.CurrentScene.CameraCtrls["earth"] = this.camControlForEarth;
        SceneManager.CurrentScene.CameraCtrls["zone"] = this.camControlForZone;

        SceneManager.CurrentScene.CameraCtrls["earth"].gameObject.SetActive(false);
        SceneManager.CurrentScene.CameraCtrls["zone"].gameObject.SetActive(false);
    }



    /// <summary>
    /// Both registered controls are set to Static here. OnOpenEarth or OnMapEntrance then sets the
    /// type on Main's camera control for the view being shown.
    /// </summary>
    private void OnOpen()
    {
        this.gameObject.SetActive(true);
        camControlForEarth.CameraType = CameraControl.CamType.Static;
        camControlForZone.CameraType = CameraControl.CamType.Static;
    }

    // 点击进入地区
    private void OnClickZone(GameObject go)
    {
        Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11001", 1.0f);

        // Reference comparison against the ActiveDun object routes taps on it to the activity
        // window.
        if (object.ReferenceEquals(go, ActiveDun.gameObject))
        {
            UIManager.Instance().OpenWindow(WinID.UIActivityDun);
            return;
        }
        // Each zone collider sits on a child of a body named by its zone ID, so the parent's name
        // is parsed. A non-numeric name is ignored.
        var zoneName = go.transform.parent.name;
        Int32 zoneID;
        if (Int32.TryParse(zoneName,out zoneID))
        {
            OpenZone(zoneID);
        }
    }
    /// <summary>
    /// 设置当前地区的进度状态
    /// </summary>
    /// <param name="zoneID"></param>
    /// <param name="focusDunID"></param>
    /// <param name="eagleEye"></param>
    public void OnOpenZone(Int32 zoneID, Int32 focusDunID = -1, Boolean eagleEye = false, VoidCallback callback = null)
    {
        try
        {
            // 显示战斗资源按钮
            UIManager.Instance().OpenWindow(WinID.UIMain);

            SetEarthZoneRendering(zoneID);
            UIDunBar uiDunBar = (UIDunBar)UIManager.Instance().OpenWindow(WinID.UIDunBar);
            uiDunBar.EnableZoneName(true);
            uiDunBar.SetZoneName(MonoSingleton<DunData>.instance.dictZoneID2Data[zoneID].zoneName);

            selZoneID = zoneID;
            //获取当前区域的寻路配置，用dictionary由配置数据得一些寻路脚本
            LoadRoute(zoneID);
            if (eagleEye)
            {
                SequencerPlay.PlaySeq("SeqEntranceEffect", "@", Camera.main.transform, GamePoolType.Common, null, () =>
                 {
                     this.OnMapEntrance(focusDunID, callback);
                 }, null);
            }
            else
            {
                this.OnMapEntrance(focusDunID, callback);
            }

            SetZoneTime(zoneID);
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    //获取当前区域的时间.
    void SetZoneTime(int zoneID)
    {
        int zoneTime = Config.instance.GetColumn<int>(Config.Table.ZoneConfig, zoneID, PID.Time, 0);
    }

    /// <summary>
    /// Switches Main's camera to panning and drops the earth drag handlers. CurCamera "zone" is
    /// what the gesture handlers check to tell the views apart. The dungeon tap handler and the
    /// guide steps start only after the zone entrance sequence finishes.
    /// </summary>
    void OnMapEntrance(Int32 focusDunID, VoidCallback callback)
    {
        try
        {
            Main.instance.CameraCtrl.CameraType = CameraControl.CamType.CAM_Pan;
            this.RotateEnable = false;
            SceneManager.CurrentScene.InitBorder(this.transform);
            SceneManager.CurrentScene.CurCamera = "zone";

            this.AlignCamWithLastDun(focusDunID);

            // Panning speed used in the zone view.
            Main.instance.CameraCtrl.DragSpeed = new Vector2(0.1f, 0.1f);

            SequencerPlay.PlaySeq("SeqEntranceZoneMapEffect", "@", Camera.main.transform, GamePoolType.Common, null, () =>
                {
                    if (callback != null)
                    {
                        callback();
                    }
                    Main.instance.CameraCtrl.onTap = this.OnClickDun;
                    MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
                    MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.TapModel);
                }, null);
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }
    // 直接进入副本
    public void GoTo(Int32 dunID) 
    {
        // Checks the dungeon locally before requesting world data. selZoneID is set before the
        // branch, so the activity zone branch and a later QuitBattle both see it.
        DunItem dunData;
        if (!MonoSingleton<DunData>.instance.dictDunID2Data.TryGetValue(dunID, out dunData))
        {
            Main.LogError("dun:{0} is not exist!", dunID);
            return;
        }
        MonoSingleton<DunData>.instance.RequestWorldMapData(()=> 
        {
            MapScene.selZoneID = dunData.zoneID;
            // The activity zone is reached through the earth view and the activity window, not
            // through a zone map.
            if (MapScene.selZoneID == DunData.activeDunZonID)
            {//异象圣域
                UIManager.Instance().CloseAll();
                MapScene.OpenEarth();
                UIManager.Instance().OpenWindow(WinID.UIActivityDun);
            }
            else
            {
                // Zone data is requested before opening, and the camera then focuses on this
                // dungeon.
                MonoSingleton<DunData>.instance.RequestZoneMapData(dunData.zoneID, () =>
                {
                    MapScene.OpenMapScene(() =>
                    {
                        this.OnOpenZone(dunData.zoneID, dunData.dunID);
                    });
                });
            }
        });
    }

    /// <summary>
    /// Falls back to the first dungeon of the first route of minZoneID when there is no dungeon (0)
    /// or the dungeon belongs to another zone. The node path uses the route and dungeon indices,
    /// for example route 2 and dungeon 3 give "Path2/_Nodes/Node3". If that node is not found, the
    /// camera stays where it is.
    /// </summary>
    void AlignCamWithLastDun(int alignDunID)
    {
        //如果没有过副本，那么默认是第一关
        if (alignDunID == 0 || MonoSingleton<DunData>.instance.dictDunID2Data[alignDunID].zoneID != MapScene.selZoneID)
        {
            alignDunID = MonoSingleton<DunData>.instance.dictZoneID2Data[DunData.minZoneID].listRoute[0].listDun[0].dunID;
        }
        int nLastDunIndex = MonoSingleton<DunData>.Instance().dictDunID2Data[alignDunID].dunIndex;
        int nLastRouteIndex = MonoSingleton<DunData>.Instance().dictDunID2Data[alignDunID].routeIndex;

        String strLookAtPath = "Path" + nLastRouteIndex + "/_Nodes/Node" + nLastDunIndex;
        var tf = this.goPaths.transform.Find(strLookAtPath);
        if (tf)
        {
            Main.instance.CameraCtrl.LookAt(tf.position);
        }
    }

    /// <summary>
    /// Hides every zone's path root first, so only one zone's paths are visible. It reuses a child
    /// named "Paths{zoneID}" if present. Otherwise it instantiates "ZonePath/Paths{zoneID}" from
    /// Resources, parents it at the origin and caches its name-sorted BattlePaths.
    /// </summary>
    public void LoadRoute(Int32 zoneID)
    {
        //先隐藏上一个area对应的路径
        for (int i = 0; i < pathParent.transform.childCount; ++i)
        {
            pathParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        bool bAlreadyZoneDun = false;
        //判断路径是否被load过
        for (int i = 0; i < pathParent.transform.childCount; ++i)
        {
            GameObject curChild = pathParent.transform.GetChild(i).gameObject;
            if (curChild.name == ("Paths" + zoneID.ToString()))
            {
                bAlreadyZoneDun = true;
                curChild.SetActive(true);
                goPaths = curChild;
                break;
            }
        }
        //如果还没加载过，就从Resources里面加载
        if (bAlreadyZoneDun == false)
        {
            String strPathPrefabName = "ZonePath/Paths" + zoneID.ToString();
            UnityEngine.Object curGameObject = Resources.Load(strPathPrefabName);
            goPaths = UnityEngine.Object.Instantiate(curGameObject) as GameObject;
            goPaths.name = ("Paths" + zoneID.ToString());
            goPaths.transform.parent = this.pathParent.transform;
            goPaths.transform.localPosition = Vector3.zero;

            //获取当前path下的所有路径
            BattlePath[] all = goPaths.GetComponentsInChildren<BattlePath>();
            // Returning here skips both the dictionary entry and UpdateRouteData. A later call
            // finds the child by name and does not add the entry, so UpdateRouteData then skips
            // every route of this zone.
            if (all.Length == 0)
            {
                Main.LogError(string.Format("paths:{0} has no battle path!!!", goPaths.name));
                return;
            }
            // Sorting by name is what lets UpdateRouteData find route N at index N - 1.
            Array.Sort<BattlePath>(all, (a, b) =>
            {
                return a.name.CompareTo(b.name);
            });

            this.dictBattlePaths.Add(zoneID, all);
        }

        this.UpdateRouteData();
    }

    /// <summary>
    /// 攻城战结束后更新地图（攻城战没启动，地图上有aura，非攻城战启动会导致异常）
    /// </summary>
    /// <param name="obj"></param>
    private static void UpdateRoute(object obj)
    {
        if (SceneManager.CurrentScene.CurCamera == "zone")
        {
            MonoSingleton<DunData>.instance.RequestZoneMapData(selZoneID, () =>
            {
                CurrentScene.UpdateRouteData();
            });

        }
    }

    /// <summary>
    /// 随机副本数据改变
    /// </summary>
    private void UpdateRemdomCopy(object obj)
    {
        this.CheckRandomCopy();
        this.UpdateRouteData();
    }
    /// <summary>
    /// 更新副本地图背景
    /// </summary>
    private void UpdateZoneBackground()
    {
        String background = GetBackgroundByZoneID(selZoneID);
        if (background == String.Empty)
        {
            return;
        }
        GameObject plane = this.transform.Find("ZoneMap/Objects/comPlane").gameObject;
        if (plane == null)
        {
            return;
        }
        plane.renderer.material.mainTexture = Resources.Load<Texture>("Material/Quyufb/" + background);
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Walks every route of the selected zone. A node is Invalid unless its dungeon is available
    /// and the level is reached, and is then Passed or Valid. hasValidRoute is shared across
    /// routes, so only the first Invalid node in the whole zone stays Invalid and later ones become
    /// Hide. For example, route 1 of passed, passed, locked, locked becomes Passed, Passed,
    /// Invalid, Hide, and an all-locked route 2 becomes all Hide.
    /// </summary>
    public void UpdateRouteData()
    {
        try
        {
            this.UpdateZoneBackground();

            //更新显示当前的路线状态
            bool hasValidRoute = false;

            //遍历当前ZoneData对应的所有route
            foreach (var route in MonoSingleton<DunData>.instance.dictZoneID2Data[MapScene.selZoneID].listRoute)
            {
                if (!dictBattlePaths.ContainsKey(selZoneID))
                {
                    continue;
                }
                // routeIndex is 1-based against the sorted path array.
                GameObject path = dictBattlePaths[MapScene.selZoneID][route.routeIndex - 1].gameObject;
                path.SetActive(true);

                var valid = false;
                //遍历具体route中的每一个dun
                for (int dunIndex = 0; dunIndex < route.listDun.Count; ++dunIndex)
                {
                    BattlePath battlePath = dictBattlePaths[MapScene.selZoneID][route.routeIndex - 1];
                    if (!battlePath)
                    {
                        Main.LogError("path:{0} is null", dunIndex);
                        continue;
                    }
                    battlePath.Init(false);
                    DunItem dunItem = route.listDun[dunIndex];
                    {
                        if (dunItem == null)
                        {
                            Main.LogError("dun item:{0} is null", dunIndex);
                            // A null dungeon ends the whole refresh, skipping the treasure box
                            // event and the random dungeon tip.
                            return;
                        }
                    }
                    if (dunItem.isAvailable)
                    {
                        valid = true;
                    }

                    BattlePath.State nodeState = BattlePath.State.Invalid;
                    if (dunItem.isAvailable && dunItem.isReachLevel)
                    {
                        nodeState = dunItem.isPassed ? BattlePath.State.Passed : BattlePath.State.Valid;
                    }

                    // 标记无效节点为黄色状态
                    if (nodeState == BattlePath.State.Invalid)
                    {
                        if (!hasValidRoute)
                        {
                            hasValidRoute = true;
                        }
                        else
                        {
                            nodeState = BattlePath.State.Hide;
                        }
                    }

                    BattleNode node = battlePath.SetState(dunIndex, nodeState);
                    if (node)
                    {
                        node.Init(dunItem);

                        int lvl = MonoSingleton<DunData>.instance.GetNeedLevel(dunItem);

                        // 节点无效时，显示需要等级
                        lvl = dunItem.isReachLevel ? -1 : lvl;
                        node.SetLevel(lvl);

                        var tip = node.transform.FindChild("Tip");
                        if (tip != null)
                        {
                            tip.gameObject.SetActive(false);
                        }
                    }
                }
                // A path stays visible only if at least one of its dungeons is available.
                path.SetActive(valid);
            }

            // Raised after every node has been set, so listeners read the refreshed nodes.
            CSystemEventManager.Invoke(ESystemEventType.EN_DUN_TREASURE_BOX_UPDATE, null);

            //处理随机副本的NEW
            if (MonoSingleton<ActDataManager>.instance.randomCopy != null && MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum != 0)
            {
                DunItem dunItem;
                MonoSingleton<DunData>.instance.dictDunID2Data.TryGetValue(MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum, out dunItem);
                BattlePath[] all;
                if (!dictBattlePaths.TryGetValue(dunItem.zoneID, out all))
                {
                    return;
                }
                if (dunItem.routeIndex - 1 >= dictBattlePaths[dunItem.zoneID].Length)
                {
                    return;
                }
                BattleNode node = dictBattlePaths[dunItem.zoneID][dunItem.routeIndex - 1].GetNode(dunItem.dunIndex - 1);
                if (dunItem != null)
                {
                    node.transform.FindChild("Tip").gameObject.SetActive(true);
                }
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// 进入副本
    /// </summary>
    public void EnterDun()
    {
        // Picks a random friend helper, opens the battle confirmation window and announces the
        // friend battle update, in that order.
        Action doAction = () =>
        {
            MonoSingleton<BattleHelperData>.Instance().SelectRandFriendBattle();
            var dunItem = this.CurDunItem;

            UIBattleStartConfirm dlg = (UIBattleStartConfirm)UIManager.Instance().OpenWindow(WinID.UIBattleStartConfirm);

            CSystemEventManager.Invoke(ESystemEventType.EN_FRIEND_BATTLE_UPDATE, null);
        };
        // The first call waits for the helper list request before running doAction.
        if (isNeedHelperData)
        {
            MonoSingleton<BattleHelperData>.Instance().RequestBattleHelperList(() =>
            {
                this.isNeedHelperData = false;
                doAction();

            });
        }
        else
        {
            doAction();
        }
    }
    /// <summary>
    /// A tapped node sits under a _Nodes child of its BattlePath, the same layout
    /// AlignCamWithLastDun searches, so its grandparent carries the BattlePath.
    /// </summary>
    void OnClickDun(GameObject go)
    {
        try
        {
            BattleNode node = go.transform.GetComponent<BattleNode>();
            if (node)
            {
                BattlePath battlePath = node.gameObject.transform.parent.parent.gameObject.GetComponent<BattlePath>();
                if (battlePath == null)
                {
                    Main.LogError("can't find BattlePath");
                    return;
                }
                battlePath.PressDunNode(node);
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Bound once from the WorldMap root during InitEarth. ShowZoneInfo writes these labels.
    /// </summary>
    void InitTitle()
    {
        seqTitle = earthRoot.transform.Find("ZoneInfo/Sequence").GetComponent<USSequencer>();
        var root = seqTitle.transform.FindChild("root");
        level = root.FindChild("Level").GetComponent<UILabel>();
        Name = root.FindChild("Name").GetComponent<UILabel>();
        tip = root.FindChild("Tip").GetComponent<UILabel>();
    }

    /// <summary>
    /// Unknown IDs, including the -1 set by UpdateCurrentZone, clear all three labels. A passed
    /// zone shows text 18008 in green. An unavailable zone shows text 18010 in red. An available
    /// zone that is not passed hides the tip. The title sequence is restarted from time 0.
    /// </summary>
    void ShowZoneInfo(Int32 zoneID)
    {
        ZoneItem zoneItem;
        if (!MonoSingleton<DunData>.instance.dictZoneID2Data.TryGetValue(zoneID, out zoneItem))
        {
            Name.text = string.Empty;
            level.text = string.Empty;
            tip.text = string.Empty;
            return;
        }

        Name.text = zoneItem.zoneName;
        level.text = "Level " + zoneItem.zoneLevel;
        tip.color = Color.white;
        if (zoneItem.isPassed)
        {
            tip.text = Config.instance.GetTextById(18008);
            tip.color = Color.green;
        }
        else if (!zoneItem.isAvailable)
        {
            tip.text = Config.instance.GetTextById(18010);
            tip.color = Color.red;
        }

        tip.gameObject.SetActive(zoneItem.isPassed || !zoneItem.isAvailable);

        if (this.seqTitle)
        {
            seqTitle.RunningTime = 0;
            seqTitle.Play();
        }
    }
    void InitEarth()
    {
        // Finds the WorldMap subtree once. ActiveDun, the rotating earth and the tilt node are all
        // located from it.
        earthRoot = transform.FindChild("WorldMap").gameObject;
        ActiveDun = earthRoot.transform.FindChild("ActiveDun");
        earthObj = earthRoot.transform.Find("Earth/Vert/Objects");
        earthVertObj = earthRoot.transform.Find("Earth/Vert");

        // Sized childCount + 1 so zone ids can be used directly as indices, with slot 0 unused.
        // Bodies whose numeric name is above childCount are skipped.
        zoneBodys = new Transform[earthObj.childCount +1];
        // Bodies whose names are not integers are ignored and leave no slot filled.
        foreach (Transform zoneBody in earthObj)
        {
            int zoneID;
            if (int.TryParse(zoneBody.name, out zoneID))
            {
                if (zoneID >= zoneBodys.Length)
                {
                    continue;
                }
                this.zoneBodys[zoneID] = zoneBody;

                var anchor = zoneBody.GetChild(0);
                if (!anchor)
                {
                    Main.LogError(string.Format("zone body:{0} has no anchor", zoneBody.name));
                    continue;
                }
                var pos = anchor.position - earthObj.position;
                pos.y = 0;
                var angle = Vector3.Angle(Vector3.back, pos);
            }
        }
        if (this.zoneBodys.Length == 0)
        {
            Main.LogError("zone has no box collider???!!");
        }

        this.InitTitle();
    }
    /// <summary>
    /// Listens for model view changes. Any UI type other than the main city removes the tap
    /// handler, so map taps stop reaching this scene.
    /// </summary>
    public void OnExitEarth(object curType)
    {
        var type = (UINode.UIType)curType;
        if (type != UINode.UIType.TYPE_MAINCITY)
        {
            var earthCamControl = Main.instance.CameraCtrl;
            earthCamControl.onTap = null;
        }
    }
    /// <summary>
    /// Uses the lighting set for zone 1 and installs the rotate handlers and the zone tap handler.
    /// CurCamera is marked "earth". A zone with data is Conqering if available and Conquered if
    /// passed (passed wins). A zone without data is Invalid. The earth then turns to the latest
    /// zone, and setting RotateSpeed to zero disables FixedUpdate before the facing zone is picked.
    /// </summary>
    void OnOpenEarth()
    {
        //相机调整
        UIManager.Instance().OpenWindow(WinID.UIMain);
        this.SetEarthZoneRendering(1);
        CameraControl earthCamControl = Main.instance.CameraCtrl;
        earthCamControl.CameraType = CameraControl.CamType.CAM_Rot;
        this.RotateEnable = true;
        earthCamControl.onTap = this.OnClickZone;
        SceneManager.CurrentScene.CurCamera = "earth";

        for (int i = 1; i < zoneBodys.Length; i++)
        {
            State state = State.Invalid;
            ZoneItem zoneItem;
            if (MonoSingleton<DunData>.instance.dictZoneID2Data.TryGetValue(i, out zoneItem))
            {
                if (zoneItem.isAvailable)
                {
                    state = State.Conqering;
                }
                if (zoneItem.isPassed)
                {
                    state = State.Conquered;
                }
            }

            SetZoneState(i, state);
        }

        // Must follow the loop, because SetZoneState hides every Random flag.
        CheckRandomCopy();

        this.SetCurrentZone(MonoSingleton<DunData>.Instance().GetLastestZoneID());
        this.RotateSpeed = lastSpeed = 0;

        this.UpdateCurrentZone();

        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.TapEarth);
        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
    }

    //可交互控制
    Boolean rotateEnable = false;
    /// <summary>
    /// Acts only when the value changes. It sets or clears the five gesture callbacks on Main's
    /// camera control together.
    /// </summary>
    public Boolean RotateEnable
    {
        set
        {
            if (rotateEnable != value)
            {
                var earthCamControl = Main.instance.CameraCtrl;
                if (value)
                {
                    earthCamControl.OnRotDragStart = this.EarthDragStart;
                    earthCamControl.OnRotDragMove = this.EarthDragMove;
                    earthCamControl.OnRotDragEnd = this.EarthDragEnd;
                    earthCamControl.onSwipe = this.OnSwipe;
                    earthCamControl.onFingerDown = this.OnFingerDown;
                }
                else
                {
                    earthCamControl.OnRotDragStart = null;
                    earthCamControl.OnRotDragMove = null;
                    earthCamControl.OnRotDragEnd = null;
                    earthCamControl.onSwipe = null;
                    earthCamControl.onFingerDown = null;
                }
                rotateEnable = value;

            }
        }
    }

    Int32 currentZone = 0;
    /// <summary>
    /// ShowZoneInfo runs only when the value changes, so the title sequence replays only on a new
    /// selection. -1 means no zone faces the camera.
    /// </summary>
    public Int32 CurrentZone
    {
        get
        {
            return currentZone;
        }
        private set
        {
            if (currentZone != value)
            {
                currentZone = value;
                ShowZoneInfo(value);
            }
        }
    }

    //设置当前锁定的地区
    void SetCurrentZone(Int32 zoneID)
    {
        // IDs at or beyond the body array are logged and ignored. IDs with no body return quietly.
        if (zoneID >= zoneBodys.Length)
        {
            Main.LogError("zone id: {0} is invalid!", zoneID);
            return;
        }
        var zoneBody = zoneBodys[zoneID];
        if (!zoneBody)
        {
            return;
        }
        var anchor = zoneBody.Find("Anchor");
        CurrentZone = zoneID;

        int verDegree = 0;
        Int32 yDegree = 0;

        // posIndex chooses the tilt: Up is +30, Down is -30, Center and any other value are 0.
        ZonePos zonePos = (ZonePos)MonoSingleton<DunData>.instance.dictZoneID2Data[zoneID].posIndex;
        if (zonePos == ZonePos.Up)
        {
            verDegree = maxVerDegree;
        }
        else if (zonePos == ZonePos.Center)
        {
            verDegree = 0;
        }
        else if (zonePos == ZonePos.Down)
        {
            verDegree = -maxVerDegree;
        }

        earthVertObj.localEulerAngles = new Vector3(verDegree, 0, 0);

        //粗调
        var min = 360;
        var minDegree = 0;
        var cam = Main.instance.CameraCtrl.ControledCamera.transform;
        // Coarse search: tries each whole degree of Y rotation from 0 to 359 and keeps the one
        // where the zone anchor's forward is closest to the camera's. min is truncated to an
        // integer, so a later angle must beat the truncated value. For example, after 3.7 is
        // stored as 3, a later 3.2 does not replace it.
        for (var i = 0; i < 360; i++)
        {
            earthObj.localEulerAngles = new Vector3(0, i, 0);
            var angle = Vector3.Angle(anchor.forward, cam.forward);
            if (angle < min)
            {
                min = (int)angle;
                minDegree = i;
            }
        }

        earthObj.localEulerAngles = new Vector3(0, minDegree, 0);
    }


    /// <summary>
    /// Records the last value passed through RotateSpeed.
    /// </summary>
    static float lastSpeed = 0;
    /// <summary>
    /// Works only in the earth view. Velocity is scaled by rotateFactor and then limited by
    /// RotateSpeed. With factor 0.5, 300 gives 150, clamped to 100. 15 gives 7.5, below speedMin
    /// 10, so 0. A left swipe spins positive and a right swipe negative, while up and down leave
    /// the speed unchanged.
    /// </summary>
    void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (SceneManager.CurrentScene.CurCamera != "earth")
        {
            return;
        }
        velocity *= rotateFactor;
        switch (direction)
        {
            case FingerGestures.SwipeDirection.Left:
                RotateSpeed = velocity;
                Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11021", 1.0f);
                break;
            case FingerGestures.SwipeDirection.Right:
                RotateSpeed = -velocity;
                Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11021", 1.0f);
                break;
        }
        UpdateCurrentZone();
    }


    //点地球上下调整高度
    void AutoRotateVert()
    {
        // No new snap starts while one is running. The handle is cleared in oncomplete.
        if (iTweenEarthVertRotate != null)
        {
            return;
        }
        var from = earthVertObj.transform.localEulerAngles.x;
        var to = 0f;
        // Snaps to the nearer rest position. An angle between 0 and 30 goes to 0 or 30, for
        // example 20 goes to 30 and 10 goes to 0. An angle between 330 and 360 goes to 330 or 360,
        // for example 340 goes to 330 and 355 goes to 360. Exact rest angles and anything else
        // return without a tween.
        if (from < maxVerDegree && from > 0)
        {
            if (Math.Abs(from) > Math.Abs(from - maxVerDegree))
            {
                to = maxVerDegree;
            }
            else
            {
                to = 0;
            }
        }
        else if (from > (360 - maxVerDegree) && from < 360)
        {
            if (Math.Abs(from - (360 - maxVerDegree)) > Math.Abs(from - 360))
            {
                to = 360;
            }
            else
            {
                to = 360 - maxVerDegree;
            }
        }
        else
        {
            return;
        }
        var onupdate = new System.Action<iTween, object>((it, val) =>
        {
            earthVertObj.transform.localEulerAngles = new Vector3((float)val, earthVertObj.transform.localEulerAngles.y, earthVertObj.transform.localEulerAngles.z);
        });
        var oncomplete = new System.Action<iTween, object>((it, val) =>
        {
            this.iTweenEarthVertRotate = null;
            UpdateCurrentZone();
        });

        // The tween drives a value, and onupdate writes it into the X euler angle over 0.3
        // seconds. oncomplete then picks the facing zone for the new band.
        iTweenEarthVertRotate = iTween.ValueTo(base.gameObject, iTween.Hash("from", from,
                                                                     "to", to,
                                                                     "time", 0.3f,
                                                                     "onupdate", onupdate,
                                                                     "oncomplete", oncomplete));
    }

    /// <summary>
    /// A touch on the earth stops inertia at once. Both views then recompute the facing zone.
    /// </summary>
    void OnFingerDown(Int32 fingerIndex, Vector2 fingerPos)
    {
        if (SceneManager.CurrentScene.CurCamera == "earth")
        {
            RotateSpeed = 0;
            this.UpdateCurrentZone();
        }
        else if (SceneManager.CurrentScene.CurCamera == "zone")
        {
            this.UpdateCurrentZone();
        }
    }
    /// <summary>
    /// Stops inertia so the drag controls the earth directly.
    /// </summary>
    void EarthDragStart(Vector2 fingerPos, Vector2 delta)
    {
        if (SceneManager.CurrentScene.CurCamera == "earth")
        {
            RotateSpeed = 0;
        }
    }
    /// <summary>
    /// The horizontal delta rotates the earth, and lastDeltaRotY is kept so EarthDragEnd can turn
    /// it into inertia. The vertical tilt is clamped by band: at 25 with delta.y -20 the sum is 35,
    /// which becomes 30. At 0 with delta.y 10 the sum is -5, which Unity reads back as 355, so the
    /// next move uses the 330-360 branch.
    /// </summary>
    void EarthDragMove(Vector2 fingerPos, Vector2 delta)
    {
        var cam = Main.instance.CameraCtrl.ControledCamera.transform;
        if (SceneManager.CurrentScene.CurCamera == "earth")
        {
            this.lastDeltaRotY = -delta.x * rotateFactor;
            earthObj.Rotate(0, this.lastDeltaRotY, 0, Space.Self);

            //垂直方向调整
            this.lastDeltaRotX = -delta.y * rotateFactor;
            var vert = earthVertObj.transform.localEulerAngles.x + this.lastDeltaRotX;

            if (Mathf.RoundToInt(earthVertObj.transform.localEulerAngles.x) >= 0 && Mathf.RoundToInt(earthVertObj.transform.localEulerAngles.x) <= maxVerDegree)
            {
                if (vert > maxVerDegree)
                {
                    vert = maxVerDegree;
                }
                else if (vert < -maxVerDegree)
                {
                    vert = -maxVerDegree;
                }
            }
            else if (Mathf.RoundToInt(earthVertObj.transform.localEulerAngles.x) >= 330 && Mathf.RoundToInt(earthVertObj.transform.localEulerAngles.x) <= 360)
            {
                if (vert < (360 - maxVerDegree))
                {
                    vert = (360 - maxVerDegree);
                }
                else if (vert > 360)
                {
                    vert = 0;
                }
            }
            else
            {
                // Outside both bands only the horizontal rotation applies this frame.
                return;
            }
            earthVertObj.transform.localEulerAngles = new Vector3(vert, 0, 0);
        }
        else if (SceneManager.CurrentScene.CurCamera == "zone")
        {
            this.UpdateCurrentZone();
        }
    }
    //自由旋转时的zone切换
    ZonePos GetCurrentZonePos()
    {
        var degree = Mathf.RoundToInt(earthVertObj.transform.localEulerAngles.x);
        if (degree == 0)
        {
            return ZonePos.Center;
        }
        else if (degree == maxVerDegree)
        {
            return ZonePos.Up;
        }
        else if (degree == 360 - maxVerDegree)
        {
            return ZonePos.Down;
        }
        return ZonePos.Invalid;
    }
    /// <summary>
    /// Considers zone IDs 1 to maxZoneID that have a body and share the current tilt band. It picks
    /// the one whose anchor forward is closest to the camera forward. Under 20 degrees that zone is
    /// selected, for example a best of 15 selects it while a best of 25 gives -1.
    /// </summary>
    void UpdateCurrentZone()
    {
        var cam = Main.instance.CameraCtrl.ControledCamera.transform;
        var min = 360f;
        var minIndex = 0;
        for (var i = 1; i < zoneBodys.Length; i++)
        {
            if(i>DunData.maxZoneID)
            {
                continue;
            }
            var zoneBody = this.zoneBodys[i];
            if (!zoneBody)
            {
                continue;
            }
            if ((int)GetCurrentZonePos() != MonoSingleton<DunData>.instance.dictZoneID2Data[i].posIndex)
            {
                continue;
            }
            var anchor = zoneBody.Find("Anchor");
            var angle = Vector3.Angle(anchor.forward, cam.forward);
            if (angle < min)
            {
                min = angle;
                minIndex = i;
            }
        }
        if (min < 20f)
        {
            CurrentZone = minIndex;
        }
        else
        {
            CurrentZone = -1;
        }
    }

    /// <summary>
    /// The last frame's horizontal delta becomes the inertial speed after RotateSpeed's limits are
    /// applied. A delta.x of -30 at factor 0.5 gives 15 and keeps spinning, while -10 gives 5,
    /// which is dropped to 0.
    /// </summary>
    void EarthDragEnd(Vector2 fingerPos)
    {
        if (SceneManager.CurrentScene.CurCamera == "earth")
        {
            RotateSpeed = this.lastDeltaRotY;
            this.AutoRotateVert();
        }
    }

    Single lastDeltaRotY = 0.0f;
    Single lastDeltaRotX = 0.0f;
    private Single rotateSpeed;
    public Single rotateFactor = 0.5f;
    /// <summary>
    /// Speeds under speedMin become 0 and the rest are clamped to plus or minus speedMax. The
    /// component is enabled only for a nonzero speed, so FixedUpdate runs only while the earth has
    /// inertia.
    /// </summary>
    public float RotateSpeed
    {
        set
        {
            if (Mathf.Abs(value) < speedMin)
            {
                value = 0;
            }
            value = Mathf.Clamp(value, -speedMax, speedMax);

            rotateSpeed = value;

            lastSpeed = rotateSpeed;

            //地球上自由旋转的时候用FixedUpdate惯性算法
            if (rotateSpeed == 0)
            {
                base.enabled = false;
            }
            else
            {
                base.enabled = true;
            }

        }
    }

    public Single speedMax = 100;
    public Single speedMin = 10;
    private Single speedDrag = 1.0f;
    /// <summary>
    /// Rotates by degrees per second and decays each step by (1 - deltaTime * speedDrag). With
    /// Unity's default 0.02 fixed step and drag 1, the factor is 0.98, so 100 falls below 10 after
    /// about 114 steps. Below 10 the facing zone is updated every step, and below 2 the speed stops
    /// without disabling the component.
    /// </summary>
    void FixedUpdate()
    {
        if (Mathf.Abs(rotateSpeed) > 0)
        {
            earthObj.Rotate(0, rotateSpeed * Time.deltaTime, 0, Space.Self);
            rotateSpeed *= 1.0f - Time.deltaTime * speedDrag;
            if (Mathf.Abs(rotateSpeed) < 2.0f)
            {
                rotateSpeed = 0;
            }
            if (Mathf.Abs(rotateSpeed) < 10.0f)
            {
                UpdateCurrentZone();
            }
        }
    }

    /// <summary>
    /// Clears the callbacks handed to Main's camera control so they no longer point at this
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        RotateEnable = false;
        Main.instance.CameraCtrl.onTap = null;
    }

    /// <summary>
    /// Close runs first, releasing assets and listeners and nulling CurrentScene. UI windows are
    /// then closed and the battle starts for selDunID. The static selection stays for QuitBattle.
    /// </summary>
    public static void Fight()
    {
        try
        {
            MapScene.Close();
            UIManager.Instance().CloseWindow(WinID.UIMain);
            UIManager.Instance().CloseWindow(WinID.UILeague);

            UIManager.Instance().CloseAll();

            Main.instance.SetCurretStage(StageType.Battle, MapScene.selDunID);


            BattleScene.PVEEnter(MapScene.selDunID, () =>
            {
            });
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Flags live under the body's Anchor child. A missing flag is ignored.
    /// </summary>
    private void SetFlag(Transform parent, string flagName, bool active)
    {
        Transform flag = parent.FindChild(string.Format("Anchor/{0}", flagName));
        if (flag)
        {
            flag.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Only one Random flag is shown at a time: the previous one is hidden before the current
    /// random dungeon's zone gets its flag. Zone IDs beyond the body array show nothing.
    /// </summary>
    private void CheckRandomCopy()
    {
        try
        {
            if (lastRandomFlag && lastRandomFlag.activeSelf)
            {
                lastRandomFlag.SetActive(false);
            }
            var randomCopy = MonoSingleton<ActDataManager>.instance.randomCopy;
            if (randomCopy != null && randomCopy.CopyNum != 0)
            {
                DunItem dunItem;
                var data = MonoSingleton<DunData>.instance.dictDunID2Data;
                if (data != null && data.TryGetValue(randomCopy.CopyNum, out dunItem))
                {
                    if (dunItem.zoneID < zoneBodys.Length)
                    {
                        var zoneBody = zoneBodys[dunItem.zoneID];
                        if (zoneBody == null)
                        {
                            return;
                        }
                        var newFlag = zoneBody.FindChild("Anchor/Random");
                        if (newFlag != null)
                        {
                            lastRandomFlag = newFlag.gameObject;
                            lastRandomFlag.SetActive(true);
                        }
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// Remembered so the next check can hide it.
    /// </summary>
    GameObject lastRandomFlag;

    /// <summary>
    /// Runs only when isBackMapScene is set. The activity zone returns to the earth with the
    /// activity window. A newly opened zone shows the league and main windows, tip 37013, and the
    /// earth. Otherwise the last zone is reopened.
    /// </summary>
    public static void QuitBattle()
    {
        if (!isBackMapScene)
        {
            return;
        }
        if (MapScene.selZoneID == DunData.activeDunZonID)
        { //异象圣域           
            MapScene.OpenEarth();
            UIManager.Instance().OpenWindow(WinID.UIActivityDun);
        }
        else if(MapScene.isOpenNewZone)
        {
            UIManager.Instance().CloseAll();
            //打开联盟界面
            UIManager.Instance().OpenWindow(WinID.UILeague);
            // 显示战斗资源按钮
            UIManager.Instance().OpenWindow(WinID.UIMain);
            UITipManager.Instance().ShowTip(37013, null);

            OpenEarth();
        }
        else
        {
            OpenLastZone();
        }
    }
}
