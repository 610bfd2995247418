// Stand-in for the FingerGestures input library: static gesture events the game subscribes to and
// input validators that may veto a gesture. No device is read: a gesture is raised only when the
// host feeds one through the Feed* methods, after every validator has let it pass.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection
    {
        Left,
        Right
    }

    public enum InputType
    {
        None,
        FingerDown,
        Tap,
        Drag,
        Swipe,
        Pinch
    }

    public class InputContext
    {
        public InputType Type;
        public Vector2 Pos;
    }

    public delegate InputType InputValidator(InputContext context);

    public static event Action<int, Vector2> OnFingerDown;
    public static event Action<Vector2, int> OnTap;
    public static event Action<Vector2, SwipeDirection, float> OnSwipe;
    public static event Action<Vector2, Vector2> OnDragBegin;
    public static event Action<Vector2, Vector2> OnDragMove;
    public static event Action<Vector2> OnDragEnd;
    public static event Action<int, Vector2, Vector2> OnFingerDragBegin;
    public static event Action<int, Vector2, Vector2> OnFingerDragMove;
    public static event Action<int, Vector2> OnFingerDragEnd;
    public static event Action<Vector2, Vector2> OnPinchBegin;
    public static event Action<Vector2, Vector2, float> OnPinchMove;
    public static event Action<Vector2, Vector2> OnPinchEnd;

    private static FingerGestures instance;
    private readonly List<InputValidator> validators = new List<InputValidator>();

    /// <summary>
    /// The scene's FingerGestures object, made on first use when the scene has none.
    /// </summary>
    public static FingerGestures Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("FingerGestures");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<FingerGestures>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void AddInputValidator(InputValidator validator)
    {
        validators.Add(validator);
    }

    public void RemoveInputValidator(InputValidator validator)
    {
        validators.Remove(validator);
    }

    /// <summary>
    /// A finger touching down at pos, lifted again without moving: a tap.
    /// </summary>
    public static void FeedTap(Vector2 pos)
    {
        if (Allowed(InputType.FingerDown, pos) && OnFingerDown != null)
        {
            OnFingerDown(0, pos);
        }
        if (Allowed(InputType.Tap, pos) && OnTap != null)
        {
            OnTap(pos, 1);
        }
    }

    /// <summary>
    /// A finger dragged from one point to another in one move.
    /// </summary>
    public static void FeedDrag(Vector2 from, Vector2 to)
    {
        if (Allowed(InputType.FingerDown, from) && OnFingerDown != null)
        {
            OnFingerDown(0, from);
        }
        if (!Allowed(InputType.Drag, from))
        {
            return;
        }
        if (OnDragBegin != null) OnDragBegin(from, from);
        if (OnFingerDragBegin != null) OnFingerDragBegin(0, from, from);
        if (OnDragMove != null) OnDragMove(to, to - from);
        if (OnFingerDragMove != null) OnFingerDragMove(0, to, to - from);
        if (OnDragEnd != null) OnDragEnd(to);
        if (OnFingerDragEnd != null) OnFingerDragEnd(0, to);
    }

    public static void FeedSwipe(Vector2 start, SwipeDirection direction, float velocity)
    {
        if (Allowed(InputType.Swipe, start) && OnSwipe != null)
        {
            OnSwipe(start, direction, velocity);
        }
    }

    /// <summary>
    /// Two fingers moving apart (delta above zero) or together (below zero).
    /// </summary>
    public static void FeedPinch(Vector2 pos1, Vector2 pos2, float delta)
    {
        if (!Allowed(InputType.Pinch, (pos1 + pos2) / 2f))
        {
            return;
        }
        if (OnPinchBegin != null) OnPinchBegin(pos1, pos2);
        if (OnPinchMove != null) OnPinchMove(pos1, pos2, delta);
        if (OnPinchEnd != null) OnPinchEnd(pos1, pos2);
    }

    private static bool Allowed(InputType type, Vector2 pos)
    {
        if (instance == null)
        {
            return true;
        }
        InputContext context = new InputContext();
        context.Type = type;
        context.Pos = pos;
        foreach (InputValidator validator in instance.validators.ToArray())
        {
            if (validator(context) == InputType.None)
            {
                return false;
            }
        }
        return true;
    }
}
