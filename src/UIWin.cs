using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every window. UIManager loads a window from its view "UI/&lt;WinID&gt;", runs OnInit once and OnOpen on
/// each open. FromOpen tells a fresh open from a window that comes back to the front after the one above it closed.
/// </summary>
public class UIWin : MonoBehaviour
{
    public WinID ID;
    public object[] args;

    /// <summary>Called once the opening animation has played.</summary>
    public Action OnPlayOpenAnimEnd;
    /// <summary>Delay between the opening animations of two consecutive items.</summary>
    public float itemAnimInterval = 0.05f;

    internal Action<object> onClose;

    bool inited = false;
    bool opened = false;
    bool playingAnim = false;
    bool fromOpen = false;
    List<WinItem> activeItems = new List<WinItem>();
    DynamicAtlas dAtlas;

    public bool FromOpen
    {
        get { return fromOpen; }
    }

    public virtual bool IsPlayingAnim
    {
        get { return playingAnim; }
        set { playingAnim = value; }
    }

    /// <summary>Whether OpenWindow runs OnOpen again on this window while it is open.</summary>
    public virtual bool ReOpenable
    {
        get { return false; }
    }

    /// <summary>The atlases of this window (its own DynamicAtlas, else the UI root's).</summary>
    public DynamicAtlas DAtlas
    {
        get
        {
            if (dAtlas == null)
            {
                dAtlas = GetComponent<DynamicAtlas>();
                if (dAtlas == null && UIManager.Instance() != null)
                {
                    dAtlas = UIManager.Instance().GetComponent<DynamicAtlas>();
                }
            }
            return dAtlas;
        }
    }

    /// <summary>Items that play their opening animation with the window.</summary>
    public List<WinItem> ActiveItems
    {
        get { return activeItems; }
        set { activeItems = value ?? new List<WinItem>(); }
    }

    public bool IsOpen()
    {
        return opened;
    }

    internal void Init()
    {
        if (!inited)
        {
            inited = true;
            OnInit();
        }
    }

    internal void Open(bool isFromOpen, object[] openArgs)
    {
        Init();
        opened = true;
        fromOpen = isFromOpen;
        args = openArgs ?? new object[0];
        gameObject.SetActive(true);
        OnOpen(args);
        if (isFromOpen)
        {
            InitActiveItems();
            PlayItemsAnim(false);
            PlayOpenAnim();
        }
    }

    internal void Close()
    {
        opened = false;
        OnClose();
        gameObject.SetActive(false);
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen(params object[] args)
    {
    }

    protected virtual void OnClose()
    {
    }

    /// <summary>Collects the window's items for the opening animation: every WinItem below it (each plays after its
    /// own AnimDelay; -1, the default, plays nothing).</summary>
    protected virtual void InitActiveItems()
    {
        activeItems.Clear();
        activeItems.AddRange(GetComponentsInChildren<WinItem>());
    }

    /// <summary>Items below <paramref name="grid"/> that are shown in <paramref name="panel"/> animate one after another; the others not.</summary>
    protected void InitGridActiveItems(UIGrid grid, UIPanel panel)
    {
        activeItems.Clear();
        if (grid == null)
        {
            return;
        }
        int visible = 0;
        foreach (WinItem item in grid.GetComponentsInChildren<WinItem>())
        {
            if (item.gameObject.activeSelf && (panel == null || panel.IsVisible(item.transform.position)))
            {
                item.AnimDelay = itemAnimInterval * visible++;
            }
            else
            {
                item.AnimDelay = -1;
            }
            activeItems.Add(item);
        }
    }

    /// <summary>Plays the opening animation of the active items, each after its AnimDelay (-1: none);
    /// with <paramref name="collect"/> the items are collected again first.</summary>
    public void PlayItemsAnim(bool collect = false)
    {
        if (collect)
        {
            InitActiveItems();
        }
        foreach (WinItem item in activeItems)
        {
            if (item != null && item.AnimDelay >= 0f)
            {
                item.PlayOpenAnim(item.AnimDelay);
            }
        }
    }

    /// <summary>Plays the tweens on the window's root; OnPlayOpenAnimEnd follows when the last one ends (at once without tweens).</summary>
    void PlayOpenAnim()
    {
        UITweener[] tweens = GetComponents<UITweener>();
        if (tweens.Length == 0)
        {
            OpenAnimEnd();
            return;
        }
        IsPlayingAnim = true;
        int running = tweens.Length;
        foreach (UITweener tween in tweens)
        {
            tween.onFinished = (t) =>
            {
                t.onFinished = null;
                if (--running == 0)
                {
                    OpenAnimEnd();
                }
            };
            tween.Reset();
            tween.Play(true);
        }
    }

    void OpenAnimEnd()
    {
        IsPlayingAnim = false;
        if (OnPlayOpenAnimEnd != null)
        {
            OnPlayOpenAnimEnd();
        }
    }
}
