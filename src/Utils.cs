/*
 * Unity helpers plus a singleton component that runs delayed calls, repeats, cooldowns, effects
 * and heart-beat requests. Awake stores the component in Instance, resolves layer indices and
 * finds the gray shaders; Init must be called later to build the click effect. Update fires
 * expired realtime timers and, on each left mouse-up, shows the click effect and invokes
 * actionTouch, which the new-hero showcase uses to release itself. Repeat coroutines are keyed by
 * GameObject instance ID in repeatIDs, and the label count, countdown and counter helpers build on
 * them. Static helpers such as DelayCallRealTime and SetButtonColor go through Instance, so they
 * need Awake to have run. UnInit resets heart-beat state, stops coroutines and clears timers and
 * cooldowns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;

public class Utils : MonoBehaviour
{
    /// <summary>
    /// Sentinel for an unset coordinate. IsPosValid compares only the x component against it.
    /// </summary>
    public static readonly float InvalidFloat = -999999;
    public static readonly Vector3 InvalidPos = new Vector3(InvalidFloat, InvalidFloat, InvalidFloat);

    private const string kQualityTrans = "heroquality";
    private class NumAddEffectData
    {
        public string strKey;
        public int num;
        public Color col = Color.green;
    }

    /// <summary>
    /// DelayCallRealTime returns this value when it runs the callback at once or cannot issue an
    /// ID. CancelDelayCallRealTime ignores it.
    /// </summary>
    public const uint kInvalidTimerID = 0;
    /// <summary>
    /// One pending realtime timer. RealTime is an absolute realtimeSinceStartup deadline, not a
    /// duration. Callback is set to null on cancel so an entry already collected this frame does
    /// not fire.
    /// </summary>
    public class DelayCallback
    {
        public VoidCallback Callback;
        public float RealTime;
        public uint TimerID;
    }
    /// <summary>
    /// Shared static queue through which PlayNumAddEffect plays its pop-ups one after another
    /// rather than all at once.
    /// </summary>
    private static InvokeQueue playPopNumQueue = new InvokeQueue();

    /// <summary>
    /// A position counts as invalid whenever x equals InvalidFloat, whatever y and z hold.
    /// </summary>
    public static bool IsPosValid(Vector3 pos)
    {
        return pos.x != InvalidFloat;
    }

    /// <summary>
    /// Incremented before use, so the first issued ID is 1001 and an ID never equals
    /// kInvalidTimerID.
    /// </summary>
    private static uint TimerID = 1000;

    /// <summary>
    /// Assigned in Awake. Every static helper that goes through it needs that to have happened
    /// first.
    /// </summary>
    public static Utils Instance;

    public static int LayerObstacles;
    public static int LayerGround;
    public static int LayerGrid;
    public static int LayerInteract;
    public static int LayerBeauty;
    public static int LayerHero;
    public static int LayerGuide;
    public static int LayerUI;
    public static int LayerAlways;
    public static int LayerCollider;
    public static int LayerNewHero;
    public static int LayerHightlight;
    public static int LayerVFX;
    public static int LayerStoryMode;

    /// <summary>
    /// Indexed by the cast QualityType in the private SetModelQuality overload, which rejects
    /// values at or above QuanlityMaxNum before indexing.
    /// </summary>
    public static readonly Color[] kQualityColor =
    {
        Color.white, Color.white, Color.green, Color.blue, Color.magenta, new Color(1F, 0.38039216F, 0), Color.red
    };

    /// <summary>
    /// Font cache for FindUIFontByName, keyed by font name and shared by all callers because it is
    /// static.
    /// </summary>
    static readonly Dictionary<string, UIFont> dynamicFonts = new Dictionary<string, UIFont>();
    Shader clipUIShader;
    Shader uiShader;
    private float heroEffectLen = 0;
    public static Action OnHeroEffectPlayed;
    /// <summary>
    /// True while a new-hero showcase is on screen. Further hero IDs are queued in
    /// listPlayingHeroID until it ends.
    /// </summary>
    bool isPlayingFirstHeroEffect = false;
    /// <summary>
    /// Instance is set first so the init steps and any later static call can reach this component.
    /// </summary>
    void Awake()
    {
        Instance = this;
        InitLayers();
        InitGrayShader();
    }

    /// <summary>
    /// InitUIEffect is kept out of Awake because it reads Main.instance.UICamera, which must exist
    /// when Init is called.
    /// </summary>
    public void Init()
    {
        InitUIEffect();
    }

    /// <summary>
    /// LayerMask.NameToLayer returns -1 for a name not defined in the project, so a missing layer
    /// shows up as -1 here.
    /// </summary>
    static void InitLayers()
    {
        LayerObstacles = LayerMask.NameToLayer("Obstacles");
        LayerGrid = LayerMask.NameToLayer("layer_move_grid");
        LayerGround = LayerMask.NameToLayer("layer_scene_entity");
        LayerInteract = LayerMask.NameToLayer("interact");
        LayerBeauty = LayerMask.NameToLayer("beauty");
        LayerHero = LayerMask.NameToLayer("layer_hero");
        LayerGuide = LayerMask.NameToLayer("guide");
        LayerUI = LayerMask.NameToLayer("layer_ngui2d");
        LayerAlways = LayerMask.NameToLayer("UIAlways");
        LayerCollider = LayerMask.NameToLayer("collider");
        LayerNewHero = LayerMask.NameToLayer("newHero");
        LayerHightlight = LayerMask.NameToLayer("Hightlight");
        LayerVFX = LayerMask.NameToLayer("Vfx");
    }

    /// <summary>
    /// Recurses depth-first through every descendant. Enumerating a Transform includes inactive
    /// children, so inactive objects are changed too.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform trans = go.transform;
        foreach (Transform t in trans)
        {
            SetLayer(t.gameObject, layer);
        }
    }

    /// <summary>
    /// A null callback is ignored. The wait uses scaled time, and the coroutine runs on this
    /// component, so UnInit's StopAllCoroutines cancels it.
    /// </summary>
    public void DelayCall(float delay, VoidCallback callback)
    {
        if (callback == null) return;

        CallBack cb = new CallBack() { delay = delay, fn = callback };
        StartCoroutine(call(cb));
    }

    /// <summary>
    /// Wraps the Func so its return value is discarded and the same coroutine path can be used.
    /// </summary>
    public void DelayCall<T>(float delay, Func<T> callback)
    {
        if (callback == null) return;

        CallBack cb = new CallBack()
        {
            delay = delay,
            fn = () =>
            {
                callback();
            }
        };

        StartCoroutine(call(cb));
    }

    struct CallBack { public float delay; public VoidCallback fn; }
    /// <summary>
    /// A delay of zero or less still waits one frame, so the callback never runs inside the
    /// DelayCall call. Exceptions from the callback are caught and logged.
    /// </summary>
    IEnumerator call(CallBack cb)
    {
        if (cb.delay <= 0)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(cb.delay);
        }

        try
        {
            cb.fn();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Pending realtime timers in no particular order. Update scans the whole list every frame.
    /// </summary>
    List<DelayCallback> realtimeTimers = new List<DelayCallback>();
    /// <summary>
    /// Scratch list reused each frame. Expired entries are collected here first so callbacks can
    /// add or cancel timers without changing realtimeTimers while it is being enumerated.
    /// </summary>
    public readonly List<DelayCallback> expiredList = new List<DelayCallback>(10);

    /// <summary>
    /// Uses realtimeSinceStartup, so Time.timeScale has no effect on the delay. For example, a call
    /// at real time 10.0 with delay 3 stores 13.0, and the callback fires in the first Update where
    /// real time is at least 13.0.
    /// </summary>
    public static uint DelayCallRealTime(float delay, VoidCallback cb)
    {
        if (delay <= 0)
        {
            cb();
            return 0;
        }

        // Once the counter reaches uint.MaxValue no more timers are scheduled, and the callback is
        // not called.
        if (TimerID == uint.MaxValue)
            return 0;
        DelayCallback timer = new DelayCallback();
        timer.Callback = cb;
        timer.RealTime = Time.realtimeSinceStartup + delay;
        timer.TimerID = ++TimerID;
        Instance.realtimeTimers.Add(timer);
        return timer.TimerID;
    }

    /// <summary>
    /// The entry is found by ID with a linear scan. An unknown ID does nothing.
    /// </summary>
    public static void CancelDelayCallRealTime(uint timerID)
    {
        if (timerID == kInvalidTimerID)
        {
            return;
        }

        for (int i = 0; i < Instance.realtimeTimers.Count; ++i)
        {
            DelayCallback timer = Instance.realtimeTimers[i];
            if (timer.TimerID == timerID)
            {
                // Clearing the callback covers a timer already copied into expiredList by the
                // running Update, for example when another timer's callback cancels it in the same
                // frame.
                timer.Callback = null;
                Instance.realtimeTimers.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Collects first, then fires and removes each expired timer. A timer added by a callback
    /// during this pass is checked from the next frame on.
    /// </summary>
    void Update()
    {
        expiredList.Clear();
        foreach (var timer in realtimeTimers)
        {
            if ((Time.realtimeSinceStartup - timer.RealTime) >= 0f)
            {
                expiredList.Add(timer);
            }
        }

        foreach (var timer in expiredList)
        {
            if (timer.Callback != null)
            {
                timer.Callback();
            }
            realtimeTimers.Remove(timer);
        }
        expiredList.Clear();

        //方便查看客户端点击
        if (Input.GetMouseButtonUp(0))
        {
            // The click effect is shown before actionTouch runs, on every left button release.
            ShowMouseEffect();
            if (actionTouch != null)
            {
                actionTouch();
            }
        }
    }

    /// <summary>
    /// Keyed by the GameObject's instance ID, so only one repeat can run per object at a time; the
    /// value numbers the repeat, so a coroutine of a cancelled one stops when another has started.
    /// </summary>
    Dictionary<int, int> repeatIDs = new Dictionary<int, int>();
    /// <summary>
    /// Increases on every Repeat start, so a restarted repeat on the same object gets a different
    /// number from the one it replaced.
    /// </summary>
    int repeatSerial = 0;

    /// <summary>
    /// Only one repeat can run per object. A second call while one runs logs an error and is
    /// ignored. The first callback comes after one interval, not immediately.
    /// </summary>
    public void Repeat(GameObject obj, float interval, VoidCallback cb)
    {
        if (!obj)
            return;

        int instanceID = obj.GetInstanceID();
        if (repeatIDs.ContainsKey(instanceID))
        {
            Main.LogError(string.Format("repeat:{0} can't start again while running!", instanceID));
            return;
        }
        
		repeatIDs[instanceID] = ++repeatSerial;
        StartCoroutine(repeat(instanceID, interval, cb));
    }

    public void CancelRepeat(GameObject obj)
    {
        if (!obj)
            return;

        // Removing the key ends the coroutine when its current wait finishes, without another call.
        repeatIDs.Remove(obj.GetInstanceID());
    }

    /// <summary>
    /// True only if the object still has a repeat and it is the same start that the caller
    /// recorded.
    /// </summary>
    bool IsRepeatRunning(int ID, int serial)
    {
        int current;
        return repeatIDs.TryGetValue(ID, out current) && current == serial;
    }

    /// <summary>
    /// The serial is read before the first wait. For example, if a repeat with serial 5 is
    /// cancelled at 0.5 s and restarted with serial 6 at 0.7 s, the old coroutine wakes at 1.0 s,
    /// sees 6 and exits, so the callback is not called twice.
    /// </summary>
    IEnumerator repeat(int ID, float interval, VoidCallback cb)
    {
        int serial = repeatIDs[ID];
        while (repeatIDs.ContainsKey(ID))
        {
            yield return new WaitForSeconds(interval);
            if (!IsRepeatRunning(ID, serial))
                yield break;
            cb();
        }
    }

    /// <summary>
    /// Whole seconds since a fixed local-time origin, cast to int. Two calls in the same second
    /// return the same value.
    /// </summary>
    public static int GenID()
    {
        DateTime origin = new DateTime(2000, 1, 1);
        DateTime now = DateTime.Now;
        long span = now.Ticks - origin.Ticks;
        return (int)(new TimeSpan(span).TotalSeconds);
    }

    /// <summary>
    /// Returns an existing object found by name through GameObject.Find, which sees only active
    /// objects. Only a newly created object gets the requested components; an existing one is
    /// returned as it is.
    /// </summary>
    public static GameObject SafeCreate(string name, params Type[] compents)
    {
        if (string.IsNullOrEmpty(name))
            return null;

		GameObject ret = GameObject.Find(name);
		if (ret == null)
		{
			ret = new GameObject(name, compents);
			ret.name = name;
		}

        return ret;
    }

    /// <summary>
    /// Get-or-add: an existing component is returned, otherwise one is added. A null owner returns
    /// null.
    /// </summary>
    public static Component SafeGetComponent(GameObject owner, Type type)
    {
        if (owner == null)
            return null;

        Component ret = owner.GetComponent(type);
        if (ret == null)
            ret = owner.AddComponent(type);
        return ret;
    }

    public static T SafeGetComponent<T>(GameObject owner) where T : Component
    {
        if (owner == null)
            return null;

        T ret = owner.GetComponent<T>();
        if (ret == null)
            ret = owner.AddComponent<T>();
        return ret;
    }

    /// <summary>
    /// GetComponentsInChildren without the include-inactive flag covers target itself and its
    /// active descendants only.
    /// </summary>
    public static void SetWidgetColor(GameObject target, Color color)
    {
        UIWidget[] widgets = target.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            widget.color = color;
        }
    }

    /// <summary>
    /// Keeps each widget's RGB and replaces only the alpha channel.
    /// </summary>
    public static void SetWidgetAlpha(GameObject target, float alpha)
    {
        UIWidget[] widgets = target.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            Color color = widget.color;
            color.a = alpha;
            widget.color = color;
        }
    }

    /// <summary>
    /// Clickability changes only if the collider is a BoxCollider. Graying goes through
    /// SetButtonColor, which needs Instance.
    /// </summary>
    public static void SetButtonEanble(GameObject button, bool enable)
    {
        if (button == null)
            return;

        BoxCollider collider = button.collider as BoxCollider;
        if (collider)
            collider.enabled = enable;

        SetButtonColor(button, enable);
    }
    /// <summary>
    /// 按钮是否可按，这只能获取通过SetButtonEanble设置的值
    /// </summary>
    /// <param name="button"></param>
    /// <returns></returns>
    public static bool ButtonIsEnable(GameObject button)
    {
        // Reads any collider type, so it reflects SetButtonEanble only when the button's collider
        // is a BoxCollider.
        return button != null && button.collider != null && button.collider.enabled;
    }

    /// <summary>
    /// Hides by tinting the root sprite black and disabling the sprites of direct children. The
    /// button's GameObject stays active.
    /// </summary>
    public static void ShowButton(GameObject button, bool show)
    {
        if (button == null)
            return;

        BoxCollider collider = button.collider as BoxCollider;
        if (collider)
            collider.enabled = show;

        UISprite sprite = button.GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.color = show ? Color.white : Color.black;
        }

        foreach (Transform child in button.transform)
        {
            UISprite childSprite = child.GetComponent<UISprite>();
            if (childSprite)
                childSprite.enabled = show;
        }
    }

    /// <summary>
    /// Shader.Find returns null for a shader not included in the build. SetGray checks for that
    /// before using either shader.
    /// </summary>
    void InitGrayShader()
    {
        uiShader = Shader.Find("Unlit/Premultiplied Colored_Gray");
        clipUIShader = Shader.Find("Unlit/Premultiplied Colored_Gray (SoftClip)");
    }

    /// <summary>
    /// A gray material is made once per atlas and clip variant and then reused. Turning gray off
    /// only clears GrayMat. A sprite without an atlas is left unchanged.
    /// </summary>
    public void SetGray(UISprite sprite, bool enable)
    {
        if (!sprite)
            return;

        if (enable)
        {
            UIAtlas atlas = sprite.atlas;
            if (!atlas)
                return;

            // Whether the sprite's current shader name contains "Clip" decides both the cache and
            // the gray shader, so soft-clipped panels keep clipping.
            bool clip = sprite.material.shader.name.Contains("Clip");
            var grays = clip ? clipGrayMats : normalGrayMats;
            Material mat = null;
            // On a cache miss a new material with the atlas texture is created and stored. UnInit
            // does not clear these caches.
            if (!grays.TryGetValue(atlas, out mat))
            {
                Shader tmp = clip ? clipUIShader : uiShader;
                if (!tmp)
                {
                    Debug.LogWarning("gray shader: {0} is not exist!");
                    return;
                }

                mat = new Material(tmp);
                mat.mainTexture = atlas.spriteMaterial.mainTexture;

                grays[atlas] = mat;
            }

            sprite.GrayMat = mat;
        }
        else
        {
            sprite.GrayMat = null;
        }
    }

    /// <summary>
    /// Only the root sprite and direct children's sprites are grayed; grandchildren are not. enable
    /// false means gray.
    /// </summary>
    public static void SetButtonColor(GameObject button, bool enable)
    {
        if (button == null)
            return;

        UISprite sprite = button.GetComponent<UISprite>();
        if (sprite != null)
        {
            Instance.SetGray(sprite, !enable);
        }

        foreach (Transform child in button.transform)
        {
            UISprite childSprite = child.GetComponent<UISprite>();
            if (childSprite)
            {
                Instance.SetGray(childSprite, !enable);
            }
        }
    }

    /// <summary>
    /// The ray reaches at most 1000 units. The default mask of -1 hits all layers. The result is
    /// the GameObject of the hit collider, not of any parent.
    /// </summary>
    public static GameObject PickObject(Camera camera, Vector2 screenPos, int mask = -1)
    {
        Ray ray = camera.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, mask))
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Looks only on the hit collider's own GameObject and returns null when T is absent there.
    /// </summary>
    public static T PickComponent<T>(Camera camera, Vector2 screenPos, int mask) where T : Component
    {
        Ray ray = camera.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, mask))
        {
            return hit.collider.GetComponent<T>();
        }
        
        return null;
    }

    /// <summary>
    /// parent's descendant
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="camera"></param>
    /// <param name="screenPos"></param>
    /// <returns></returns>
    public static GameObject PickChild(Transform parent, Camera camera, Vector2 screenPos)
    {
        // Returns null when parent is inactive itself, without casting.
        if (!parent.gameObject.activeSelf)
            return null;

        // The cast has unlimited distance and uses the default layers. It returns the hit object
        // when it sits anywhere under parent; a hit on parent itself returns null.
        Ray ray = camera.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            GameObject go = hit.collider.gameObject;
            for (Transform trans = go.transform; trans.parent != null; trans = trans.parent)
            {
                if (trans.parent == parent)
                {
                    return go;
                }
            }
        }

        return null;
    }

    public static bool HasParent(Transform trans,string parName)
    {
        // Only strict ancestors are compared by name; trans itself is not checked.
        if (!trans) return false;
        for (var parent = trans.parent;parent;parent = parent.parent)
        {
            if(parent.name == parName)
                return true;
        }
        return false;
    }

    /// <summary>
    /// me's descendant
    /// </summary>
    /// <param name="me"></param>
    /// <param name="child"></param>
    /// <returns></returns>
    public static bool IsMyChild(Transform me, Transform child)
    {
        // Walks up from child, so me counts only as a strict ancestor. Passing the same transform
        // for both returns false.
        if (child == null)
            return false;

        for (; child.parent != null; child = child.parent)
        {
            if (child.parent == me)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only string input is examined; any other value, including a boxed bool, returns def. For
    /// example, "True" gives true through bool.TryParse, and "1" and "0" give true and false.
    /// </summary>
    public static bool ToBool(object val, bool def)
    {
        bool ret = def;
        if (val is string && !bool.TryParse((string)val, out ret))
        {
            if ((string)val == "1")
                ret = true;
            else if ((string)val == "0")
                ret = false;
        }
        return ret;
    }

    /// <summary>
    /// Strings are parsed with the invariant culture, so "1.5" works under any locale. A boxed
    /// float or int is converted; other types such as double return def.
    /// </summary>
    public static float ToFloat(object val, float def)
    {
        float ret = def;
        if (val is string)
        {
            float.TryParse((string)val, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ret);
        }
        else if (val is float || val is int)
        {
            ret = Convert.ToSingle(val);
        }

        return ret;
    }

    /// <summary>
    /// Strings are parsed with the current culture. Among non-string values only a boxed int is
    /// accepted.
    /// </summary>
    public static int ToInt(object val, int def)
    {
        int ret = def;
        if (val is string)
        {
            int.TryParse((string)val, out ret);
        }
        else if (val is int)
        {
            ret = (int)val;
        }
        return ret;
    }

    /// <summary>
    /// Strings are trimmed of leading and trailing spaces and underscores and parsed
    /// case-insensitively, so " _Fire_ " is parsed as "Fire". A failed parse keeps def. A failed
    /// cast logs a warning and keeps def.
    /// </summary>
    public static T ToEnum<T>(object val, T def)
    {
        T ret = def;
        if (val is string)
        {
            try
            {
                string tval = ((string)val).Trim(new char[] { ' ', '_' });
                ret = (T)System.Enum.Parse(typeof(T), tval, true);
            }
            catch (Exception)
            {
            }
        }
        else if (val is T || val is int) //enum
        {
            try
            {
                ret = (T)val;
            }
            catch (Exception)
            {
                Main.LogWarning(string.Format("invalid enum[{0}] value:{1}!", typeof(T), val));
            }
        }
        return ret;
    }

    /// <summary>
    /// Mask bits select units: 0x1000 days, 0x100 hours, 0x10 minutes, 0x01 seconds, each followed
    /// by a text looked up by ID. For example, 3725 s with mask 0x111 gives 1 hour, then 2 minutes
    /// with the fixed literal suffix, then 5 seconds.
    /// </summary>
    public static string FormatTime(int span, int accuracyMask) {
        if (span <= 0) return string.Empty;

        StringBuilder str = new StringBuilder(16);
        TimeSpan ts = new TimeSpan(0, 0, span);
        bool has = (accuracyMask & 0x1000) != 0;
        if (ts.Days > 0 && has) {
            str.AppendFormat("{0}{1}", ts.Days, Config.Instance.GetTextById(18012));
        }
        
        has = (accuracyMask & 0x100) != 0;
        if (ts.Hours > 0 && has) {
            if (ts.Days < 1) {
                str.AppendFormat("{0}{1}", ts.Hours, Config.Instance.GetTextById(18013));
            } else {
                str.AppendFormat("{0}{1}{2}", ts.Hours, Config.Instance.GetTextById(18013), "后免费");
            }
        }

        has = (accuracyMask & 0x10) != 0;
        // The test is >= 0, so zero minutes are still written when the bit is set and the span is
        // under one day.
        if (ts.Minutes >= 0 && has && ts.Days < 1) {
            str.AppendFormat("{0}{1}{2}", ts.Minutes, Config.Instance.GetTextById(18014), "后免费");
        }

        has = (accuracyMask & 0x01) != 0;
        if (ts.Seconds > 0 && has) {
            str.AppendFormat("{0}{1}", ts.Seconds, Config.Instance.GetTextById(18030));
        }
        return str.ToString();
    }

    /// <summary>
    /// Writes only the largest non-zero unit, plus one. For example, 3725 s is 1 h 2 m 5 s, so this
    /// gives "2" followed by the hour text.
    /// </summary>
    public static string FormatTime(int time)
    {
        if (time <= 0) return string.Empty;

        StringBuilder value = new StringBuilder(16);
        TimeSpan ts = new TimeSpan(0, 0, time);
        if (ts.Days > 0)
        {
            value.AppendFormat("{0}{1}", ts.Days + 1, Config.Instance.GetTextById(18012));
        }
        else if (ts.Hours > 0)
        {
            value.AppendFormat("{0}{1}", ts.Hours + 1, Config.Instance.GetTextById(18013));
        }
        else if (ts.Minutes > 0)
        {
            value.AppendFormat("{0}{1}", ts.Minutes + 1, Config.Instance.GetTextById(18014));
        }
        else if (ts.Seconds > 0)
        {
            value.AppendFormat("{0}{1}", ts.Seconds + 1, Config.Instance.GetTextById(18030));
        }
        return value.ToString();
    }

    /// <summary>
    /// Same rule as the single-argument overload except below one minute. With isExactSecond false,
    /// for example, 45 s shows "1" with the minute text instead of seconds.
    /// </summary>
    public static string FormatTime(int time, bool isExactSecond)
    {
        if (time <= 0) return string.Empty;

        StringBuilder value = new StringBuilder(16);
        TimeSpan ts = new TimeSpan(0, 0, time);
        if (ts.Days > 0)
        {
            value.AppendFormat("{0}{1}", ts.Days + 1, Config.Instance.GetTextById(18012));
        }
        else if (ts.Hours > 0)
        {
            value.AppendFormat("{0}{1}", ts.Hours + 1, Config.Instance.GetTextById(18013));
        }
        else if (ts.Minutes > 0)
        {
            value.AppendFormat("{0}{1}", ts.Minutes + 1, Config.Instance.GetTextById(18014));
        }
        else if (ts.Seconds > 0)
        {
            if (isExactSecond)
            {
                value.AppendFormat("{0}{1}", ts.Seconds + 1, Config.Instance.GetTextById(18030));
            }
            else
            {
                value.AppendFormat("{0}{1}", 1, Config.Instance.GetTextById(18014));
            }
            
        }
        return value.ToString();
    }

    /// <summary>
    /// Builds a slash path from me upward and stops before the first ancestor that has T. A T on me
    /// itself does not stop it. For example, Root(T)/Panel/Button gives "Panel/Button". With no
    /// such ancestor the topmost root is included.
    /// </summary>
    public static string GetPath<T>(Transform me) where T : Component
    {
        string name = me.name;
        T t = me.GetComponent<T>();
        while (me.parent)
        {
            me = me.parent;
            t = me.GetComponent<T>();
            if (!t)
            {
                name = string.Format("{0}/{1}", me.name, name);
            }
            else
            {
                break;
            }
        }

        return name;
    }

    /// <summary>
    /// If me has the component, only its name is returned. A leading "/" marks a path that reached
    /// the root with no matching ancestor, for example "/Root/Panel/Button".
    /// </summary>
    public static string SafeGetPath<ConditionType>(Transform me) where ConditionType : Component
    {
        if (me == null)
        {
            return string.Empty;
        }

        string name = me.name;
        if (me.GetComponent<ConditionType>() != null)
        {
            return name;
        }
        Transform parent = me.parent;
        while (parent != null)
        {
            if (parent.GetComponent<ConditionType>() != null)
            {
                break;
            }
            name = string.Format("{0}/{1}", parent.name, name);
            parent = parent.parent;
        }
        if (parent == null)
        {
            return string.Format("/{0}", name);
        }
        return name;
    }

    public static T GetComponentInParent<T>(Transform me) where T : Component
    {
        // The search starts at the parent, so a component on me itself is never returned. It
        // returns null when no ancestor has T.
        Transform node = me.parent;
        T type = null;
        while (node != null)
        {
            type = node.GetComponent(typeof(T)) as T;
            if (type != null)
            {
                return type;
            }
            node = node.parent;
        }
        return type;
    }

    public static T[] GetChildrenComponent<T>(Transform trans) where T : Component
    {
        // Direct children only, in sibling order. Children without T are skipped.
        int count = trans.childCount;
        List<T> lstComponent = new List<T>();

        for (int i = 0; i < count; i++)
        {
            T ret = trans.GetChild(i).GetComponent<T>();
            if (ret)
            {
                lstComponent.Add(ret);
            }
        }

        return lstComponent.ToArray();
    }

    public static Transform GetChild(Transform node, string name)
    {
        // Matches direct children by exact name and returns the first match, or null.
        foreach(Transform child in node)
        {
            if (child.name == name)
            {
                return child;
            }
        }
        return null;
    }

    public static T GetChild<T>(Transform node) where T : Component
    {
        // Returns T from the first direct child that has one, in sibling order.
        if (!node)
            return null;

        T ret = null;
        foreach (Transform child in node)
        {
            ret = child.GetComponent<T>();
            if (ret)
                break;
        }
        return ret;
    }

    public static T GetChild<T>(Transform node, string name) where T : Component
    {
        // Transform.Find accepts a relative path such as "a/b" below node.
        Transform child = node.Find(name);
        if (!child)
            return null;
        return child.GetComponent<T>();
    }

    public static GameObject GetChildObj(Transform node, string name)
    {
        Transform child = node.Find(name);
        if (!child)
            return null;
        return child.gameObject;
    }

    /// <summary>
    /// Depth-first preorder search that includes node itself and returns the first transform with
    /// the name.
    /// </summary>
    public static Transform FindNode(Transform node,string name)
    {
        if (node.name == name) {
            return node;
        }
        foreach(Transform child in node) {
            Transform nodeTrans = FindNode(child,name);
            if (nodeTrans != null && nodeTrans.name == name) {
                return nodeTrans;
            }
        }
        return null;
    }

    /// <summary>
    /// Needs at least one child, because the first child is used as the template. Growing clones
    /// the first child; shrinking removes children from the end.
    /// </summary>
    public static void CopyFixNumChild(Transform parent, int targetCount)
    {
        //复制第一个节点
        Transform first = parent.GetChild(0);
        //变多
        int offset = targetCount - parent.childCount;
        if (offset > 0)
        {
            for (int i = 0; i < offset; i++)
            {
                // Clones start at the template's world position and rotation, and the template's
                // local scale is copied after reparenting.
                Transform child = GameObject.Instantiate(first, first.position, first.rotation) as Transform;
                child.parent = parent;
                child.localScale = first.localScale;
            }
        }
        //变少
        else
        {
            // The last children are collected before any are removed, so the indices stay valid.
            // For example, 5 children with a target of 3 give an offset of -2, and indices 4 and 3
            // are removed.
            ArrayList removeList = new ArrayList();
            for (int i = 0; i < -offset; i++)
            {
                Transform child = parent.GetChild(parent.childCount - 1 - i);
                if (child)
                {
                    removeList.Add(child);
                }
            }
            foreach (Transform removeChild in removeList)
            {
                // Detaching first makes childCount drop at once, because Destroy only takes effect
                // at the end of the frame.
                removeChild.parent = null;
                GameObject.Destroy(removeChild.gameObject);
            }

        }

    }

    /// <summary>
    /// Requires exactly count arguments, no more and no fewer, and logs an error otherwise.
    /// </summary>
    public static bool CheckParam(object[] args, int count)
    {
        if (args.Length != count)
        {
            Main.LogError(string.Format("param invalid, must have {0} arguments!", count));
            return false;
        }

        return true;
    }

    public static void SetLabel(UILabel label, string text)
    {
        if (!label)
            return;

        // The label is disabled for null or empty text and enabled otherwise.
        label.enabled = !string.IsNullOrEmpty(text);
        label.text = text;
    }

    /// <summary>
    /// Cached fonts are reused. A cached entry whose font was destroyed compares equal to null, so
    /// the font is loaded again from "Fonts/" plus the name. Only non-null results are cached.
    /// </summary>
    public static UIFont FindUIFontByName(string strFontName)
    {
        if (string.IsNullOrEmpty(strFontName))
        {
            return null;
        }
        UIFont findFont;
        if (dynamicFonts.TryGetValue(strFontName, out findFont) && findFont != null)
        {
            return findFont;
        }
        findFont = Resources.Load<GameObject>("Fonts/" + strFontName).GetComponent<UIFont>();
        if (findFont == null)
        {
            Main.LogError("Missing Fonts : Fonts/{0}", strFontName);
        }
        else
        {
            dynamicFonts[strFontName] = findFont;
        }
        return findFont;
    }

    static void ResetParticleSystem(GameObject go)
    {
        // Passing true includes inactive particle systems, and Clear(true) also clears their child
        // systems.
        ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>(true);
        if (pss == null)
            return;

        foreach (ParticleSystem ps in pss)
        {
            if (ps)
                ps.Clear(true);
        }
    }

    /// <summary>
    /// The clip loads through a ResourceMgr callback. Volume is clamped to 0..1, mute follows the
    /// SoundOn setting, and Play is called only if the source is not already playing.
    /// </summary>
    public static void PlaySound(AudioSource audioSrc, string pkgName, string soundName, float volumn = 1f, bool loop = false)
    {
        if (!audioSrc)
            return;

        ResourceMgr.Instance.GetResource(pkgName, soundName, ret =>
        {
            // Each time a sound from the "SoundBG1" package returns, that bundle is unloaded
            // before the clip is used.
            if (pkgName.Equals("SoundBG1"))
                ResourceMgr.Instance.UnLoadBundle("SoundBG1");
            // The source is checked again because it may have been destroyed while the clip was
            // loading.
            if (!audioSrc)
                return;

            AudioClip clip = ret as AudioClip;
            if (clip == null)
            {
                Main.LogWarning("Missing AudioClip : {0} - {1}", pkgName, soundName);
                return;
            }

            audioSrc.enabled = true;
            audioSrc.clip = clip;
            audioSrc.volume = Mathf.Clamp(volumn, 0f, 1f);
            audioSrc.loop = loop;
            audioSrc.mute = !HelperDataManager.instance.SoundOn;

            if (!audioSrc.isPlaying)
                audioSrc.Play();
        });
    }

    public static void PlayBGM(AudioSource audioSrc, string packageName, string sound, float volumn = 1f)
    {
        // Whitespace-only names are skipped. Background music is always played looping.
        if (string.IsNullOrEmpty(sound.Trim()))
        {
            return;
        }
        PlaySound(audioSrc, packageName, sound, volumn, true);
    }

    public static void PlayEffectSound(AudioSource audioSrc, string packageName, string sound = "@", float volumn = 1f)
    {
        if (string.IsNullOrEmpty(sound.Trim()))
        {
            return;
        }
        PlaySound(audioSrc, packageName, sound, volumn);
    }

    public void LoadPrefabAsset(GameObject target, VoidCallback cb)
    {
        // With no target the callback runs at once, so callers always get it.
        if (!target)
        {
            cb();
            return;
        }

        PrefabAsset.LoadAssets(
            target.GetComponentsInChildren<PrefabAsset>(),
            cb);
    }

    public static void DynamicSetNum(UILabel label, Vector3 textSize, int now, int value, float duration = 2f, int step = 10, int targetIndex = 0, string separator = "", VoidCallback cb = null)
    {
        try
        {
            // Nothing happens when the label already shows the target value. In that case cb is
            // not called.
            if (!label || label.text == value.ToString())
                return;

            GameObject go = Resources.Load<GameObject>("Prefab/SeqSetNum");
            go = GameObject.Instantiate(go) as GameObject;
            go.transform.parent = Main.instance.transform;

            USSequencer seq = go.GetComponent<USSequencer>();

            // The first timeline container of the sequencer prefab is pointed at the label. When
            // playback finishes, the label's scale is restored to textSize, cb runs and the
            // temporary object is destroyed.
            seq.TimelineContainers[0].AffectedObject = label.transform;
            NGUIDigitalJumping numberJumping = go.GetComponentInChildren<NGUIDigitalJumping>();
            numberJumping.Duration = duration;
            numberJumping.From = now;
            numberJumping.To = value;
            numberJumping.Step = step;
            numberJumping.TargetIndex = targetIndex;
            numberJumping.Separator = separator;
            seq.PlaybackFinished = delegate()
            {
                if (label)
                {
                    label.transform.localScale = textSize;
                }
                if (cb != null)
                {
                    cb();
                }
                GameObject.Destroy(go);
            };

            seq.Play();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// 设置模型顶点颜色
    /// </summary>
    /// <param name="mesh"></param>
    /// <param name="color"></param>
    public static void SetVertexColor(Mesh mesh, Color color)
    {
        // One color per vertex, so the color array length matches the vertex count.
        if (!mesh)
            return;

        Vector3[] vertexs = mesh.vertices;
        Color[] cs = new Color[vertexs.Length];
        for (int i = 0; i < vertexs.Length; ++i)
        {
            cs[i] = color;
        }

        mesh.colors = cs;
    }

    /// <summary>
    /// Compares names as integers, so "10" sorts after "9", which string order would not do. Null
    /// transforms sort first.
    /// </summary>
    public static int IntTransformNameComparor(Transform x, Transform y)
    {
        //判空
        if (x == null && y == null)
        {
            return 0;
        }
        if (x == null)
        {
            return -1;
        }
        if (y == null)
        {
            return 1;
        }

        int xint;
        if (!int.TryParse(x.name, out xint))
        {
            return -1;
        }
        int yint;
        if (!int.TryParse(y.name, out yint))
        {
            return -1;
        }

        return xint.CompareTo(yint);
    }

    public static void SetLabel(UILabel label, int from, int to, int step, float time = 2, VoidCallback callback = null)
    {
        if (label)
        {
            // Integer division. For example, from 0 to 100 with step 3 gives an interval of 33,
            // and a tick comes every time/3 seconds. The ticks show 0 and 33, and on the third
            // tick the label is overwritten with "100", the repeat is cancelled and the callback
            // runs.
            int interval = (to - from) / step;
            int curStep = 0;
            VoidCallback chp = () =>
            {
                label.text = Convert.ToString(interval * curStep + from);

                if ((curStep = curStep + 1) >= step)
                {
                    label.text = to.ToString();
                    Utils.Instance.CancelRepeat(label.gameObject);
                    if (callback != null)
                        callback();
                }
            };
            // Uses the label object's repeat slot, so if another repeat already runs there, Repeat
            // logs an error and the animation does not start.
            Instance.Repeat(label.gameObject, time / step, chp);
        }
    }

    Dictionary<UIAtlas, Material> clipGrayMats = new Dictionary<UIAtlas, Material>();
    Dictionary<UIAtlas, Material> normalGrayMats = new Dictionary<UIAtlas, Material>();
    /// <summary>
    /// Start time of the current cooldown for each GameObject instance ID, measured in
    /// realtimeSinceStartup.
    /// </summary>
    Dictionary<int, float> cdStartTimes = new Dictionary<int, float>();

    /// <summary>
    /// realtimeSinceStartup
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="cdTime"></param>
    /// <returns></returns>
    public bool CheckCDTime(GameObject obj, float cdTime = 2f, bool showTip = false)
    {
        // The first call for an object passes and starts the window. Later calls pass only after
        // cdTime real seconds, and passing restarts the window. For example, with 2 s, calls at 0,
        // 1 and 2.5 return true, false, true. A blocked call does not reset the window.
        if (!obj || cdTime <= 0)
            return true;

        int instanceID = obj.GetInstanceID();
        float startTime = 0;
        if (!cdStartTimes.TryGetValue(instanceID, out startTime))
        {
            startTime = Time.realtimeSinceStartup;
            cdStartTimes[instanceID] = startTime;
            return true;
        }

        float diff = Time.realtimeSinceStartup - startTime;
        if (diff >= cdTime)
        {
            cdStartTimes[instanceID] = Time.realtimeSinceStartup;
            return true;
        }

        if (showTip)
            UITipManager.Instance().ShowTip(12);

        return false;
    }

    /// <summary>
    /// Cooldown state lives in a CDTime component added on the first call, with graying enabled.
    /// That first call passes and records the cooldown.
    /// </summary>
    public static bool CheckCDWithGray(GameObject obj, float cdTime = 2f, bool showTip = false)
    {
        if (!obj || cdTime <= 0)
            return true;

        CDTime cd = obj.GetComponent<CDTime>();
        if (!cd)
        {
            cd = obj.AddComponent<CDTime>();
            cd.GrayColor = true;
			cd.Record(cdTime);
            return true;
        }

        if (cd.IsInCD)
        {
            if (showTip)
                UITipManager.Instance().ShowTip(12);
            return false;
        }
        else
        {
			cd.Record(cdTime);
            return true;
        }
    }

    public static void StopCDWithGray(GameObject obj)
    {
        CDTime cd = obj.GetComponent<CDTime>();
        if (cd)
        {
            cd.StopCD();
        }
    }


    public static void SetModelQuality(Model model, QualityType qualityType)
    {
        if (!model)
        {
            Main.LogError("Model is null.");
            return;
        }

        // A child named kQualityTrans that already exists is reused. Otherwise the effect is
        // spawned asynchronously, renamed so later calls find it, tinted and moved to the hero
        // layer.
        Transform quality = model.transform.FindChild(kQualityTrans);
        if (quality)
        {
            SetModelQuality(quality, qualityType);
        }
        else
        {
            Magic.PlayMagic(kQualityTrans, "@", model.transform
                , GamePoolType.Common, 0.0f, null, (GameObject magic) =>
                {
                    if (magic)
                    {
                        magic.name = kQualityTrans;
                        SetModelQuality(magic.transform, qualityType);
                        SetLayer(magic, LayerHero);
                    }
                    else
                    {
                        Main.LogError("Magic is null.");
                    }
                }
            );
        }
    }

    private static void SetModelQuality(Transform quality, QualityType qualityType)
    {
        if (!quality)
        {
            Main.LogError("Transform is null.");
            return;
        }
        if ((int)qualityType >= (int)QualityType.QuanlityMaxNum)
        {
            Main.LogError("QualityType is error.");
            return;
        }

        // The tinted renderer is a second child with the same name under the quality effect.
        // Reading Renderer.material gives this renderer its own material instance, so the tint
        // does not reach other objects.
        Transform t = quality.Find(kQualityTrans);
        if (t == null)
        {
            Main.LogError("Transform : {0} is null.", kQualityTrans);
            return;
        }

        Renderer meshRenderer = t.GetComponent<MeshRenderer>();
        Color color = kQualityColor[(int)qualityType];
        meshRenderer.material.SetColor("_TintColor", color);
    }

    /// <summary>
    /// Shares the repeat slot of the other Repeat overload. The first callback comes after
    /// doAfterTime, and later ones every interval.
    /// </summary>
    public void Repeat(GameObject obj, float interval, VoidCallback cb, float doAfterTime)
    {
        if (!obj)
            return;

        int instanceID = obj.GetInstanceID();
        if (repeatIDs.ContainsKey(instanceID))
        {
            Main.LogError(string.Format("repeat:{0} can't start again while running!", instanceID));
            return;
        }

        repeatIDs[instanceID] = ++repeatSerial;
        StartCoroutine(repeat(instanceID, interval, cb, doAfterTime));
    }

    IEnumerator repeat(int ID, float interval, VoidCallback cb, float doAfterTime)
    {
        int serial = repeatIDs[ID];
        yield return new WaitForSeconds(doAfterTime);
        // The serial check after the initial wait stops a repeat that was cancelled or replaced
        // during the delay.
        if (!IsRepeatRunning(ID, serial))
            yield break;

        cb();
        while (repeatIDs.ContainsKey(ID))
        {
            yield return new WaitForSeconds(interval);
            if (!IsRepeatRunning(ID, serial))
                yield break;
            cb();
        }
    }

    /// <summary>
    /// len holds the remaining seconds and CutdownTime decreases it, so a caller that keeps the
    /// object sees the current value.
    /// </summary>
    public class CDTimer
    {
        public double len;
        public int interval;
    }

    public void CutdownTime(GameObject obj, int cutdownLen, int updateInterval,
            Action<int, string> onUpdate, VoidCallback onTimeUp = null)
    {
        CDTimer cdTimer = new CDTimer() { len = cutdownLen, interval = updateInterval };
        CutdownTime(obj, cdTimer, onUpdate, onTimeUp);
    }

    public static double GetSpanSeconds()
    {
        // Only differences between two readings are used, so the origin value does not affect
        // countdowns.
        return (DateTime.Now - CGameTimer.originTime_).TotalSeconds;
    }

    public void CutdownTime(GameObject obj, CDTimer timer,
        Action<int, string> onUpdate, VoidCallback onTimeUp = null)
    {
        // Invalid arguments are logged and onTimeUp runs at once, so callers still get their
        // finish callback.
        if (timer == null || timer.interval <= 0 || timer.len < timer.interval)
        {
            Main.LogError("Args not available");
            if (onTimeUp != null)
                onTimeUp();
            return;
        }

        double startSpanSecs = GetSpanSeconds();
        // Each tick subtracts the wall-clock time that actually passed rather than interval, so a
        // stalled frame catches up. For example, len 10 with interval 1 drops to about 9 on the
        // first tick. onUpdate gets the truncated int, and once len is 0 or less onTimeUp runs and
        // the repeat is cancelled.
        Repeat(obj, timer.interval, () =>
            {
                double newSpanSecs = GetSpanSeconds();
                timer.len -= (newSpanSecs - startSpanSecs);
                startSpanSecs = newSpanSecs;

                string text = GetFormatTime((int)timer.len);
                if (onUpdate != null)
                    onUpdate((int)timer.len, text);

                if (timer.len <= 0)
                {
                    if (onTimeUp != null)
                        onTimeUp();
                    CancelRepeat(obj);
                }
            }
        );
    }

    public void TimerCounter(GameObject obj, int cutdownLen, int updateInterval,
        Action<int, string> onUpdate, bool isPause = false)
    {
        int leftTime = cutdownLen;
        // Counts up from cutdownLen by updateInterval each tick rather than by measured time. With
        // isPause true, the repeat is cancelled after its first tick.
        Repeat(obj, updateInterval, () =>
            {
                leftTime += updateInterval;
                if (leftTime >= int.MaxValue)
                    leftTime = int.MaxValue;

                string text = GetFormatTime(leftTime);
                if (onUpdate != null)
                    onUpdate(leftTime, text);

                if (isPause)
                    CancelRepeat(obj);
            }
        );
    }

    public static string GetFormatTime(int seconds)
    {
        // Hours come from TotalHours and do not wrap at a day, so 90061 s formats as "25:01:01".
        TimeSpan ts = new TimeSpan(0, 0, 0, seconds);

        return string.Format("{0:D2}:{1:D2}:{2:D2}",
            (int)ts.TotalHours, ts.Minutes, ts.Seconds);
    }

    public static void PlayAttackAnim(Model model)
    {
        if (model == null)
            return;
        // Runs as a coroutine on Instance, so UnInit's StopAllCoroutines can cancel it before the
        // 0.2 s scaled-time delay ends.
        Instance.StartCoroutine(DoTest(model));
    }

    static IEnumerator DoTest(Model model)
    {
        yield return new WaitForSeconds(0.2f);
        SequencerPlay.PlaySysSeq("SeqAttack",  model.transform, null, null, null, false);
    }

    private RequirementsVerify validator;

    /// <summary>
    /// Gets or adds the component on this GameObject on first access and caches it. UnInit clears
    /// it through this property.
    /// </summary>
    public RequirementsVerify Validator
    {
        get
        {
            if (validator == null)
            {
                validator = gameObject.GetComponent<RequirementsVerify>();
                if (validator == null)
                {
                    validator = gameObject.AddComponent<RequirementsVerify>();
                }
            }
            return validator;
        }
    }
    
    /// <summary>
    /// Invoked on every left mouse-up from Update. The new-hero showcase adds a handler here that
    /// releases it on the next click.
    /// </summary>
    public System.Action actionTouch;
    
    public static void PlayNumAddEffect(string strKey, int newCount, int OldCount = 0, bool showMinus = false)
    {
        // No pop-up is shown in the Battle or Login stage, while a loading screen is visible, when
        // the value is unchanged, or on a decrease unless showMinus is set.
        if (Main.instance.CurStage == StageType.Battle || Main.instance.CurStage == StageType.Login)
        {
            //这种情况下收到的数值变化是历史数据的变化 不播
            return;
        }

        if (UILoading.Instance != null && UILoading.Instance.gameObject.activeSelf)
        {
            return;
        }

        if (UISceneLoading.Instance != null && UISceneLoading.Instance.Display)
        {
            return;
        }

        if (newCount == OldCount)
        {
            return;
        }
        if (newCount < OldCount && !showMinus)
        {
            return;
        }

        NumAddEffectData pData = new NumAddEffectData();
        pData.strKey = strKey;
        if (newCount < OldCount)
        {
            pData.col = Color.red;
        }
        else
        {
            pData.col = Color.green;
        }
        // For example, old 100 and new 130 show "key + 30" in green. With showMinus, old 130 and
        // new 100 show "key-30" in red, because the negative number prints its own minus sign.
        pData.num = newCount - OldCount;


        // Each pop-up is a new prefab instance placed under the UI root at z -500. It destroys
        // itself when its sequence finishes.
        playPopNumQueue.Play(pData, (object outData) =>
        {
            NumAddEffectData tmpData = (NumAddEffectData)outData;
            GameObject go = Resources.Load<GameObject>("Prefab/SeqPopUpTip");
            go = GameObject.Instantiate(go) as GameObject;
            go.transform.parent = UIManager.Instance().transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, 0, -500);

            USSequencer seq = go.GetComponent<USSequencer>();

            UILabel strkey = go.transform.Find("PopUpTip/Tips").GetComponent<UILabel>();
            if (tmpData.num >= 0)
            {
                strkey.text = tmpData.strKey + " + " + tmpData.num.ToString();
            }
            else
            {
                strkey.text = tmpData.strKey + tmpData.num.ToString();
            }
            strkey.color = tmpData.col;
            seq.PlaybackFinished = delegate()
            {
                GameObject.Destroy(go);
            };

            seq.Play();
        });
    }

    float GetPlayNewHeroEffectLen()
    {
        GameObject go = Resources.Load<GameObject>("Prefab/SeqGetHeroFirst");
        go = GameObject.Instantiate(go) as GameObject;
        go.transform.parent = Main.instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, 0);

        USSequencer seq = go.GetComponent<USSequencer>();
        GameObject.DestroyImmediate(go);

        return seq.Duration;
    }

    /// <summary>
    /// Hero IDs waiting for the showcase, played first in, first out.
    /// </summary>
    private List<int> listPlayingHeroID = new List<int>();
    /// <summary>
    /// Only heroes whose template Type is 0 are shown. The first one starts at once and later ones
    /// wait in listPlayingHeroID.
    /// </summary>
    public void PlayNewHeroEffect(int heroID)
    {

        int templateID = BagGoods.GetTemplateIDByID(heroID);
        int type = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Type);
        //神格类型 是主角  不需要演
        if (type != 0)
        {
            return;
        }

        if (isPlayingFirstHeroEffect)
        {
            listPlayingHeroID.Add(heroID);
        }
        else
        {
            isPlayingFirstHeroEffect = true;
            DoPlayNewHeroEffect(heroID);
        }
    }
    /// <summary>
    /// Copies the local pose of the Target placeholder, fills in the name with a quality color
    /// prefix and the description, and sets the PlaySeq input lock before the model loads
    /// asynchronously from the pool.
    /// </summary>
    void DoPlayNewHeroEffect(int heroID)
    {
        GameObject go = Resources.Load<GameObject>("Prefab/SeqGetHeroFirst");
        go = GameObject.Instantiate(go) as GameObject;
        go.transform.parent = Main.instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, 0);

        USSequencer seq = go.GetComponent<USSequencer>();
        Transform target = go.transform.Find("Hero/Target");
        Vector3 targetPos = target.localPosition;
        Vector3 targetScale = target.localScale;
        Vector3 targetRotation = target.localEulerAngles;
        Transform targetParent = go.transform.Find("Hero");


        int templateID = BagGoods.GetTemplateIDByID(heroID);
        string resource = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Resource).ToString();
        string package = ResourceMgr.Instance.GetLoadResourcePkg(resource, "replaceModel");

        UILabel heroName = go.transform.Find("Hero/HeroName/label").GetComponent<UILabel>();
        UILabel heroDesc = go.transform.Find("Hero/HeroDesc/label").GetComponent<UILabel>();

        int textId = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Name);
        heroName.text = BagGoods.GetColorTextOfQualityType(BagGoods.GetQualityTypeByID(heroID)) + Config.instance.GetTextById(textId);
        heroDesc.text = GetHeroMatDesc(templateID);

        Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, true);
        ResourceMgr.Instance.SpawnByPool(package, "@", (GameObject model) =>
        {
            // If the model fails to load, the prefab is destroyed, the lock is lifted and the next
            // queued hero starts, so one failure does not stall the queue.
            if (!model)
            {
                Main.LogError(string.Format("create model{0} failed!", templateID));
                GameObject.Destroy(go);
                Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, false);
                if (listPlayingHeroID.Count > 0)
                {
                    int nextHeroID = listPlayingHeroID[0];
                    listPlayingHeroID.RemoveAt(0);
                    DoPlayNewHeroEffect(nextHeroID);
                }
                else
                {
                    isPlayingFirstHeroEffect = false;
                }
                return;
            }

            Transform modelTrans = model.transform;
            modelTrans.parent = targetParent;
            modelTrans.localPosition = targetPos;
            modelTrans.localEulerAngles = targetRotation;
            modelTrans.localScale = targetScale;
            Utils.SetLayer(modelTrans.gameObject, Utils.LayerNewHero);

            //动画本身赋值
            for (int i = 0; i < seq.TimelineContainerCount; i++)
            {
                // Timeline tracks aimed at the placeholder are retargeted to the loaded model
                // before the placeholder is destroyed.
                if (seq.TimelineContainers[i].AffectedObject == target)
                {
                    seq.TimelineContainers[i].AffectedObject = model.transform;
                }
            }
            if (target != null)
            {
                // Destroyed immediately so the model, renamed to Target, is the only child with
                // that name when the sequence plays.
                GameObject.DestroyImmediate(target.gameObject);
            }

            model.name = "Target";
            seq.PlaybackFinished = delegate()
            {
                System.Action actionRelease = null;
                // Declared null first so the handler can refer to itself and remove itself from
                // actionTouch.
                actionRelease = delegate()
                {
                    ResourceMgr.Instance.DespawnByPool(model.gameObject, GamePoolType.ShowModel);
                    GameObject.Destroy(go);
                    actionTouch -= actionRelease;
                    // After the last hero is released, the flag is cleared, OnHeroEffectPlayed
                    // runs and the input lock is lifted. Chained heroes keep the lock in between.
                    if (listPlayingHeroID.Count > 0)
                    {
                        int heroID2 = listPlayingHeroID[0];
                        listPlayingHeroID.RemoveAt(0);
                        DoPlayNewHeroEffect(heroID2);
                    }
                    else
                    {
                        isPlayingFirstHeroEffect = false;
                        if (OnHeroEffectPlayed != null)
                        {
                            OnHeroEffectPlayed();
                        }
                        Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, false);
                    }
                };
                actionTouch += actionRelease;
            };

            seq.Play();
        }, GamePoolType.ShowModel, true, false);
    }

    string GetHeroMatDesc(int templateID)
    {
        // Fixed template ID ranges use fixed text IDs. Any other template uses its class column to
        // read the Career table's description text.
        if (templateID >= 2181 && templateID <= 2184)
        {
            return Config.instance.GetTextById(37051);
        }
        if (templateID >= 2185 && templateID <= 2188)
        {
            return Config.instance.GetTextById(37052);
        }
        if (templateID >= 2242 && templateID <= 2246)
        {
            return Config.instance.GetTextById(37053);
        }
        if (templateID >= 2247 && templateID <= 2250)
        {
            return Config.instance.GetTextById(37054);
        }
        int  careerID = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateID, PID.Class);
        int textID = Config.Instance.GetColumn<int>(Config.Table.Career, careerID, PID.DesID);
        return Config.instance.GetTextById(textID);
    }

    #region Shake Camera

    /// <summary>
    /// Restore handler of the running shake. It is static so StopShake can run it, and it sets
    /// itself back to null after running.
    /// </summary>
    static Action<iTween, object> onShakeEnd;
    public static void StopShake()
    {
        CameraControl mc = Main.instance.CameraCtrl;
        iTween.Stop(mc.gameObject);
        // Because the handler clears itself, a second StopShake, or a stop after the shake has
        // completed, does not move the camera.
        if (onShakeEnd != null)  onShakeEnd(null, mc.gameObject);
    }

    public static void ShakeCamera(float fShakeTime = 1f)
    {
        CameraControl mc = Main.instance.CameraCtrl;
        // The local position is captured before shaking so the completion handler can put the
        // camera back exactly.
        Vector3 preCamrolPos = mc.transform.localPosition;
        onShakeEnd = (iTween itw, object obj) => 
        {
            mc.transform.localPosition = preCamrolPos;
            onShakeEnd = null;
        };
        iTween.ShakePosition(mc.gameObject, iTween.Hash(
            "amount", new Vector3(0.3f, 0.4f, 0),
            "time", fShakeTime,
            "oncomplete", onShakeEnd
        ));
    }

    #endregion

    public void PlayPassDunEffect(Action recall)
    {
        GameObject go = Resources.Load<GameObject>("Prefab/SeqPassDun");
        go = GameObject.Instantiate(go) as GameObject;
        go.transform.parent = Main.instance.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, 0);

        USSequencer seq = go.GetComponent<USSequencer>();
        // The sequence object is destroyed before recall runs.
        seq.PlaybackFinished = delegate()
        {
            GameObject.Destroy(go);
            if (recall != null)
            {
                recall();
            }
        };

        seq.Play();
    }

	public static void DefaultTimeout(CNetworkManager.MsgState state)
    {
        switch (state)
        {
            case CNetworkManager.MsgState.TimeOut:
                // The waiting indicator is shown only when a heart-beat request was actually sent.
                if (Instance.RequestHeartBeat(null))
                {
                    Main.instance.HeartWaiting(true);
                }
                break;
            case CNetworkManager.MsgState.HeartbeatOver:
                UITipManager.Instance().ShowTip(37053, delegate(bool b)
                {
                    Main.ReLogin();
                },
                null, null, Config.Instance.GetTextById(12103));
                break;
            default: break;
        }
    }

    private DateTime recentlyRequestTime = new DateTime(0);
    private bool requesting = false;
    private bool serverAlive = true;
    public const int kHeartBeatReqInterval = 20;
    private const int kMissingCountProtocal = 2; //最多丢失次数，达到该值时自动弹出重连消息框
    /// <summary>
    /// Consecutive heart-beat timeouts. A reply resets it, and so does reaching
    /// kMissingCountProtocal.
    /// </summary>
    private static int MissingCountOfHeartBeat = 0;

    /// <summary>
    /// Sent as the request tick and increased only when a reply arrives.
    /// </summary>
    private static int RequestHeartBeatCount = 0;

    /// <summary>
    /// 心跳包回调,有些操作需要通过心跳包获取最新服务器数据，但可能已经向服务器发出了一个心跳包了，这时就不能发心跳包请求，此时
    /// 需要进入该回调列表，那么请求链表的一个回调。
    /// </summary>
    private List<System.Action<bool>> requestHbCallbackList = new List<Action<bool>>();

    /// <summary>
    /// Returns true only when a request was sent. Outside MainUI and Battle nothing happens. While
    /// a request is pending, the callback is queued. Within kHeartBeatReqInterval seconds of
    /// recentlyRequestTime, the callback gets the last known serverAlive at once.
    /// </summary>
    public bool RequestHeartBeat(System.Action<bool> callback)
    {
        if (Main.instance.CurStage != StageType.MainUI && Main.instance.CurStage != StageType.Battle)
            return false;

        if (requesting)
        {
            Main.Log("Wait for other requests.");
            requestHbCallbackList.Add(callback);
            return false;
        }

        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - recentlyRequestTime.Ticks);
        if (ts.TotalSeconds < kHeartBeatReqInterval)
        {
            if (callback != null)
            {
                callback(serverAlive);
            }
            return false;
        }
        requestHbCallbackList.Add(callback);

        GUIStyle gs = new GUIStyle();
        gs.normal.textColor = Color.red;
        Main.Log("Request Heart-Beat. At {0} Count : {1}",
            DateTime.Now.ToLongTimeString(), RequestHeartBeatCount);
        requesting = true;
        HeroEraProto.ReqHeartBeat req = new HeroEraProto.ReqHeartBeat();
        req.tick = RequestHeartBeatCount;

        CNetworkManager.instance.SendMessage<HeroEraProto.ReqHeartBeat>(req,
            23,
            16,
            cmm =>
            {
                Main.instance.HeartWaiting(false);
                HeroEraProto.RetHeartBeat ret = (HeroEraProto.RetHeartBeat)cmm.Object;
                Main.Log("RequestHeartBeatCount : {0}", ret.tick);
                MissingCountOfHeartBeat = 0;
                RequestHeartBeatCount++;
                requesting = false;
                serverAlive = true;

                GUIStyle gs1 = new GUIStyle();
                gs1.normal.textColor = Color.yellow;
                Main.Log("Heart-Beat. Response at {0} Count : {1}",
                    DateTime.Now.ToLongTimeString(), RequestHeartBeatCount);

                // A reply answers every queued callback with true and empties the list.
                requestHbCallbackList.ForEach(action => 
                    {
                        if (action != null)
                        {
                            action(true);
                        }
                    });
                requestHbCallbackList.Clear();
            },
            cmd.CmdMainType.ROOTFRIEND_SC_RET_CODE,
            10,
            (CNetworkManager.MsgState state) =>
            {
                // A timeout marks the server as down but leaves queued callbacks in the list until
                // a later reply.
                if (state == CNetworkManager.MsgState.TimeOut)
                {
                    Main.instance.HeartWaiting(false);
                    serverAlive = false;
                    Main.LogError("Request heart-beat timeout. Message timeout. The Last Count {0}"
                        , RequestHeartBeatCount);
                    requesting = false;
                    // With a limit of 2, the first timeout retries after 3 real seconds through
                    // DefaultTimeout, and the second shows the relogin prompt and resets the
                    // count.
                    if (++MissingCountOfHeartBeat >= kMissingCountProtocal)
                    {
                        DefaultTimeout(CNetworkManager.MsgState.HeartbeatOver);
                        MissingCountOfHeartBeat = 0;
                    }
                    else
                    {
                        DelayCallRealTime(3,
                            () =>
                            {
                                DefaultTimeout(CNetworkManager.MsgState.TimeOut);
                            }
                        );
                    }
                }
            }
           );
        return true;
    }

    public void UnInit()
    {
        // Gray material caches and the font cache are kept. Only per-session state is reset here.
        this.recentlyRequestTime = new DateTime(0);
        this.requesting = false;
        this.serverAlive = true;
        RequestHeartBeatCount = 0;
        this.requestHbCallbackList.Clear();
        listPlayingHeroID.Clear();
        OnHeroEffectPlayed = null;

        // Stops all DelayCall, Repeat and attack coroutines. Clearing repeatIDs afterwards lets
        // repeats start fresh on the same objects.
        this.StopAllCoroutines();
        this.repeatIDs.Clear();
        this.realtimeTimers.Clear();
        this.cdStartTimes.Clear();

        this.Validator.Clear();
    }

    public static void TryOpenUICharge()
    {        
        string chargeEnable = Config.instance.GetByField<string>(Config.Table.Global, PID.ID1, 
            "ChargeEnable", PID.Value, string.Empty);
        // Only the exact text "true" in the Global table row opens the charge window. Anything
        // else, including an empty or missing value, shows a tip.
        if (chargeEnable == "true")
        {
            UIManager.Instance().OpenWindow(WinID.UICharge);
        }
        else
            UITipManager.Instance().ShowTip(11102);
    }

    public static Vector3 WorldToUIPos(Vector3 worldPos)
    {
        // Projects the point to the screen through the main camera, then back into the world
        // through the current UI camera. The screen z from the main camera is passed through as
        // depth.
        Vector3 pos = Camera.main.WorldToScreenPoint(worldPos);
        return UICamera.currentCamera.ScreenToWorldPoint(pos);
    }

    public static List<T> RandomSort<T>(IEnumerable<T> enumerableT)
    {
        System.Random rad = new System.Random();
        List<T> listofTr = new List<T>();
        foreach (var item in enumerableT)
        {
            // Inserts each item at a random index from 0 to Count inclusive, which shuffles the
            // items. For example, with two items already placed, Next(3) picks position 0, 1 or 2.
            listofTr.Insert(rad.Next(listofTr.Count + 1), item);
        }

        return listofTr;
    }


    // 开启按钮声音
    public static void PlayAudio(AudioSource audio)
    {
        // The sound plays only when the SoundOn setting is enabled.
        if (HelperDataManager.instance.SoundOn)
            audio.Play();
    }
    
    #region ClickEffect
    /// <summary>
    /// A single instance made in InitUIEffect, parented to this object and kept inactive until a
    /// click shows it.
    /// </summary>
    GameObject clickEffect;
    AudioClip clickSound;

    void InitUIEffect()
    {
        clickEffect = Resources.Load<GameObject>("UI/ButtonEffects");
        clickEffect = GameObject.Instantiate(clickEffect) as GameObject;
        clickEffect.transform.parent = transform;
        clickEffect.transform.localScale = Vector3.one;
        clickEffect.transform.eulerAngles = Vector3.zero;
        clickEffect.SetActive(false);
        if (!Main.instance.UICamera.audio)
        {
            Main.LogError("UICamera has no audioSource component!");
        }
        clickSound = Resources.Load<AudioClip>("ClickSound");
        if (!clickSound)
        {
            Main.LogError("ClickSound is not exist!!!");
        }
    }

    public void ClickEffect(Transform go)
    {
        // Reuses the UI camera's AudioSource, so each click replaces any clip that source was
        // playing. Mute follows SoundOn.
        var audioSrc = Main.instance.UICamera.camera.audio;
        audioSrc.clip = clickSound;
        audioSrc.mute = !HelperDataManager.instance.SoundOn;
        audioSrc.Play();
    }
    
    public void ShowMouseEffect()
    {
        if (!clickEffect)
            return;

        // Clicks while the effect is visible are ignored, so it stays in place for its one second.
        if (!clickEffect.activeSelf)
        {
            clickEffect.SetActive(true);
            // Converts the mouse position through the UI camera with a z of -5.
            Vector3 pos = Main.instance.UICamera.camera.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y, -5f));
            clickEffect.transform.position = pos;
            // Invoke finds HideMouseEffect by name, so renaming that method would stop the effect
            // from hiding.
            Invoke("HideMouseEffect", 1f);
        }
    }

    public void HideMouseEffect()
    {
        if (clickEffect)
            clickEffect.SetActive(false);
    }
    #endregion

    #region 副本结算光效
    public void PlayDunFinishEffect(string strSeqName, Action<USSequencer> onLoad, Action<string> onTrigger)
    {
        // Forwards the sequence's load and trigger events to the given callbacks. Either callback
        // may be null.
        SequencerPlay.PlaySeq(strSeqName, "@", GamePoolType.Battle, null, null, 
            delegate(USSequencer seq)
            {        
                if (onLoad != null)
                {
                    onLoad(seq);
                }
            }, false,
            delegate(string param)
            {
                if (onTrigger != null)
                {
                    onTrigger(param);
                }
            }
        );
    }

    #endregion
}
