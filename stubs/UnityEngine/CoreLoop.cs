// Stand-in for the Unity engine (UnityEngine): the player loop behind Host.Step (messages,
// coroutines, Invoke, Destroy), Time, yield instructions, and the main-thread TaskScheduler that
// script code runs on.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        internal class Pending { public MonoBehaviour m; public string name; public MethodInfo mi; public double due; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<(Object o, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly LoopScheduler scheduler = new LoopScheduler();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time, realtime;
        internal static int frame;
        static bool inFrame, awake;
        static int building;

        /// <summary>
        /// While a scene builder runs, or before the first frame or scene load after a reset, no
        /// messages run, and UnityEvent listeners added are the scene's own (copied by Instantiate).
        /// </summary>
        internal static bool Building => building > 0 || !awake;

        /// <summary>The frame count of the current frame, or of the last one between frames.</summary>
        internal static int FrameNow => inFrame ? frame : frame - 1;

        /// <summary>Runs on the loop's TaskScheduler (TaskScheduler.Current inside).</summary>
        static void OnLoop(Action a)
        {
            if (TaskScheduler.Current == scheduler) { a(); return; }
            scheduler.thread = Thread.CurrentThread;
            var t = new Task(a);
            t.RunSynchronously(scheduler);
            if (t.IsFaulted) ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
        }

        static void Frame()
        {
            inFrame = true;
            Input.BeginFrame();
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out Action a); n--) Try(a);
            for (int n = scheduler.queue.Count; n > 0 && scheduler.queue.TryDequeue(out Task t); n--) scheduler.Run(t);
            SceneManager.Advance();
            if (!awake) { awake = true; WakeAll(); }
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour m in list)
                if (m.onEnabled && !m.started)
                {
                    m.started = true;
                    if (Call(m, "Start") is IEnumerator e) StartCo(m, e, null);
                }
            foreach (MonoBehaviour m in list) if (m.onEnabled && m.started) Call(m, "Update");
            RunCoroutines(false);
            foreach (Pending p in invokes.Where(p => frame > p.frame && time >= p.due - 1e-5).OrderBy(p => p.due).ToArray())
                if (invokes.Remove(p) && !p.m.destroyed) Invoke(p.m, p.mi, null);
            foreach (MonoBehaviour m in list) if (m.onEnabled && m.started) Call(m, "LateUpdate");
            if (FrameUpdate != null) foreach (Action h in FrameUpdate.GetInvocationList()) Try(h);
            RunCoroutines(true);
            var due = destroys.Where(d => time >= d.due - 1e-5).ToArray();
            destroys.RemoveAll(d => time >= d.due - 1e-5);
            foreach (var d in due) DestroyNow(d.o);
            Input.EndFrame();
            inFrame = false;
        }

        static void Try(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        static void WakeAll()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent is null) Refresh(g);
        }

        /// <summary>Brings the messages of a hierarchy in line with its active state.</summary>
        internal static void Refresh(GameObject g)
        {
            if (Building) return;
            foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m) Sync(m);
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        /// <summary>Awake once when first active; OnEnable/OnDisable as it turns on or off.</summary>
        internal static void Sync(MonoBehaviour m)
        {
            if (Building || m.destroyed) return;
            if (!m.awoken && m.gameObject.Live)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            bool on = m.enabled && m.gameObject.Live && !m.destroyed;
            if (on != m.onEnabled)
            {
                m.onEnabled = on;
                Call(m, on ? "OnEnable" : "OnDisable");
            }
            if (!m.gameObject.activeInHierarchy) StopCo(m, c => true);
        }

        /// <summary>The first method of that name (and parameter count, -1 any) from the class up.</summary>
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && (argc < 0 || mi.GetParameters().Length == argc)) return methods[(type, name, argc)] = mi;
            return methods[(type, name, argc)] = null;
        }

        static object Call(MonoBehaviour m, string message)
        {
            MethodInfo mi = Find(m.GetType(), message, 0);
            return mi == null ? null : Invoke(m, mi, null);
        }

        /// <summary>An exception is logged, as Unity does, and the loop goes on.</summary>
        static object Invoke(object target, MethodInfo mi, object[] args)
        {
            try { return mi.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void Schedule(MonoBehaviour m, string name, float delay)
        {
            MethodInfo mi = Find(m.GetType(), name, 0);
            if (mi == null) Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + name + " couldn't be called.");
            else invokes.Add(new Pending { m = m, name = name, mi = mi, due = time + delay, frame = FrameNow });
        }

        /// <summary>Runs the routine to its first yield; an inactive object starts none (logged).</summary>
        internal static Coroutine StartCo(MonoBehaviour m, IEnumerator routine, string method)
        {
            if (!m.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = m, routine = routine, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Resume();
            return c;
        }

        internal static void StopCo(MonoBehaviour m, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (c.owner == m && which(c)) c.done = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.wait is WaitForEndOfFrame == endOfFrame && (endOfFrame || c.Ready())) c.Resume();
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>OnDisable, then OnDestroy (for those awoken), through the whole hierarchy.</summary>
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (o is GameObject g)
            {
                MonoBehaviour[] ms = g.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (MonoBehaviour m in ms) if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                foreach (MonoBehaviour m in ms) if (m.awoken) Call(m, "OnDestroy");
                foreach (Component c in g.GetComponentsInChildren<Component>(true)) { c.destroyed = true; c.gameObject.destroyed = true; }
                g.transform.Link(null);
            }
            else if (o is MonoBehaviour m)
            {
                if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                if (m.awoken) Call(m, "OnDestroy");
            }
            if (o is Component comp) comp.gameObject.components.Remove(comp);
            o.destroyed = true;
            objects.RemoveAll(x => x.destroyed);
            behaviours.RemoveAll(x => x.destroyed);
            invokes.RemoveAll(p => p.m.destroyed);
            foreach (Coroutine c in coroutines) if (c.owner.destroyed) c.done = true;
        }

        static void UnloadScene()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent is null && !g.asset && !g.keep) DestroyNow(g);
        }

        sealed class LoopScheduler : TaskScheduler
        {
            internal readonly ConcurrentQueue<Task> queue = new ConcurrentQueue<Task>();
            internal Thread thread;
            protected override void QueueTask(Task task) => queue.Enqueue(task);
            protected override bool TryExecuteTaskInline(Task task, bool queued) => Thread.CurrentThread == thread && TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => queue.ToArray();
            internal void Run(Task task) => TryExecuteTask(task);
        }
    }

    /// <summary>Game time: each frame lasts Host.FrameTime (times timeScale).</summary>
    public static class Time
    {
        public static float time => (float)Host.time;
        /// <summary>
        /// This is a fixed step for every frame, Host.FrameTime times timeScale, not the measured
        /// length of the last frame as in Unity.
        /// </summary>
        public static float deltaTime => Host.FrameTime * timeScale;
        public static float timeScale { get; set; } = 1;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>No physics step here: resumes the next frame.</summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>A coroutine yielding it waits until isDone; subclasses finish it with Complete().</summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone and progress are writable fields here, whereas in Unity they are read-only
        /// properties.
        /// </summary>
        public bool isDone;
        public float progress;
        public bool allowSceneActivation = true;
        /// <summary>
        /// Handlers run only from Complete(), so one added after the operation is done is never
        /// called. Unity calls such a late handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        protected void Complete()
        {
            isDone = true;
            progress = 1;
            completed?.Invoke(this);
        }
    }

    /// <summary>
    /// A running coroutine. A yielded IEnumerator runs nested at once; other yields resume it on a
    /// later frame (null or anything else: the next one).
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double since;
        internal bool done;

        internal void Resume()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator nested) { stack.Push(nested); continue; }
                frame = Host.FrameNow;
                since = Host.time;
                return;
            }
        }

        internal bool Ready()
        {
            if (Host.frame <= frame) return false;
            try
            {
                switch (wait)
                {
                    case WaitForSeconds w: return Host.time >= since + w.seconds - 1e-5;
                    case CustomYieldInstruction c: return !c.keepWaiting;
                    case AsyncOperation a: return a.isDone;
                    case Coroutine c: return c.done;
                    default: return true;
                }
            }
            catch (Exception e) { Debug.LogError(e); done = true; return false; }
        }
    }
}
