// Stands in for NGUI (the UI plug-in): panels and scrolling (UIPanel, UIDrawCall, UIRoot, UIAnchor, UIDraggablePanel,
// UIDragPanelContents, UICenterOnChild, SpringPanel). Positions and clip rectangles are kept; nothing is drawn.
using System;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        HardClip,
        AlphaClip,
        SoftClip,
    }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    /// <summary>Clip rectangle in the panel's local space: centre x, y, width z, height w.</summary>
    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>Whether a world position lies inside the clip rectangle (always true without clipping).</summary>
    public bool IsVisible(Vector3 worldPos)
    {
        if (mClipping == UIDrawCall.Clipping.None || mClipRange.z <= 0f || mClipRange.w <= 0f)
        {
            return true;
        }
        Vector3 pos = transform.InverseTransformPoint(worldPos);
        return Mathf.Abs(pos.x - mClipRange.x) <= mClipRange.z * 0.5f
            && Mathf.Abs(pos.y - mClipRange.y) <= mClipRange.w * 0.5f;
    }

    public bool IsVisible(UIWidget w)
    {
        return w != null && IsVisible(w.transform.position);
    }

    /// <summary>Moves the panel by <paramref name="offset"/> (local) and its clip rectangle back, so the view scrolls.</summary>
    public void MoveRelative(Vector3 offset)
    {
        transform.localPosition += offset;
        mClipRange.x -= offset.x;
        mClipRange.y -= offset.y;
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>As NGUI's fixed-size root: scales the UI so that manualHeight units span the UI camera's 2 world units (the screen's height).</summary>
    void Start()
    {
        Update();
    }

    void Update()
    {
        float size = 2f / manualHeight;
        transform.localScale = new Vector3(size, size, size);
    }

    public float pixelSizeAdjustment
    {
        get
        {
            int height = Screen.height;
            return height > 0 ? (float)manualHeight / height : 1f;
        }
    }
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
    public bool runOnlyOnce = true;
}

public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 scale = new Vector3(1f, 0f, 0f);

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Scrolls by a drag delta, along the axes that <see cref="scale"/> allows.</summary>
    public void Drag(Vector2 delta)
    {
        DisableSpring();
        Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
        UIPanel p = panel;
        if (p != null) p.MoveRelative(offset);
        else transform.localPosition += offset;
    }

    public void Press(bool pressed)
    {
        if (pressed) DisableSpring();
    }
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    protected virtual void Start()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    }

    public virtual void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
    }

    public virtual void OnDrag(Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Drag(delta);
        }
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.deltaTime));
        bool done = (after - target).magnitude < 0.01f;
        if (done) after = target;
        Move(after - before);
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    void Move(Vector3 offset)
    {
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.MoveRelative(offset);
        else transform.localPosition += offset;
    }

    /// <summary>Springs the panel on <paramref name="go"/> to the local position <paramref name="pos"/>.</summary>
    static public SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
    /// <summary>Called once the panel has settled on the centred child.</summary>
    public Action OnReCenter;

    GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    void OnEnable()
    {
        Recenter();
    }

    /// <summary>Finds the child nearest to the centre of the scrolling panel and springs the panel onto it.</summary>
    public void Recenter()
    {
        UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        UIPanel panel = drag != null ? drag.panel : null;
        if (panel == null)
        {
            return;
        }
        Vector3 center = new Vector3(panel.clipRange.x, panel.clipRange.y, 0f);
        float min = float.MaxValue;
        Transform closest = null;
        Vector3 closestPos = Vector3.zero;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            Vector3 pos = panel.transform.InverseTransformPoint(child.position);
            float dist = (pos - center).sqrMagnitude;
            if (dist < min)
            {
                min = dist;
                closest = child;
                closestPos = pos;
            }
        }
        if (closest == null)
        {
            return;
        }
        mCenteredObject = closest.gameObject;
        Vector3 offset = center - closestPos;
        offset = Vector3.Scale(offset, new Vector3(drag.scale.x != 0f ? 1f : 0f, drag.scale.y != 0f ? 1f : 0f, 0f));
        offset.z = 0f;
        SpringPanel sp = SpringPanel.Begin(panel.gameObject, panel.transform.localPosition + offset, 8f);
        sp.onFinished = Finished;
    }

    void Finished()
    {
        if (onFinished != null) onFinished();
        if (OnReCenter != null) OnReCenter();
    }
}

/// <summary>The project's variant of the draggable panel driven by CustomUIDragPanelContents: it scrolls by the current touch's delta.</summary>
public class CustomUIDraggablePanel : UIDraggablePanel
{
    const float scrollWheelFactor = 0.25f;

    public void Drag()
    {
        Vector2 delta = UICamera.currentTouch != null ? UICamera.currentTouch.delta : Vector2.zero;
        Drag(delta);
    }

    public void Scroll(float delta)
    {
        Drag(new Vector2(0f, delta * scrollWheelFactor * 100f));
    }
}
