/*
 * Runs the scene-loading screen as a singleton. Show creates it from a Resources prefab when none
 * exists, initializes it once, resets it to zero percent and makes it visible. While visible, it
 * hides the UI layer from the current UI camera, raises SceneChange with false and shows a random
 * tip from the FriendPrompt config table. Loaders report progress through Percent, or through
 * StartSegment followed by SegmentPercent. Hiding it restores the UI layer, raises SceneChange
 * with true and destroys the object, so the next Show builds a new one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 用来链接刚刚异步加载最场景的类
/// </summary>
public class UISceneLoading : MonoBehaviour
{
    /// <summary>
    /// 加载进度条
    /// </summary>
    private UISprite progress;

    /// <summary>
    /// 提示信息
    /// </summary>
    private UILabel printText;
    
    private UILabel progressText;

    private UITexture texture;

    /// <summary>
    /// 随机提示内容
    /// </summary>
    private readonly List<string> RandomContents = new List<string>();

    private bool inited = false;

    private float percent;

    private float segmentPercent;

    private float startPercent;

    private bool display;

    public static UISceneLoading Instance { get; private set; }

    /// <summary>
    /// The object stays inactive until Show turns it on. A second instance only logs the duplicate
    /// and still replaces Instance.
    /// </summary>
    void Awake()
    {
        if (Instance)
            Main.LogError("duplicate UISceneLoading!");
        Instance = this;
        gameObject.SetActive(false);
    }

    private void Init()
    {
        try
        {
            // Tips load before the inited check, so a call made before Config exists is retried on
            // later Shows; the count check inside stops them from loading twice.
            Instance.InitRandomContents();

            if (inited)
                return;
            inited = true;

            // The active state is saved here and restored after the child widgets are looked up.
            bool visible = gameObject.activeSelf;
            
            gameObject.SetActive(true);
            progress = transform.FindChild("Progress").GetComponent<UISprite>();
            printText = transform.FindChild("Tip").GetComponent<UILabel>();
            progressText = transform.Find("ProgressText").GetComponent<UILabel>();
            texture = transform.GetComponentInChildren<UITexture>();
            gameObject.SetActive(visible);
            Utils.SetLayer(gameObject, Utils.LayerAlways);
        }
        catch(Exception ex)
        {
            Main.LogException(ex);
        }

    }

    public float Percent
    {
        get { return percent; }
        set
        {
            percent = value;
            // Percent uses a 0 to 100 scale: 45.6 becomes 0.456, which shows as 45.6% and sets the
            // fill amount.
            var tmp = value / 100f;
            //percent 需要是 0< /100f <1的数字
            progressText.text = (tmp).ToString("P1");
            progress.fillAmount = tmp;

        }
    }

    /// <summary>
    /// Reserves a share of the bar that starts at the current percent and is clamped so it never
    /// ends past 100: at 80 with len 30, the segment shrinks to 20.
    /// </summary>
    public void StartSegment(float len)
    {
        segmentPercent = len;

        if (percent + segmentPercent > 100f)
            segmentPercent = 100f - percent;

        startPercent = percent;
    }

    public float SegmentPercent
    {
        set
        {
            // Value is the fraction of the segment that is done: continuing the example, 0.5 gives
            // 80 + 20 × 0.5 = 90. Only the fill changes, not the label.
            percent = startPercent + segmentPercent * value;
            progress.fillAmount = percent / 100f;
        }
    }

    public string Text
    {
        set { printText.text = value; }
    }

    public string Texture
    {
        set
        {
            Texture2D tex = string.IsNullOrEmpty(value) ? null : Resources.Load<Texture2D>(value);
            texture.mainTexture = tex;
        }
    }

    public void CameraFadeSnapshot()
    {
        // CopyFrom overwrites every camera setting, including targetTexture, so the render target
        // is saved and put back before the controlled camera's view is rendered into it.
        RenderTexture texture = camera.targetTexture;
        camera.CopyFrom(Main.instance.CameraCtrl.ControledCamera);
        camera.targetTexture = texture;
        RenderTexture oldActive = RenderTexture.active;
        RenderTexture.active = camera.targetTexture;
        camera.Render();

        // The snapshot becomes the fade texture only when a fade object exists.
        if (iTween.CameraFade)
        {
            iTween.CameraFade.guiTexture.texture = texture;
        }
        RenderTexture.active = oldActive;
    }

    public bool Display
    {
        get { return display; }
        private set
        {
            Instance.gameObject.SetActive(value);
            if (value)
            {
                HideUI();
                if (RandomContents.Count > 0)
                {
                    // Range with ints excludes the upper bound, so idx is always a valid index.
                    int idx = UnityEngine.Random.Range(0, RandomContents.Count);
                    Instance.printText.text = RandomContents[idx];
                }
            }
            else
            {
                ShowUI();
                UnityEngine.Object.Destroy(gameObject);
            }

            display = value;
        }
    }

    private static void HideUI()
    {
        // Masking with 31 keeps the shift within an int's 32 bits; this clears the UI layer's bit
        // so the UI camera stops drawing it.
        if (UICamera.currentCamera)
            UICamera.currentCamera.cullingMask &= ~(1 << (Utils.LayerUI & 31));
        CSystemEventManager.Invoke(ESystemEventType.SceneChange, false);
    }

    private static void ShowUI()
    {
        if (UICamera.currentCamera)
            UICamera.currentCamera.cullingMask |= 1 << (Utils.LayerUI & 31);
        CSystemEventManager.Invoke(ESystemEventType.SceneChange, true);
    }

    public static void Show(bool active = true)
    {
        if (!Instance)
        {
            // The new instance is placed under the UI manager with identity local position,
            // rotation and scale.
            Instance = UnityEngine.Object.Instantiate(Resources.Load<UISceneLoading>("UI/UISceneLoading")) as UISceneLoading;
            Instance.transform.parent = UIManager.Instance().transform;
            Instance.transform.localPosition = Vector3.zero;
            Instance.transform.localEulerAngles = Vector3.zero;
            Instance.transform.localScale = Vector3.one;
        }
        Instance.Init();
        Instance.Percent = 0;
        Instance.Display = active;
    }

    private void InitRandomContents()
    {
        if (!Config.Instance)
            return;

        if (RandomContents.Count > 0)
            return;

        Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.FriendPrompt);
        if (table == null)
            return;

        foreach (var item in table.Values)
        {
            // Rows without a Text id return the default -1 and are skipped; every other row adds
            // its resolved text.
            int id = item.GetProperty<int>(PID.Text, -1);
            if (id != -1)
            {
                RandomContents.Add(Config.instance.GetTextById(id));
            }
        }
        
    }
}
