using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Opens and closes the windows. It sits on the NGUI root; a window is the view "UI/&lt;WinID&gt;" instantiated below
/// it, whose root carries the UIWin subclass of the same name. Closing the window on top brings the one below
/// back to the front (OnOpen again with FromOpen false). CloseAll spares the resident bars and the home window.
/// A view holds no references, so a script's unset reference field (a component, GameObject or Transform set in the
/// inspector of the prefab) is bound on load to the node below the script named like the field; its unset arrays and
/// lists are empty, as in a loaded prefab.
/// </summary>
public class UIManager : MonoBehaviour
{
    static UIManager instance;

    /// <summary>Set by a handler that has used this frame's back key.</summary>
    public static bool EscapeUsed = false;

    public UIFont defFont;
    /// <summary>Called with the transform of the window on top (null when only the resident windows are open).</summary>
    public Action<Transform> winAction;

    /// <summary>Windows that stay when everything else is closed: the main bar, the league bar and the home window.</summary>
    static readonly WinID[] residents = { WinID.UIMain, WinID.UILeague, WinID.UIHome };

    readonly Dictionary<WinID, UIWin> windows = new Dictionary<WinID, UIWin>();
    readonly List<UIWin> opened = new List<UIWin>();

    public static UIManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void LateUpdate()
    {
        if (CheckEscape())
        {
            UIWin top = Top(false);
            if (top != null)
            {
                CloseWindow(top);
            }
        }
        EscapeUsed = false;
    }

    public static bool CheckEscape()
    {
        // 27: the Escape key (the back key on Android)
        return !EscapeUsed && Input.GetKeyDown((KeyCode)27);
    }

    public static UIWin GetUI(WinID id)
    {
        if (instance == null)
        {
            return null;
        }
        UIWin win;
        if (instance.windows.TryGetValue(id, out win) && win != null)
        {
            return win;
        }
        return null;
    }

    public static T GetUI<T>() where T : UIWin
    {
        if (instance == null)
        {
            return null;
        }
        foreach (UIWin win in instance.windows.Values)
        {
            if (win != null && win is T)
            {
                return (T)win;
            }
        }
        return null;
    }

    /// <summary>The window of type T, loaded (OnInit run, not opened) when it is not yet.</summary>
    public static T SafeGetUI<T>() where T : UIWin
    {
        T win = GetUI<T>();
        if (win == null && instance != null)
        {
            WinID id;
            if (Enum.TryParse(typeof(T).Name, out id))
            {
                win = instance.Load(id) as T;
            }
        }
        return win;
    }

    UIWin Load(WinID id)
    {
        UIWin win = GetUI(id);
        if (win != null)
        {
            return win;
        }
        GameObject view = Resources.Load("UI/" + id) as GameObject;
        if (view == null)
        {
            Debug.LogError("UIManager: no view UI/" + id);
            return null;
        }
        GameObject go = Instantiate(view) as GameObject;
        go.name = id.ToString();
        Transform t = go.transform;
        t.parent = transform;
        t.localPosition = view.transform.localPosition;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        BindFields(go);
        win = go.GetComponent<UIWin>();
        if (win == null)
        {
            Debug.LogError("UIManager: view UI/" + id + " has no window");
            UnityEngine.Object.Destroy(go);
            return null;
        }
        win.ID = id;
        windows[id] = win;
        win.Init();
        return win;
    }

    static void BindFields(GameObject root)
    {
        foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsNotSerialized || f.IsInitOnly)
                    {
                        continue;
                    }
                    // as in a loaded prefab, a serialized array or list is empty rather than null
                    if (f.FieldType.IsArray && f.GetValue(mb) == null)
                    {
                        f.SetValue(mb, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        continue;
                    }
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(mb) == null)
                    {
                        f.SetValue(mb, Activator.CreateInstance(f.FieldType));
                        continue;
                    }
                    bool reference = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                    if (!reference || f.GetValue(mb) as UnityEngine.Object != null)
                    {
                        continue;
                    }
                    Transform node = FindNode(mb.transform, f.Name, f.FieldType);
                    if (node != null)
                    {
                        f.SetValue(mb, f.FieldType == typeof(GameObject) ? (object)node.gameObject : node.GetComponent(f.FieldType));
                    }
                }
            }
        }
    }

    /// <summary>The first node below <paramref name="parent"/> named <paramref name="name"/> that can give a <paramref name="type"/>.</summary>
    static Transform FindNode(Transform parent, string name, Type type)
    {
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name && (type == typeof(GameObject) || child.GetComponent(type) != null))
            {
                return child;
            }
            Transform found = FindNode(child, name, type);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>Opens the window <paramref name="id"/> with <paramref name="args"/>; <paramref name="onClose"/> gets the message it closes with.</summary>
    public UIWin OpenWindow(WinID id, Action<object> onClose = null, params object[] args)
    {
        return Open(id, onClose, args);
    }

    /// <summary>The form some callers use with the arguments only: OpenWindow(id, new object[] { ... }). Generic, so
    /// that OpenWindow(id, null) still means "no callback".</summary>
    public UIWin OpenWindow<T>(WinID id, T[] args)
    {
        object[] a = new object[args.Length];
        Array.Copy(args, a, args.Length);
        return Open(id, null, a);
    }

    UIWin Open(WinID id, Action<object> onClose, object[] args)
    {
        UIWin win = Load(id);
        if (win == null)
        {
            return null;
        }
        bool wasOpen = win.IsOpen();
        opened.Remove(win);
        opened.Add(win);
        if (onClose != null || !wasOpen)
        {
            win.onClose = onClose;
        }
        if (!wasOpen || win.ReOpenable)
        {
            win.Open(true, args);
        }
        NotifyTop();
        return win;
    }

    public void CloseWindow(WinID id, object message = null)
    {
        UIWin win = GetUI(id);
        if (win != null)
        {
            CloseWindow(win, message);
        }
    }

    /// <summary>Closes <paramref name="win"/> and hands <paramref name="message"/> to the callback given when it was
    /// opened. The window below comes back to the front; with <paramref name="showDefaultWin"/> the home window opens.</summary>
    public void CloseWindow(UIWin win, object message = null, bool showDefaultWin = false)
    {
        if (win == null || !win.IsOpen())
        {
            return;
        }
        bool wasTop = Top(true) == win;
        opened.Remove(win);
        win.Close();
        UIWin below = wasTop ? Top(true) : null;
        Action<object> callback = win.onClose;
        win.onClose = null;
        if (callback != null)
        {
            callback(message);
        }
        if (showDefaultWin)
        {
            OpenWindow(WinID.UIHome);
            return;
        }
        // the window below comes back, unless the callback has opened another one meanwhile
        if (below != null && below == Top(true) && below.IsOpen())
        {
            below.Open(false, below.args);
        }
        NotifyTop();
    }

    /// <summary>Closes every window except the resident ones (UIMain, UILeague, UIHome).</summary>
    public void CloseAll()
    {
        foreach (UIWin win in opened.ToArray())
        {
            if (win != null && Array.IndexOf(residents, win.ID) < 0)
            {
                opened.Remove(win);
                win.onClose = null;
                win.Close();
            }
        }
        NotifyTop();
    }

    /// <summary>Removes the window, so that the next open loads it again.</summary>
    public void Destroy(WinID id)
    {
        UIWin win = GetUI(id);
        windows.Remove(id);
        if (win != null)
        {
            opened.Remove(win);
            if (win.IsOpen())
            {
                win.onClose = null;
                win.Close();
            }
            UnityEngine.Object.Destroy(win.gameObject);
            NotifyTop();
        }
    }

    public bool IsOpen(WinID id)
    {
        UIWin win = GetUI(id);
        return win != null && win.IsOpen();
    }

    /// <summary>The last opened window that is still open, leaving out the bars (and the home window unless <paramref name="withHome"/>).</summary>
    UIWin Top(bool withHome)
    {
        for (int i = opened.Count - 1; i >= 0; --i)
        {
            UIWin win = opened[i];
            if (win == null || win.ID == WinID.UIMain || win.ID == WinID.UILeague)
            {
                continue;
            }
            if (!withHome && win.ID == WinID.UIHome)
            {
                continue;
            }
            return win;
        }
        return null;
    }

    void NotifyTop()
    {
        if (winAction != null)
        {
            UIWin top = Top(false);
            winAction(top != null ? top.transform : null);
        }
    }
}
