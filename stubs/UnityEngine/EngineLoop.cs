// Stand-in for Unity's player loop: the scene registry, MonoBehaviour messages called by name, coroutines, Invoke
// timers, deferred Destroy, level loading and the frame clock (Time). The host drives it with EngineLoop.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the whole scene in static lists: GameObjects register here, and their MonoBehaviours
    /// receive Awake and OnEnable when their object turns active and Start on the first Step in
    /// which they are running. Step then calls FixedUpdate, Update and LateUpdate by name through
    /// reflection, with lookups cached per type, and resumes coroutines and Invoke timers between
    /// those calls. Destroy requests wait in a queue until the end of a Step, while DestroyNow
    /// removes a tree at once with OnDisable and OnDestroy. Reset tears the scene down and zeroes
    /// the clock between runs.
    /// </summary>
    public static class EngineLoop
    {
        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        class PendingDestroy
        {
            public Object target;
            public float due;
        }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
        static readonly List<AsyncOperation> levelLoads = new List<AsyncOperation>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static readonly object[] noArgs = new object[0];

        /// <summary>Runs one frame: pending Start, FixedUpdate, Update, coroutines, Invoke timers, LateUpdate,
        /// end-of-frame coroutines and the destroy queue. Time advances by deltaTime (scaled by Time.timeScale) first.</summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            foreach (AsyncOperation op in levelLoads.ToArray())
            {
                if (op.allowSceneActivation)
                {
                    levelLoads.Remove(op);
                    LoadLevel(op.levelName, op.levelIndex, op.additive);
                    op.Finish();
                }
            }
            RunStarts();
            // FixedUpdate runs exactly once per Step here, whatever deltaTime is, unlike Unity,
            // which runs it zero or more times per frame on its own fixed timestep.
            ForEachRunning("FixedUpdate");
            ForEachRunning("Update");
            RunCoroutines(false);
            RunInvokes();
            ForEachRunning("LateUpdate");
            RunCoroutines(true);
            RunDestroyQueue();
        }

        /// <summary>Destroys the whole scene and clears timers, coroutines, the clock and the engine's caches.</summary>
        public static void Reset()
        {
            // OnDestroy may create objects again (a singleton looked up once more): those go too.
            for (int pass = 0; pass < 10 && scene.Count > 0; pass++)
            {
                foreach (GameObject go in scene.ToArray())
                {
                    if (go.transform.parent == null)
                    {
                        DestroyNow(go);
                    }
                }
            }
            scene.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            levelLoads.Clear();
            Time.Reset();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            Application.Reset();
        }

        // ---- scene registry ----

        internal static void Register(GameObject go)
        {
            scene.Add(go);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)c);
                }
            }
        }

        internal static List<GameObject> SceneObjects()
        {
            return scene.FindAll(go => !go.destroyed);
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in scene)
            {
                if (go.destroyed || !go.activeCached)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    list.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        internal static Type FindType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                typeCache[name] = found;
            }
            return found;
        }

        // ---- components and active state ----

        internal static Component CreateComponent(Type type, GameObject go)
        {
            // The owner is set before the constructor runs, so a constructor may already use its
            // gameObject (start a coroutine, for one).
            Component c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            c.owner = go;
            try
            {
                type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            return c;
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.owner.isAsset)
            {
                return;
            }
            behaviours.Add(mb);
            if (c.owner.activeCached)
            {
                Activate(mb);
            }
        }

        // Delivers Awake/OnEnable or OnDisable below go when its active-in-hierarchy state changed.
        internal static void RefreshActive(GameObject go)
        {
            if (go == null || go.isAsset || go.destroyed)
            {
                return;
            }
            bool now = go.activeInHierarchy;
            if (now == go.activeCached)
            {
                return;
            }
            go.activeCached = now;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                {
                    continue;
                }
                if (now)
                {
                    Activate(mb);
                }
                else
                {
                    Deactivate(mb);
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshActive(child.gameObject);
            }
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null, false);
            }
            if (mb.enabledFlag && !mb.enableDelivered && !mb.destroyed && mb.owner.activeCached)
            {
                mb.enableDelivered = true;
                CallMessage(mb, "OnEnable", null, false);
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.enableDelivered)
            {
                mb.enableDelivered = false;
                CallMessage(mb, "OnDisable", null, false);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || b.owner == null || !b.owner.activeCached || b.destroyed)
            {
                return;
            }
            if (b.enabledFlag)
            {
                Activate(mb);
            }
            else
            {
                Deactivate(mb);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new PendingDestroy { target = obj, due = Time.time + delay });
        }

        static void RunDestroyQueue()
        {
            foreach (PendingDestroy p in destroyQueue.ToArray())
            {
                if (Time.Reached(p.due))
                {
                    destroyQueue.Remove(p);
                    DestroyNow(p.target);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                DestroyTree(go);
            }
            else if (comp is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (comp != null)
            {
                DestroyComponent(comp);
                comp.owner.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
            go.activeCached = false;
            scene.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                Deactivate(mb);
                if (mb.awoken)
                {
                    CallMessage(mb, "OnDestroy", null, false);
                }
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(e => e.owner == mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                methodCache[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            byName[name] = found;
            return found;
        }

        // Calls target's method by name (any visibility, zero or one parameter) as Unity does; exceptions are logged.
        internal static object CallMessage(object target, string name, object arg, bool logMissing)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                if (logMissing)
                {
                    Debug.LogError("Method " + name + " not found on " + target.GetType().Name);
                }
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? noArgs : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static bool SendMessage(Component target, string name, object arg)
        {
            if (FindMethod(target.GetType(), name) == null)
            {
                return false;
            }
            CallMessage(target, name, arg, false);
            return true;
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledFlag && mb.owner.activeCached;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && Running(mb))
                    {
                        any = true;
                        mb.started = true;
                        IEnumerator routine = CallMessage(mb, "Start", null, false) as IEnumerator;
                        if (routine != null && Running(mb))
                        {
                            StartCoroutine(mb, routine, "Start");
                        }
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        static void ForEachRunning(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Running(mb))
                {
                    CallMessage(mb, message, null, false);
                }
            }
        }

        /// <summary>Sends a message with one argument to every live behaviour (OnLevelWasLoaded, OnApplicationQuit...).</summary>
        internal static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.owner.activeCached)
                {
                    CallMessage(mb, message, arg, false);
                }
            }
        }

        // ---- level loading ----

        internal static void QueueLevelLoad(AsyncOperation op)
        {
            levelLoads.Add(op);
        }

        /// <summary>
        /// No content of the named level is created: this stub only destroys the roots not kept by
        /// dontDestroyOnLoad and sends OnLevelWasLoaded, whereas Unity builds the loaded scene's
        /// objects.
        /// </summary>
        internal static void LoadLevel(string name, int index, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in scene.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
            }
            SendToAll("OnLevelWasLoaded", index);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(e => e.owner == owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!Time.Reached(e.due) || !invokes.Contains(e))
                {
                    continue;
                }
                if (e.repeat > 0f)
                {
                    e.due += e.repeat;
                }
                else
                {
                    invokes.Remove(e);
                }
                if (!e.owner.destroyed)
                {
                    CallMessage(e.owner, e.method, null, true);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.destroyed || !owner.owner.activeCached)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == owner && match(co))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        static void Resume(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.done)
            {
                return;
            }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object wait = co.routine.Current;
            co.yieldFrame = Time.frameCount;
            co.atEndOfFrame = wait is WaitForEndOfFrame;
            IEnumerator nested = wait as IEnumerator;
            if (nested != null)
            {
                wait = StartCoroutine(co.owner, nested, null);
            }
            WaitForSeconds seconds = wait as WaitForSeconds;
            if (seconds != null)
            {
                co.resumeTime = Time.time + seconds.seconds;
            }
            co.waitingOn = wait;
        }

        // A coroutine goes on at the earliest in the frame after it yielded (WaitForEndOfFrame: at the end of this one).
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.atEndOfFrame || endOfFrame)
            {
                return co.atEndOfFrame && endOfFrame;
            }
            if (Time.frameCount <= co.yieldFrame)
            {
                return false;
            }
            object wait = co.waitingOn;
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).done;
            }
            if (wait is AsyncOperation)
            {
                return ((AsyncOperation)wait).isDone;
            }
            if (wait is WWW)
            {
                return ((WWW)wait).isDone;
            }
            if (wait is WaitForSeconds)
            {
                return Time.Reached(co.resumeTime);
            }
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && Ready(co, endOfFrame))
                {
                    Resume(co);
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitingOn;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool atEndOfFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string levelName;
        internal int levelIndex;
        internal bool additive;
        bool activation = true;

        public bool isDone { get; internal set; }

        /// <summary>
        /// Stays 0 until Finish sets it to 1 once the load runs in Step, unlike Unity, where
        /// progress climbs during loading and stops at 0.9 while allowSceneActivation is false.
        /// </summary>
        public float progress { get; internal set; }

        /// <summary>
        /// Stored but never read by this stub, unlike Unity, which uses it to order pending async
        /// operations.
        /// </summary>
        public int priority { get; set; }

        public bool allowSceneActivation
        {
            get { return activation; }
            set { activation = value; }
        }

        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }

    /// <summary>Frame clock, advanced by EngineLoop.Step.</summary>
    public static class Time
    {
        static float scale = 1f;
        static double scaledTime;
        static double realTime;

        public static float deltaTime { get; private set; }
        internal static int frameCount { get; private set; }

        public static float time
        {
            get { return (float)scaledTime; }
        }

        public static float fixedTime
        {
            // Same value as time in this stub, unlike Unity, where fixedTime advances in
            // fixed-timestep increments.
            get { return (float)scaledTime; }
        }

        /// <summary>The sum of the unscaled frame times given to EngineLoop.Step.</summary>
        public static float realtimeSinceStartup
        {
            // Time spent outside Step never counts here, unlike Unity, which reads a real clock.
            get { return (float)realTime; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            // The whole dt given to Step is used, unlike Unity, which caps deltaTime at
            // Time.maximumDeltaTime.
            deltaTime = dt * scale;
            scaledTime += (double)dt * scale;
            realTime += dt;
        }

        // Timers due at t have come when the clock reaches t (allowing for rounding in the float sums).
        internal static bool Reached(float t)
        {
            return scaledTime + 1e-5 >= t;
        }

        internal static void Reset()
        {
            scale = 1f;
            deltaTime = 0f;
            scaledTime = 0.0;
            realTime = 0.0;
            frameCount = 0;
            Input.Reset();
        }
    }
}
