// Stands in for NGUI (the UI plug-in): NGUITools, NGUIMath and RealTime, the helpers the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

static public class NGUITools
{
    /// <summary>Cool-down (seconds) of the buttons that start an animator sequence.</summary>
    public const float AnimatorDesperCD = 1f;

    static public void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    static public bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    static public GameObject AddChild(GameObject parent)
    {
        return Attach(new GameObject(), parent);
    }

    static public GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return Attach(UnityEngine.Object.Instantiate(prefab) as GameObject, parent);
    }

    // Puts go under parent with an identity local transform and the parent's layer.
    static GameObject Attach(GameObject go, GameObject parent)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    static public T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
            t = t.parent;
        }
        return null;
    }

    static public Camera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
        {
            if ((cam.cullingMask & layerMask) != 0)
            {
                return cam;
            }
        }
        return null;
    }

    static public string EncodeColor(Color c)
    {
        int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
        int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
        int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
        return r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
    }
}

static public class NGUIMath
{
    /// <summary>Bounds of the widgets below <paramref name="root"/>, in its local space (widget size = local scale, as NGUI 2 has it).</summary>
    static public Bounds CalculateRelativeWidgetBounds(Transform root)
    {
        UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        foreach (UIWidget w in widgets)
        {
            Vector3 pos = Vector3.zero;
            for (Transform t = w.transform; t != null && t != root; t = t.parent)
            {
                pos += t.localPosition;
            }
            Vector3 size = w.transform.localScale;
            Vector3 lo = pos - size * 0.5f;
            Vector3 hi = pos + size * 0.5f;
            min = new Vector3(Math.Min(min.x, lo.x), Math.Min(min.y, lo.y), Math.Min(min.z, lo.z));
            max = new Vector3(Math.Max(max.x, hi.x), Math.Max(max.y, hi.y), Math.Max(max.z, hi.z));
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}

public class RealTime
{
    static public float time
    {
        get { return Time.realtimeSinceStartup; }
    }
}
