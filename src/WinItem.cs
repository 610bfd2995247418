using System;
using UnityEngine;

/// <summary>
/// Base of the parts of a window (list rows, tabs, pages, icons): Open runs OnInit once, then OnOpen.
/// </summary>
public class WinItem : MonoBehaviour
{
    /// <summary>The window the item was opened in.</summary>
    public UIWin Parent;
    /// <summary>Delay of the item's opening animation in its window; -1: no animation.</summary>
    public float AnimDelay = -1f;

    bool inited = false;

    public void Init()
    {
        if (!inited)
        {
            inited = true;
            OnInit();
        }
    }

    public void Open(UIWin parent, params object[] args)
    {
        Parent = parent;
        Init();
        OnOpen(args ?? new object[0]);
    }

    public void Close()
    {
        OnClose();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen(object[] args)
    {
    }

    protected virtual void OnClose()
    {
    }

    public virtual void OnPress(bool pressed)
    {
    }

    public virtual void OnDrag(Vector2 delta)
    {
    }

    /// <summary>Plays the item's tweens from their start after <paramref name="delay"/> seconds.</summary>
    public void PlayOpenAnim(float delay)
    {
        if (delay < 0f)
        {
            return;
        }
        foreach (UITweener tween in GetComponents<UITweener>())
        {
            tween.delay = delay;
            tween.Reset();
            tween.Play(true);
        }
    }
}
