// Stand-in for the iTween tweening library: each call adds an iTween component to the target that
// moves, rotates, scales, shakes or counts a value over time from its Update, calling "onupdate"
// each frame and "oncomplete" at the end with (iTween, value). The camera fade is a tween of a fade
// amount on the CameraFade object; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three ease types exist in this stub, while iTween offers many more; iTween's default
    /// ease is easeOutExpo, this stub's is linear.
    /// </summary>
    public enum EaseType
    {
        easeInOutQuad,
        easeOutSine,
        linear
    }

    /// <summary>
    /// This stub has no pingPong loop type, unlike iTween.
    /// </summary>
    public enum LoopType
    {
        none,
        loop
    }

    public static GameObject CameraFade;

    private enum Kind
    {
        Move,
        Rotate,
        Scale,
        Value,
        Shake,
        Fade
    }

    private Kind kind;
    private bool running;
    private float time;
    private float elapsed;
    private bool isLocal;
    private EaseType easeType = EaseType.linear;
    private LoopType loopType = LoopType.none;
    private Vector3 start;
    private Vector3 end;
    private Vector3[] path;
    private bool valueIsVector;
    private float fromValue;
    private float toValue;
    private System.Random random;
    private Action<iTween, object> onUpdate;
    private Action<iTween, object> onComplete;
    private object onCompleteParams;

    private static float cameraFadeAmount;

    /// <summary>
    /// The share of the tween's time that has passed, 0 to 1.
    /// </summary>
    public float Percentage
    {
        get { return time > 0 ? Mathf.Clamp01(elapsed / time) : 1f; }
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        // An odd argument count drops the last key in this stub, where iTween logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static iTween MoveTo(GameObject target, Vector3 position, float time)
    {
        return MoveTo(target, Hash("position", position, "time", time));
    }

    public static iTween MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Create(target, Kind.Move, args);
        Transform t = target.transform;
        if (args.Contains("path"))
        {
            Vector3[] points = (Vector3[])args["path"];
            tween.path = new Vector3[points.Length];
            Array.Copy(points, tween.path, points.Length);
            // Unless "movetopath" is false, the object first travels from where it is to the path.
            if (!args.Contains("movetopath") || (bool)args["movetopath"])
            {
                List<Vector3> withStart = new List<Vector3>(tween.path);
                withStart.Insert(0, tween.isLocal ? t.localPosition : t.position);
                tween.path = withStart.ToArray();
            }
        }
        else
        {
            tween.start = tween.isLocal ? t.localPosition : t.position;
            tween.end = args.Contains("position") ? (Vector3)args["position"] : tween.start;
            tween.path = new Vector3[] { tween.start, tween.end };
        }
        if (!args.Contains("time") && args.Contains("speed"))
        {
            float speed = Convert.ToSingle(args["speed"]);
            tween.time = speed > 0 ? PathLength(tween.path) / speed : 0f;
        }
        return tween;
    }

    public static iTween RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = Create(target, Kind.Rotate, args);
        tween.start = tween.isLocal ? target.transform.localEulerAngles : target.transform.eulerAngles;
        tween.end = args.Contains("rotation") ? (Vector3)args["rotation"] : tween.start;
        return tween;
    }

    public static iTween ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = Create(target, Kind.Scale, Hash("time", time));
        tween.start = target.transform.localScale;
        tween.end = scale;
        return tween;
    }

    public static iTween ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Create(target, Kind.Value, args);
        object from = args["from"];
        object to = args["to"];
        if (from is Vector3)
        {
            tween.valueIsVector = true;
            tween.start = (Vector3)from;
            tween.end = (Vector3)to;
        }
        else
        {
            tween.fromValue = Convert.ToSingle(from);
            tween.toValue = Convert.ToSingle(to);
        }
        return tween;
    }

    public static iTween ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = Create(target, Kind.Shake, args);
        // Shakes always move localPosition in this stub; iTween shakes the world position unless
        // islocal is true.
        tween.isLocal = true;
        tween.start = target.transform.localPosition;
        tween.end = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
        tween.random = new System.Random(target.GetInstanceID());
        return tween;
    }

    public static GameObject CameraFadeAdd()
    {
        if (CameraFade == null)
        {
            CameraFade = new GameObject("iTween Camera Fade");
            cameraFadeAmount = 0f;
        }
        return CameraFade;
    }

    public static void CameraFadeFrom(float amount, float time)
    {
        CameraFadeFrom(Hash("amount", amount, "time", time));
    }

    /// <summary>
    /// Sets the fade to "amount" at once and clears it over "time".
    /// </summary>
    public static void CameraFadeFrom(Hashtable args)
    {
        CameraFadeAdd();
        iTween tween = Create(CameraFade, Kind.Fade, args);
        tween.fromValue = args.Contains("amount") ? Convert.ToSingle(args["amount"]) : 1f;
        tween.toValue = 0f;
        cameraFadeAmount = tween.fromValue;
    }

    public static void CameraFadeTo(float amount, float time)
    {
        CameraFadeAdd();
        iTween tween = Create(CameraFade, Kind.Fade, Hash("time", time));
        tween.fromValue = cameraFadeAmount;
        tween.toValue = amount;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Dispose();
        }
    }

    /// <summary>
    /// Stops the target's tweens of one kind ("move", "rotate", "scale", "value", "shake").
    /// </summary>
    public static void Stop(GameObject target, string type)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (string.Equals(tween.kind.ToString(), type, StringComparison.OrdinalIgnoreCase))
            {
                tween.Dispose();
            }
        }
    }

    public static void Stop(GameObject target, bool includechildren)
    {
        Stop(target);
        if (includechildren)
        {
            foreach (Transform child in ChildrenOf(target.transform))
            {
                Stop(child.gameObject, true);
            }
        }
    }

    /// <summary>
    /// Ends the tween where it is, without its completion callback.
    /// </summary>
    public void Dispose()
    {
        running = false;
        Destroy(this);
    }

    private static List<Transform> ChildrenOf(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            children.Add(parent.GetChild(i));
        }
        return children;
    }

    private static iTween Create(GameObject target, Kind kind, Hashtable args)
    {
        // Each call adds a new component beside any running tween of the same kind, whereas iTween
        // disposes a conflicting tween on the same object.
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.running = true;
        // A "delay" argument is not read in this stub, so tweens start at once, unlike iTween,
        // which waits that long before starting.
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        if (args.Contains("easetype"))
        {
            tween.easeType = (EaseType)args["easetype"];
        }
        if (args.Contains("looptype"))
        {
            tween.loopType = (LoopType)args["looptype"];
        }
        // Callbacks are taken only as Action<iTween, object> delegates; a method-name string,
        // which iTween sends as a message, becomes null here and is never called.
        tween.onUpdate = args["onupdate"] as Action<iTween, object>;
        tween.onComplete = args["oncomplete"] as Action<iTween, object>;
        tween.onCompleteParams = args["oncompleteparams"];
        return tween;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        bool done = elapsed >= time;
        float eased = Ease(easeType, Percentage);
        object value = Apply(eased, done);
        if (onUpdate != null)
        {
            onUpdate(this, value);
        }
        if (!done || !running)
        {
            return;
        }
        if (loopType == LoopType.loop)
        {
            elapsed = 0f;
            return;
        }
        running = false;
        Action<iTween, object> complete = onComplete;
        Destroy(this);
        if (complete != null)
        {
            complete(this, onCompleteParams);
        }
    }

    private object Apply(float t, bool done)
    {
        Transform target = transform;
        switch (kind)
        {
            case Kind.Move:
                Vector3 position = PointOnPath(path, t);
                if (isLocal)
                {
                    target.localPosition = position;
                }
                else
                {
                    target.position = position;
                }
                return position;
            case Kind.Rotate:
                Vector3 euler = new Vector3(LerpAngle(start.x, end.x, t), LerpAngle(start.y, end.y, t), LerpAngle(start.z, end.z, t));
                if (isLocal)
                {
                    target.localEulerAngles = euler;
                }
                else
                {
                    target.eulerAngles = euler;
                }
                return euler;
            case Kind.Scale:
                target.localScale = Vector3.Lerp(start, end, t);
                return target.localScale;
            case Kind.Shake:
                // The shake fades out over the time and leaves the object where it started.
                float strength = done ? 0f : 1f - Percentage;
                Vector3 offset = new Vector3(end.x * Rand(), end.y * Rand(), end.z * Rand()) * strength;
                target.localPosition = start + offset;
                return target.localPosition;
            case Kind.Fade:
                cameraFadeAmount = fromValue + (toValue - fromValue) * t;
                return cameraFadeAmount;
            default:
                if (valueIsVector)
                {
                    return Vector3.Lerp(start, end, t);
                }
                return fromValue + (toValue - fromValue) * t;
        }
    }

    private float Rand()
    {
        return (float)(random.NextDouble() * 2.0 - 1.0);
    }

    private static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2.0);
            default:
                return t;
        }
    }

    private static float LerpAngle(float a, float b, float t)
    {
        float delta = (b - a) % 360f;
        if (delta > 180f)
        {
            delta -= 360f;
        }
        else if (delta < -180f)
        {
            delta += 360f;
        }
        return a + delta * t;
    }

    private static float PathLength(Vector3[] points)
    {
        float length = 0f;
        for (int i = 1; i < points.Length; i++)
        {
            length += Vector3.Distance(points[i - 1], points[i]);
        }
        return length;
    }

    /// <summary>
    /// The point at share t of the way along the polyline through the points.
    /// </summary>
    private static Vector3 PointOnPath(Vector3[] points, float t)
    {
        if (points.Length == 1)
        {
            return points[0];
        }
        // Paths are followed along straight segments at even speed in this stub, whereas iTween
        // moves along a curved spline through the points.
        float left = PathLength(points) * t;
        for (int i = 1; i < points.Length; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (left <= segment || i == points.Length - 1)
            {
                return segment > 0 ? Vector3.Lerp(points[i - 1], points[i], left / segment) : points[i];
            }
            left -= segment;
        }
        return points[points.Length - 1];
    }
}
