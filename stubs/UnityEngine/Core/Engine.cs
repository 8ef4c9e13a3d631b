// Stand-in for the Unity player's loop (Unity engine): the scene's objects, messages, frames with
// simulated time, coroutines, Invoke, Destroy, and the device commands read from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here advances time by exactly 0.02 s times Time.timeScale and runs
        /// FixedUpdate at most once, whereas Unity's frame time varies with the device and one
        /// frame can run FixedUpdate zero or several times.
        /// </summary>
        public const float Step = 0.02f;
        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static event Action FixedStep;
        public static event Action Updated;
        public static readonly Dictionary<string, Action<string[]>> Commands = new Dictionary<string, Action<string[]>>();
        public static TextWriter Output = Console.Out;
        public static bool QuitRequested;
        /// <summary>A scene load asked for this frame; it happens at the frame's end, as in Unity.</summary>
        public static Action PendingLoad;

        public static void Out(string line) { Output.WriteLine(line); Output.Flush(); }

        // ---- the scene ----
        public static IEnumerable<GameObject> AllActive()
        {
            foreach (var r in Roots.ToList())
                foreach (var g in r.SelfAndDescendants(false)) yield return g;
        }
        public static GameObject FindPath(string path)
        {
            var parts = path.Split(new[] { '/' }, 2);
            foreach (var r in Roots.ToList())
            {
                if (r.name != parts[0] || !r.activeInHierarchy) continue;
                if (parts.Length == 1) return r;
                var t = r.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static string PathOf(GameObject go)
        {
            string p = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.gameObject.name + "/" + p;
            return p;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }

        internal static object Call(Component c, string name, object arg)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { ConvertArg(arg, ps[0].ParameterType) };
            try
            {
                var r = m.Invoke(c, args);
                // A message that returns IEnumerator runs as a coroutine, as in Unity; its handle is returned.
                return r is IEnumerator e && c is MonoBehaviour mb ? StartCoroutine(mb, e) : r;
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); return null; }
        }
        static object ConvertArg(object arg, Type t)
        {
            if (arg == null || t.IsInstanceOfType(arg)) return arg;
            try { return Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture); } catch { return arg; }
        }
        internal static void LogException(Exception ex)
        {
            Out("Exception: " + ex.GetType().Name + ": " + ex.Message);
            Out(ex.StackTrace);
        }

        /// <summary>Calls method on every MonoBehaviour of go that has it (as SendMessage does); true if one had it.</summary>
        public static bool Send(GameObject go, string method, object arg)
        {
            bool any = false;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour && !c.destroyed && Method(c.GetType(), method) != null) { any = true; Call(c, method, arg); }
            // With no receiver this just gives false, whereas Unity's SendMessage by default logs
            // an error.
            return any;
        }

        // ---- lifecycle ----
        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
            }
        }
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var g in go.SelfAndDescendants(true).ToList())
            {
                if (g != go && !IsChainActive(g, go)) continue;
                foreach (var c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                    if (nowActive) Awaken(mb);
                    else
                    {
                        StopAllCoroutines(mb);
                        if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
                    }
                }
            }
        }
        static bool IsChainActive(GameObject g, GameObject top)
        {
            for (Transform t = g.transform; t != null && t.gameObject != top; t = t.parent) if (!t.gameObject.activeSelfValue) return false;
            return true;
        }
        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (value) Awaken(mb);
            else Call(mb, "OnDisable", null);
        }

        static List<MonoBehaviour> Behaviours() => AllActive().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed).ToList();
        static void Message(string name)
        {
            foreach (var b in Behaviours())
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && b.started) Call(b, name, null);
        }
        static void RunStarts()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                var pending = Behaviours().Where(b => !b.started).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                    if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start", null); }
            }
        }

        // ---- the frame ----
        public static void Frame()
        {
            Time.deltaTimeValue = Step * Time.timeScale;
            RunStarts();
            if (Time.timeScale > 0)
            {
                Message("FixedUpdate");
                FixedStep?.Invoke();
                Resume(w => w is WaitForFixedUpdate);
            }
            Message("Update");
            RunStarts();
            foreach (var g in AllActive().ToList())
                foreach (var c in g.components.ToList())
                    if (!c.destroyed && (!(c is Behaviour b) || b.enabled))
                    {
                        c.enabledAnew = Time.frameCount > c.lastUpdate + 1;
                        c.lastUpdate = Time.frameCount;
                        c.EngineUpdate();
                    }
            Updated?.Invoke();
            RunTimers();
            Resume(w => w == null || w is WaitForSeconds || w is AsyncOperation || w is Coroutine || w is CustomYieldInstruction);
            Message("LateUpdate");
            FlushDestroy();
            while (PendingLoad != null) { var load = PendingLoad; PendingLoad = null; load(); FlushDestroy(); }
            Time.timeValue += 0.02 * Time.timeScale;
            Time.frameCountValue++;
        }
        public static void RunFrames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
        /// <summary>
        /// For example, wait 0.5 runs 25 frames and wait 0.001 still runs one.
        /// </summary>
        public static void Wait(float seconds) => RunFrames(Math.Max(1, (int)Math.Round(seconds / Step)));

        // ---- timers: Invoke, delayed Destroy ----
        class Timer { public MonoBehaviour owner; public string method; public Action action; public double at; public float repeat; }
        static readonly List<Timer> timers = new List<Timer>();
        internal static void Later(float t, Action a) => timers.Add(new Timer { action = a, at = Time.timeValue + t, repeat = -1 });
        internal static void AddInvoke(MonoBehaviour mb, string method, float t, float repeat)
            => timers.Add(new Timer { owner = mb, method = method, at = Time.timeValue + t, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour mb, string method) => timers.RemoveAll(x => x.owner == (object)mb && (method == null || x.method == method));
        static void RunTimers()
        {
            foreach (var t in timers.ToList())
            {
                if (!timers.Contains(t)) continue;
                if (t.owner != null && t.owner.destroyed) { timers.Remove(t); continue; }
                if (Time.timeValue + 1e-4f < t.at) continue;
                if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                if (t.action != null) t.action();
                else if (t.owner.gameObject.activeInHierarchy || t.repeat <= 0) Call(t.owner, t.method, null);
            }
        }

        // ---- coroutines ----
        internal class Routine
        {
            public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitingOn; public double until; public bool done; public Coroutine handle;
        }
        static readonly List<Routine> routines = new List<Routine>();
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e)
        {
            if (e == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = mb };
            r.handle = new Coroutine(r);
            r.stack.Push(e);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }
        static void Advance(Routine r)
        {
            while (!r.done)
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); return; }
                var top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); Finish(r); return; }
                if (r.done) return;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { Finish(r); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.waitingOn = y;
                if (y is WaitForSeconds ws) r.until = Time.timeValue + ws.seconds;
                return;
            }
        }
        static void Finish(Routine r) { r.done = true; routines.Remove(r); }
        static bool Ready(Routine r)
        {
            switch (r.waitingOn)
            {
                case WaitForSeconds _: return Time.timeValue + 1e-4f >= r.until;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.routine == null || c.routine.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }
        static void Resume(Func<object, bool> kind)
        {
            foreach (var r in routines.ToList())
            {
                if (r.done || !kind(r.waitingOn)) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
                if (Ready(r)) Advance(r);
            }
        }
        /// <summary>
        /// The owner argument is ignored, so any behaviour can stop any handle here, while Unity
        /// stops a coroutine only through the MonoBehaviour that started it.
        /// </summary>
        internal static void StopCoroutine(MonoBehaviour mb, Coroutine c) { if (c?.routine != null) Finish(c.routine); }
        internal static void StopAllCoroutines(MonoBehaviour mb) { foreach (var r in routines.Where(x => x.owner == (object)mb).ToList()) Finish(r); }

        // ---- destroy ----
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
        static void FlushDestroy()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList(); destroyQueue.Clear();
                foreach (var o in list)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g && g.activeInHierarchy) Physics2D.EndContacts(g);
                    DestroyNow(o);
                }
            }
        }
        internal static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (var g in go.SelfAndDescendants(true).Reverse().ToList())
                {
                    foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (active && c.enabled && c.awoken && g.activeInHierarchy) Call(c, "OnDisable", null);
                        if (c.awoken) Call(c, "OnDestroy", null);
                        StopAllCoroutines(c);
                        CancelInvoke(c, null);
                    }
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Roots.Remove(go);
                foreach (var g in go.SelfAndDescendants(true).ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                    StopAllCoroutines(mb); CancelInvoke(mb, null);
                }
                c.gameObject?.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        // ---- scenes ----
        internal static void ClearScene()
        {
            foreach (var g in Roots.ToList()) if (!g.keepOnLoad) DestroyNow(g);
        }

        // ---- device commands ----
        static Engine()
        {
            Commands["wait"] = a => Wait(float.Parse(a[0], System.Globalization.CultureInfo.InvariantCulture));
            Commands["quit"] = a => QuitRequested = true;
        }
        /// <summary>Reads one command a line until quit or the end of input, running a frame after each.</summary>
        public static void RunCommands(TextReader input)
        {
            string line;
            while (!QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Out("> " + line);
                if (!Commands.TryGetValue(parts[0], out var cmd)) { Out("unknown command " + parts[0]); continue; }
                // A handler that throws is logged and a frame still follows, so one failing line
                // does not end the run.
                try { cmd(parts.Skip(1).ToArray()); }
                catch (Exception ex) { LogException(ex); }
                // Unlike Unity's continuous loop, time moves only when commands arrive: each
                // command runs one frame, except wait, which has run its own frames, and screen.
                if (!QuitRequested && parts[0] != "wait" && parts[0] != "screen") Frame();
            }
        }
    }
}
