/*
 * Controls one loaded game scene: its lifecycle, the placeholder assets that still need real
 * prefabs, background music, a blinking screen particle effect and the camera controllers it owns.
 * When Unity reports a level load, it records the scene name and default fog, loads every pending
 * asset and then tells SceneManager the scene is ready. Enter activates the scene and, once the
 * loading screen ends, shows the main camera controller and starts music and effects. Quit and
 * Unload reverse this, cancel timers and free pools and bundles. Camera switches and moves act on
 * the single main camera controller held by Main, and a "_Border" collider bounds where it may
 * look.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Module.Log;

public class Scene : MonoBehaviour
{
    /// <summary>
    /// 屏幕特效组件在random range内随机的可见的间隔
    /// </summary>
    [Tooltip("可见时间长(秒)")]
    public float VisibleDuration = 10f;

    /// <summary>
    /// 屏幕特效组件在random range内随机的不可见的间隔
    /// </summary>
    [Tooltip("不可见时间长(秒)")]
    public float InvisibleDuration = 5f;

    /// <summary>
    /// 屏幕特效组件随机间隔的取值范围
    /// </summary>
    [Tooltip("随机范围-/+(秒)")]
    public float RandomRange = 2f;

    /// <summary>
    /// 屏幕特效组件的节点名，需要在prefab中设置
    /// </summary>
    [Tooltip("粒子节点的名称 必须在场景设置子节点")]
    public string ParticleName = "Setting/Particle";

    /// <summary>
    /// 场景脚本设置的节点名 通常做了bgm和屏幕特效 需要在prefab中设置
    /// </summary>
    [Tooltip("设置节点的名称 必须在场景脚本子节点")]
    public string SettingName = "Setting";


    /// <summary>
    /// Position and angles of the effect node, captured the first time it is found.
    /// </summary>
    private Vector3 vfxWPos;
    private Vector3 vfxWEuler;
    private bool vfxVisible;
    private Transform screenVfx;
    private string curCamera;
    /// <summary>
    /// Last controller the main camera was aligned to, reused when AlignCameraCtrl is given none.
    /// </summary>
    private CameraControl lastController;
    private BaseAsset[] dynamicAssets;
    private bool destroyed;
    private Vector2 borderSize;
    private Collider border;

    protected readonly Dictionary<string, CameraControl> cameraCtrls = new Dictionary<string, CameraControl>();

    /// <summary>
    /// Starts true, so Quit before the first Enter does nothing. Enter clears it and Quit sets it
    /// back, which makes repeated Quit calls no-ops.
    /// </summary>
    private bool hasQuit = true;

    /// <summary>
    /// 设置屏幕特效消失或显示
    /// </summary>
    public bool VfxVisible
    {
        set
        {
            // Without an effect node the flag is forced to false whatever value is assigned, so
            // VfxVisible matches what is on screen.
            if (IsInvalidScreenVfx)
            {
                vfxVisible = false;
                return;
            }
            vfxVisible = value;
            ScreenVfx.gameObject.SetActive(value);
        }
        get { return vfxVisible; }
    }

    private Transform ScreenVfx
    {
        // Looked up lazily by path under this transform and cached; while no node exists, the
        // search repeats on each access.
        get
        {
            if (screenVfx == null)
            {
                screenVfx = transform.Find(ParticleName);
                if (screenVfx != null)
                {
                    vfxWPos = screenVfx.position;
                    vfxWEuler = screenVfx.eulerAngles;
                }
            }
            return screenVfx;
        }
    }

    /// <summary>
    /// 场景是否配置有效的屏幕特效组件
    /// </summary>
    public bool IsInvalidScreenVfx
    {
        get { return ScreenVfx == null; }
    }

    /// <summary>
    /// 附加屏幕特效至主摄像机下，如果场景未配置屏幕特效，该方法无效
    /// </summary>
    public void AttachVfxToCamera()
    {
        if (IsInvalidScreenVfx)
        {
            return;
        }
        // Assigning parent keeps the world rotation. The local position is then zeroed so the
        // effect sits at the camera controller's origin; StopScreenVfx moves it back under the
        // scene.
        ScreenVfx.transform.parent = Main.instance.CameraCtrl.transform;
        ScreenVfx.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 开启屏幕特效组件在visible/invisible持续时间下的交替显示，如果场景未配置屏幕特效，该方法无效
    /// </summary>
    public void LaunchScreenVfx()
    {
        if (IsInvalidScreenVfx)
        {
            return;
        }

        // Clearing the pending toggle first keeps a single timer chain when this is called again
        // from outside, as AlignCameraCtrl does on every alignment.
        CancelInvoke("LaunchScreenVfx");
        // With no hidden phase, the effect is simply shown and no timer is scheduled.
        if (InvisibleDuration <= 0 && VisibleDuration > 0)
        {
            VfxVisible = true;
            return;
        }

        VfxVisible = !VfxVisible;
        // After turning visible it waits the visible duration before the next toggle, and the
        // other way round. With 10/5 and range 2, the wait after showing is 8 to 12 seconds.
        var d = VfxVisible ? VisibleDuration : InvisibleDuration;
        d += UnityEngine.Random.Range(-RandomRange, RandomRange);
        Invoke("LaunchScreenVfx", d);
    }

    /// <summary>
    /// 停止屏幕特效组件在visible/invisible持续时间下的交替显示，
    /// 如果场景未配置屏幕特效或者正在飞入飞出场景，该方法无效
    /// </summary>
    public void StopScreenVfx()
    {
        if (IsInvalidScreenVfx)
        {
            return;
        }

        CancelInvoke("LaunchScreenVfx");
        VfxVisible = false;
        ScreenVfx.transform.parent = transform;
    }

    private static bool GetBGM(string sceneName, out string sound, out float volumn)
    {
        // Returns false, with an empty sound and zero volume, when Config is absent, the scene
        // name is not an integer id, or the SceneResource table has no such row. For a found row,
        // "10001" and 0.8 are passed to GetProperty as fallback values.
        sound = string.Empty;
        volumn = 0f;
        if (Config.Instance == null)
        {
            return false;
        }

        int sid;
        if (int.TryParse(sceneName, out sid))
        {
            var data = Config.Instance.GetRow(Config.Table.SceneResource, sid);
            if (data == null)
            {
                return false;
            }

            sound = data.GetProperty<string>(PID.Sound, "10001");
            volumn = data.GetProperty<float>(PID.Volumn, 0.8f);
            return true;
        }
        return false;
    }

    public AudioSource AudioBGM
    {
        get
        {
            // Reading this goes through Settings, which creates the settings node when it is
            // missing, so even a read can add a child. It returns the first AudioSource found
            // under that node.
            return Settings.gameObject.GetComponentInChildren<AudioSource>();
        }
    }

    public Transform Settings
    {
        get
        {
            // An empty child named SettingName is created and parented here when absent, so
            // callers always get a node.
            var t = transform.Find(SettingName);
            if (t == null)
            {
                GameObject go = new GameObject(SettingName);
                t = go.transform;
                t.parent = transform;
            }
            return t;
        }
    }

    /// <summary>
    /// 播放场景背景音乐，当场景没有配置音乐的时候，按权重选择音乐播放（读表）,场景首次进入播放， 之后切换摄像机不会重新播放
    /// </summary>
    public void PlayBGM()
    {
        // With no source yet, a child named after the table's sound id gets a new AudioSource,
        // which Utils.PlayBGM then plays at the table's volume.
        if (AudioBGM == null)
        {
            string sound;
            float volumn;
            if (!GetBGM(Name, out sound, out volumn))
            {
                if (AudioBGM != null)
                {
                    AudioBGM.mute = !MonoSingleton<HelperDataManager>.instance.MusicOn;
                    // 没有音乐表
                    AudioBGM.playOnAwake = true;
                    AudioBGM.loop = true;
                    AudioBGM.Play();
                }
                return;
            }

            GameObject go = new GameObject(sound);
            go.transform.parent = Settings;
            go.AddComponent<AudioSource>();
            Utils.PlayBGM(AudioBGM, "SoundBG1", sound, volumn);
            return;
        }
        // An existing source only has its mute synced to the music setting and is restarted only
        // if stopped, so calling this again on camera switches does not restart the track.
        AudioBGM.mute = !MonoSingleton<HelperDataManager>.instance.MusicOn;
        if (AudioBGM.isPlaying)
        {
            return;
        }
        AudioBGM.loop = true;
        AudioBGM.Play();
    }

    /// <summary>
    /// 停止场景背景音乐
    /// </summary>
    public void StopAudio()
    {
        if (AudioBGM == null)
        {
            return;
        }
        AudioBGM.Stop();
    }

    /// <summary>
    /// 设置是否配置了大雾
    /// </summary>
    public bool DefFog { get; private set; }

    /// <summary>
    /// 场景进入后对音频，视觉效果做处理
    /// </summary>
    public void StartSettings()
    {
        PlayBGM();
        AttachVfxToCamera();
    }

    /// <summary>
    /// 场中离开前对对音频，视觉效果做处理
    /// </summary>
    public void StopSettings()
    {
        StopAudio();
        StopScreenVfx();
    }

    public void UpdateSettings()
    {
        PlayBGM();
    }

    /// <summary>
    /// 获取场景中所有摄像机的控制器
    /// </summary>
    public Dictionary<string, CameraControl> CameraCtrls
    {
        get { return cameraCtrls; }
    }

    /// <summary>
    /// 查询场景中的某个相机是否是现在在场景中工作的摄像机
    /// </summary>
    public bool IsCurrentCamera(string camera)
    {
        // A null current camera never matches, so this is false before any camera is set.
        return CurCamera != null && CurCamera.Equals(camera);
    }

    /// <summary>
    /// 查询场景中的摄像机是否是当前的工作摄像机
    /// 这里将允许传进来一个cameras
    /// </summary>
    public bool IsInclusionCurrentCamera(params string[] cameras)
    {
        if (CurCamera == null)
        { return false; }
        for (int i = 0; i < cameras.Length; i++)
        {
            if (CurCamera.Equals(cameras[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 设置场景当前摄像机控制器
    /// </summary>
    public string CurCamera
    {
        get { return curCamera; }
        set
        {
            // Every controller is deactivated first. The main controller is aligned only when the
            // name is a key in cameraCtrls, but the name is stored either way, so an unknown name
            // still becomes CurCamera.
            SetCameraControllerActive(false);
            CameraControl target;
            if (cameraCtrls.TryGetValue(value, out target))
            {
                SetCurCamera(target);
            }
            curCamera = value;
        }
    }

    /// <summary>
    /// 设置当前摄像机控制器
    /// </summary>
    public void SetCurCamera(CameraControl cc)
    {
        AlignCameraCtrl(cc);
        SceneManager.instance.OnSwitched(false);
    }

    /// <summary>
    /// 激活/屏蔽场景下所有摄像机控制器
    /// </summary>
    private void SetCameraControllerActive(bool active)
    {
        // Null entries, such as destroyed controllers, are skipped.
        foreach (var item in cameraCtrls.Values)
        {
            if (item != null)
            {
                item.gameObject.SetActive(active);
            }
        }
    }

    public static void MoveMainCameraCtrlTo(CameraControl target, Action callback, float movingTime = 1f)
    {
        // Target values are read once here, so a target that moves during the tween is not
        // followed.
        var cc = Main.instance.CameraCtrl;
        var camCtrlT = cc.transform;
        var cam = cc.ControledCamera;
        var camT = cam.transform;

        var tcc = target.ControledCamera;
        float targetFOV = tcc.fieldOfView;
        var pos = tcc.transform.localPosition;
        var euler = target.transform.eulerAngles;

        Action<iTween, object> onComplete = (it, obj) =>
            {
                if (callback != null)
                {
                    callback();
                }
            };

        Action<iTween, object> onUpdate = (it, obj) =>
            {
                if (cam == null)
                {
                    return;
                }
                // Each frame lerps from the current value toward the target by the tween's growing
                // percentage. The camera's field of view and local position and the controller's
                // rotation therefore reach the target when the percentage hits 1.
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, targetFOV, it.Percentage);
                camT.localPosition = Vector3.Slerp(camT.localPosition, pos, it.Percentage);
                camCtrlT.rotation = Quaternion.Slerp(camCtrlT.rotation, Quaternion.Euler(euler), it.Percentage);
            };

        // Pending camera actions are interrupted before the tween takes over the controller's
        // position.
        CameraControl.InterruptActions();
        iTween.MoveTo(cc.gameObject, iTween.Hash(
            "position", target.transform.position,
            "time", movingTime,
            "onupdate", onUpdate,
            "oncomplete", onComplete
        ));
    }


    /// <summary>
    /// Moves only the controller's position; field of view, camera offset and rotation stay as they
    /// are.
    /// </summary>
    public void MoveMainCameraCtrlTo(Transform target, Action callback = null, float movingTime = 1f)
    {
        var cc = Main.instance.CameraCtrl;
        Action<iTween, object> onComplete = (it, obj) =>
            {
                if (callback != null)
                {
                    callback();
                }
            };
        CameraControl.InterruptActions();
        iTween.MoveTo(cc.gameObject, iTween.Hash(
            "position", target.position,
            "time", movingTime,
            "oncomplete", onComplete));
    }

    /// <summary>
    /// 主摄相机器立刻停止工作，从cameraControl处取得参数之后，根据这个参数瞬间变换位置
    /// </summary>
    public void AlignCameraCtrl(CameraControl cameraControl = null)
    {
        // A null argument falls back to the last controller used, and a non-null one becomes the
        // new last controller. With neither, it logs and returns.
        if (!cameraControl)
        {
            cameraControl = lastController;
        }
        else
        {
            lastController = cameraControl;
        }
        if (!cameraControl)
        {
            Main.Log("Clear lastController");
            return;
        }

        var cc = Main.instance.CameraCtrl;
        cc.AlignTo(cameraControl);
        // Each alignment restarts the effect timer, and because LaunchScreenVfx toggles
        // visibility, it also flips whether the effect is shown.
        LaunchScreenVfx();
    }

    /// <summary>
    /// 设置摄像机控制器的激活和屏蔽，如果reset为true，还会重置控制器
    /// </summary>
    public static void SetCameraController(bool active, bool reset = false)
    {
        CameraControl.InterruptActions();
        // Main.instance may be missing; then only an error is logged.
        var cc = Main.instance ? Main.instance.CameraCtrl : null;
        if (cc != null)
        {
            cc.Show = active;
            if (reset)
            {
                cc.Reset();
            }
        }
        else
        {
            Main.LogError("CameraControl is null");
        }
    }

    protected BaseAsset[] DynamicAssets
    {
        get
        {
            // Found once, on first access, and cached. GetComponentsInChildren without arguments
            // skips inactive objects, and assets added later are not picked up.
            if (dynamicAssets == null)
            {
                dynamicAssets = GetComponentsInChildren<BaseAsset>();
            }
            return dynamicAssets;
        }
    }

    private void OnLevelWasLoaded(int level)
    {
        // Name is set from SceneManager before UnLoadBundle uses it. The bundle is unloaded right
        // after the loads start, without waiting for them to finish.
        AutoQuitOnUnload = true;
        DefFog = RenderSettings.fog;
        Name = SceneManager.instance.LoadingScene;
        LoadStrategy(() =>
                     SceneManager.instance.OnSceneLoaded(this));
        ResourceMgr.Instance.UnLoadBundle(Name, false);
    }

    /// <summary>
    /// 场景完成具体加载的策略,完成场景上的动态资源装配
    /// </summary>
    protected virtual void LoadStrategy(VoidCallback cb = null)
    {
        LoadDynamicAssets(DynamicAssets, null, cb);
    }

    public static void LoadDynamicAssets(BaseAsset[] assets, Action<string> callback = null, VoidCallback onCompleted = null)
    {
        // With nothing to load, callback receives an empty string and onCompleted runs at once.
        if (assets == null || assets.Length == 0)
        {
            Main.Log("Dynamic assets is empty.");
            if (callback != null)
            {
                callback(string.Empty);
            }
            if (onCompleted != null)
            {
                onCompleted();
            }
            return;
        }

        var length = assets.Length;
        // 需要异步下载的动态资源数
        Action<string, int> action = (pkg, count) =>
            {
                if (callback != null)
                {
                    callback(pkg);
                }
                if (count == length && onCompleted != null)
                {
                    onCompleted();
                }
            };

        // loadedCount is shared by every closure and rises once per asset: immediately for names
        // without the underscore prefix, and in the load callback for the rest. onCompleted runs
        // when it equals the array length; with four assets, two pending, the two ready ones bring
        // it to 2 and the two loads bring it to 4.
        int loadedCount = 0;
        for (var i = 0; i < assets.Length; i++)
        {
            var asset = assets[i];
            // 没完成动态资源装配
            if (asset.name.StartsWith("_"))
            {
                asset.LoadAsset((pkg) => action(pkg, ++loadedCount));
            }
            else
            {
                action(asset.package, ++loadedCount);
            }
        }
    }

    /// <summary>
    /// 场景是否随loading界面的出现而自动关闭. 
    /// </summary>
    public bool AutoQuitOnUnload { get; protected set; }

    public string Name { get; private set; }

    /// <summary>
    /// 进入场景
    /// </summary>
    public void Enter()
    {
        // hasQuit is cleared first so that a later Quit runs its cleanup.
        hasQuit = false;
        CameraControl.InterruptActions();
        OnEnter();
    }

    protected virtual void OnEnter()
    {
        gameObject.SetActive(true);
        SceneManager.instance.OnSceneEnter(this);
        // Showing the camera controller and starting music and effects wait until the loading
        // process reports its end.
        SceneManager.instance.OnProcessLoadingEnd(() =>
            {
                SetCameraController(true);
                StartSettings();
            });
    }

    /// <summary>
    /// 退出场景  场景做退出处理
    /// </summary>
    public void Quit()
    {
        if (hasQuit)
        {
            return;
        }
        hasQuit = true;
        CameraControl.InterruptActions();

        // Cancels every pending Invoke on this component, including the effect toggle timer,
        // before the subclass hook runs.
        CancelInvoke();

        StopAllCoroutines();

        OnQuit();
    }

    protected virtual void OnQuit()
    {
        SetCameraController(false, true);
        DefaultCleanUp();
    }

    protected void DefaultCleanUp()
    {
        StopSettings();
        // Only the MyTeam and Common pools are destroyed here; the scene's own bundle is unloaded
        // by Name.
        ResourceMgr.Instance.DestroyPools(GamePoolType.MyTeam, GamePoolType.Common);
        ResourceMgr.Instance.UnLoadBundle(Name, false);
        ResourceMgr.Instance.UnLoadShareBundle();
        ResourceMgr.GCCollect();
    }

    public void Unload()
    {
        // The destroyed flag makes Unload run once; OnUnload runs before the GameObject is
        // destroyed.
        if (destroyed)
        {
            return;
        }

        destroyed = true;

        OnUnload();

        Destroy(gameObject);
    }

    protected virtual void OnUnload()
    {
        // Quit does nothing if the scene was already quit; the camera reset and cleanup below run
        // in either case.
        Quit();
        SetCameraController(false, true);
        DefaultCleanUp();
    }

    /// <summary>
    /// 场景边界半径
    /// </summary>
    public float BorderRadius { get; private set; }

    /// <summary>
    /// 场景边界作为边界限制
    /// </summary>
    public Collider Border
    {
        get
        {
            // Initialised lazily from this transform; while no border exists, each access searches
            // again.
            if (!border)
            {
                InitBorder(transform);
            }
            return border;
        }
    }

    public void InitBorder(Transform borderParent)
    {
        var borderTb = borderParent.Find("_Border");
        if (borderTb == null)
        {
            return;
        }
        border = borderTb.collider;
        if (border == null)
            return;

        // The inner half-extents are the collider's half-size minus 15 on x and z, and
        // BorderRadius is the smaller of them minus another 15. A 200 by 100 collider gives 85 and
        // 35 and a radius of 20. Non-positive sizes are logged but kept.
        borderSize.x = border.bounds.size.x / 2 - 15;
        borderSize.y = border.bounds.size.z / 2 - 15;
        if (borderSize.x <= 0 || borderSize.y <= 0)
        {
            Main.LogError("The border is too small for the scene. scene pan is invalid.");
        }
        BorderRadius = Mathf.Min(borderSize.x, borderSize.y) - 15;
    }

    /// <summary>
    /// 场景相机边界判断
    /// </summary>
    public bool CheckBorder(CameraControl cameraCtrl, out Vector3 offset)
    {
        offset = Vector3.zero;
        var border = Border;
        // A scene without a border never restricts the camera.
        if (border == null)
            return true;
        var camera = cameraCtrl.ControledCamera;
        RaycastHit hit;
        // A screen-centre ray that misses the border collider counts as out of bounds.
        if (!GetRaycastHit(camera, out hit))
            return false;
        var checkPoint = border.bounds.center - hit.point;
        checkPoint.y = 0;
        // The hit point must lie strictly inside the inner rectangle around the collider centre.
        // With the centre at the origin, inner sizes 85 and 35 and a hit at (10, 0, -40), the z
        // distance of 40 fails and offset stays zero.
        var inBorder = Math.Abs(checkPoint.x) < borderSize.x && Math.Abs(checkPoint.z) < borderSize.y;

        if (inBorder)
        {
            offset = hit.point - border.bounds.center;
            offset.y = 0;
        }
        return inBorder;
    }

    private bool GetRaycastHit(Camera camera, out RaycastHit hit)
    {
        var border = Border;
        var point = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 100);
        var ray = camera.ScreenPointToRay(point);
        // Only the border collider is tested, up to 20000 units along the ray.
        return border.Raycast(ray, out hit, 20000);
    }

    /// <summary>
    /// 确保cameraCtrl在场景边界防止摄像机观察到场景外
    /// </summary>
    public void FixCameraController(CameraControl cameraCtrl)
    {
        Vector3 offset;
        // The camera is moved only when CheckBorder fails, including when the centre ray misses
        // the border.
        if (CheckBorder(cameraCtrl, out offset))
        {
            return;
        }
        FixPosition(cameraCtrl);
    }

    private void FixPosition(CameraControl camControl)
    {
        // Works on Camera.main and projects viewport points at a depth equal to the camera's
        // height above the border.
        float zDif = Camera.main.transform.position.y - border.transform.position.y;
        Vector3 center = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, zDif));
        Vector3 original = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, zDif));
        Vector3 view = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, zDif));
        float ox = 0, oz = 0;
        // Given InitBorder, these margins each equal 15, the gap between the collider half-size
        // and the inner half-size.
        var borderSizeX = border.bounds.size.x / 2 - borderSize.x;
        var borderSizeZ = border.bounds.size.z / 2 - borderSize.y;
        // Offsets measure how far the view centre lies beyond the margin. With centre x 0 and view
        // x -20, ox becomes 5 and the controller moves 5 along +x. The z offset is subtracted, so
        // a view 30 past the centre on z gives oz 15 and moves the controller 15 toward -z.
        if (border.bounds.center.x - view.x > borderSizeX)
        {
            ox = border.bounds.center.x - view.x - borderSizeX;
        }
        if (view.z - border.bounds.center.z > borderSizeZ)
        {
            oz = view.z - border.bounds.center.z - borderSizeZ;
        }
        if (view.x - border.bounds.center.x > borderSizeX)
        {
            ox = -(view.x - border.bounds.center.x - borderSizeX);
        }
        if (border.bounds.center.z - view.z > borderSizeZ)
        {
            oz = -(border.bounds.center.z - view.z - borderSizeZ);
        }
        var camPos = camControl.transform.position;
        camControl.transform.position = new Vector3(camPos.x + ox, camPos.y, camPos.z - oz);
    }
}
