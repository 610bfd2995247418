/*
 * Singleton MonoBehaviour that toggles image effects on the controlled camera and runs timed
 * grayscale and vortex ramps. Each effect component is obtained lazily on the controlled camera's
 * GameObject and cached in a field, so later toggles reuse it; bloom is found only through
 * GetComponent. A ramp records its start time, then InvokeRepeating polls every 0.1 s and lerps
 * the effect parameter from 0 toward the target. When the duration has passed, the polling is
 * cancelled and the effect is disabled. Instance is set in Awake, so it is null before this
 * component wakes.
 */
using UnityEngine;

public class ScreenEffect : MonoBehaviour {
    static ScreenEffect instance;
    public static ScreenEffect Instance {
        get {
            return instance;
        }
    }

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Enabling sun shafts needs a GameObject at /Effects/GodLight to act as the sun. If none is
    /// found, the component is left disabled and the setter returns early.
    /// </summary>
    SunShafts shaft;
    public bool SunShaftsEnable {
        set {
            if(value) {
                if(shaft == null) {
                    shaft = Utils.SafeGetComponent<SunShafts>(Main.Instance().CameraCtrl.ControledCamera.gameObject);
                    GameObject sun = GameObject.Find("/Effects/GodLight");
                    if(sun == null) {
                        shaft.enabled = false;
                        return;
                    }
                    shaft.sunTransform = sun.transform;
                }
                shaft.enabled = true;
            } else if(shaft) {
                shaft.enabled = false;
            }
        }

        get {
            return shaft != null && shaft.enabled;
        }
    }

    FastBloom bloom;
    public bool BloomEnable {
        set {
            // Bloom is only looked up and never added. If the camera has no FastBloom, the setter
            // does nothing and the getter reports false.
            if(bloom == null) {
                bloom = Main.Instance().CameraCtrl.ControledCamera.GetComponent<FastBloom>();
            }
            if(bloom != null) {
                bloom.enabled = value;
            }
        }

        get {
            return bloom == null ? false : bloom.enabled;
        }
    }

    MotionBlur MotionBlur;
    public bool MotionBlurEnable {
        set {
            // The component is created only when enabling, and blurAmount 0.8 is set only on that
            // first creation. Disabling before any enable does nothing.
            if(value && MotionBlur == null) {
                MotionBlur = Utils.SafeGetComponent<MotionBlur>(Main.Instance().CameraCtrl.ControledCamera.gameObject);
                MotionBlur.blurAmount = 0.8f;

            }

            if(MotionBlur != null) {
                Main.Log("Set MotionBlur : {0}", value);
                MotionBlur.enabled = value;
            }
        }

        get {
            return MotionBlur != null && MotionBlur.enabled;
        }
    }

    float grayTarget = 0f;
    float grayStartTime = 0f;
    float grayTime = 0f;
    GrayscaleEffect gray = null;
    /// <summary>
    /// A target of 0 is ignored. With target 1 and time 2, a tick at t = 0.5 s sets rampOffset to
    /// 0.25.
    /// </summary>
    public void GrayEffect(float target, float time) {
        if(target == 0) return;
        grayTarget = target;
        grayTime = time;
        if(gray == null) gray = Utils.SafeGetComponent<GrayscaleEffect>(Main.Instance().CameraCtrl.ControledCamera.gameObject);
        gray.enabled = true;
        grayStartTime = Time.time;
        InvokeRepeating("UpdateGray", 0f, 0.1f);
    }

    void UpdateGray() {
        float t = Time.time - grayStartTime;
        // The last tick still applies the lerp after disabling. Mathf.Lerp clamps t / grayTime at
        // 1, so the value lands on the target.
        if(t >= grayTime) {
            CancelInvoke("UpdateGray");
            gray.enabled = false;
            grayStartTime = 0f;
        }
        gray.rampOffset = Mathf.Lerp(0f, grayTarget, t / grayTime);
    }

    VortexEffect vortex = null;
    float vortexTarget = 0f;
    float vortexStartTime = 0f;
    float vortexTime = 0f;
    /// <summary>
    /// Same ramp pattern as GrayEffect, but it drives vortex.angle instead of rampOffset.
    /// </summary>
    public void VortexEffect(float target, float time) {
        if(target == 0) return;
        vortexTarget = target;
        vortexTime = time;
        if(vortex == null) vortex = Utils.SafeGetComponent<VortexEffect>(Main.Instance().CameraCtrl.ControledCamera.gameObject);
        vortex.enabled = true;
        vortexStartTime = Time.time;
        InvokeRepeating("UpdateVortex", 0f, 0.1f);
    }

    void UpdateVortex() {
        float t = Time.time - vortexStartTime;
        if(t >= vortexTime) {
            CancelInvoke("UpdateVortex");
            vortex.enabled = false;
            vortexStartTime = 0f;
        }
        vortex.angle = Mathf.Lerp(0f, vortexTarget, t / vortexTime);
    }

    void OnLevelWasLoaded() {

    }

	// Use this for initialization
	void Start() {
	}

    void OnEnable() {
        // Subscribes to swipe events each time the component is enabled; the handler body is
        // empty.
        FingerGestures.OnSwipe += OnSwipe;
    }

    void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {

    }

	
	// Update is called once per frame
	void Update() {

    }
}
