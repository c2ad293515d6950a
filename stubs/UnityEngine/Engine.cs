// Stand-in for the Unity engine: the engine's own frame loop, which the real engine runs
// natively. Stand-in only (no such class in Unity): the start program (host/) and the tests
// drive the game with it.
//   Engine.Step()                 one frame: time, pending scene load, Start, FixedUpdate, Update,
//                                 invokes, coroutines, LateUpdate, OnGUI, end-of-frame coroutines,
//                                 deferred destroys, Application.Quit handling
//   Engine.Run(betweenFrames)     frames until Application.Quit (betweenFrames runs before each)
//   Engine.RunFor(seconds)        frames for that much game (unscaled) time
//   Engine.Reset()                destroys every object and clears the engine's state
//   Engine.SimulatedDeltaTime     > 0: each frame advances time by it without waiting (tests)
// Frames are paced at Application.targetFrameRate (60 when not set) in real time.
// An exception thrown by a component's callback is logged and the loop goes on, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static bool s_Init;

        static Engine() { EnsureInit(); }

        internal static void EnsureInit()
        {
            if (s_Init) return;
            s_Init = true;
            // the engine's runtime had the code-page encodings (GB2312 ...)
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>True while Run is looping (false after Application.Quit went through).</summary>
        public static bool IsRunning { get; private set; }

        /// <summary>Set to a positive value to make each frame advance time by it, without waiting.</summary>
        public static float SimulatedDeltaTime { get; set; }

        /// <summary>True once Application.Quit went through (OnApplicationQuit called, not cancelled).</summary>
        public static bool HasQuit { get; private set; }

        internal static readonly List<Component> s_Live = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static bool s_Building;
        static int s_BuildDepth;
        internal static readonly List<Component> s_Deferred = new List<Component>();
        static double s_LastFrameReal = -1;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float repeat;
        }

        // ---------------- frame loop ----------------

        public static void Step()
        {
            EnsureInit();
            float dt;
            double now = s_Clock.Elapsed.TotalSeconds;
            if (SimulatedDeltaTime > 0)
            {
                dt = SimulatedDeltaTime;
            }
            else
            {
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                if (s_LastFrameReal >= 0)
                {
                    double wait = s_LastFrameReal + 1.0 / fps - now;
                    if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                    now = s_Clock.Elapsed.TotalSeconds;
                    dt = (float)(now - s_LastFrameReal);
                }
                else dt = 1f / fps;
            }
            s_LastFrameReal = now;
            Time.s_FrameCount++;
            float udt = Math.Min(dt, Time.maximumDeltaTime);
            Time.s_UnscaledTime += udt;
            Time.s_DeltaTime = udt;
            // Unity multiplies deltaTime by Time.timeScale, but this stub applies no time scale,
            // so scaled and unscaled time both advance by the same capped step.
            Time.s_Time += Time.s_DeltaTime;
            Input.NextFrame();   // key/button Down/Up flags the console set hold for one frame

            SceneManager_ProcessLoads();

            var live = s_Live.ToArray();
            foreach (var c in live)
            {
                if (c.m_Destroyed || !c.m_EnableCalled || c.m_Started) continue;
                c.m_Started = true;
                var h = Hooks(c.GetType());
                if (h.Start == null) continue;
                object r = SafeInvoke(c, h.Start, null);
                if (r is IEnumerator e && c is MonoBehaviour mb && !c.m_Destroyed) mb.StartCoroutine(e);
            }
            live = s_Live.ToArray();
            // Unity calls FixedUpdate on its own fixed timestep (Time.fixedDeltaTime), so it can
            // run zero or several times in a frame; this stub calls it exactly once per frame,
            // just before Update, whatever the frame's delta time.
            CallAll(live, h => h.FixedUpdate);
            CallAll(live, h => h.Update);
            RunInvokes();
            RunCoroutines(false);
            CallAll(s_Live.ToArray(), h => h.LateUpdate);
            // Unity calls OnGUI at least twice a frame, once for each GUI event (layout, repaint
            // and any input events); this stub calls it once per frame, with no event.
            CallAll(s_Live.ToArray(), h => h.OnGUI);
            RunCoroutines(true);
            RunDestroys();
            if (s_Live.Count > 256 && s_Live.Count > 2 * CountAlive()) s_Live.RemoveAll(c => c.m_Destroyed);
            if (Application.s_QuitRequested) DoQuit();
        }

        static void SceneManager_ProcessLoads() => UnityEngine.SceneManagement.SceneManager.ProcessLoads();

        static int CountAlive()
        {
            int n = 0;
            foreach (var c in s_Live) if (!c.m_Destroyed) n++;
            return n;
        }

        static void CallAll(Component[] list, Func<Hookset, MethodInfo> pick)
        {
            foreach (var c in list)
            {
                if (c.m_Destroyed || !c.m_EnableCalled || !c.m_Started) continue;
                var m = pick(Hooks(c.GetType()));
                if (m != null) SafeInvoke(c, m, null);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.m_Destroyed) { StopCoroutine(co); continue; }
                if (!endOfFrame && co.lastRunFrame == Time.s_FrameCount) continue;
                if (endOfFrame != co.WaitsForEndOfFrame) continue;
                if (co.Ready(endOfFrame)) co.Advance();
            }
        }

        static void RunInvokes()
        {
            foreach (var inv in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(inv)) continue;
                if (inv.owner.m_Destroyed) { s_Invokes.Remove(inv); continue; }
                if (Time.s_Time < inv.next) continue;
                if (inv.repeat > 0) inv.next += inv.repeat;
                else s_Invokes.Remove(inv);
                // as in the engine, an invoke goes on while the object is inactive or the script disabled
                var m = FindMessageMethod(inv.owner.GetType(), inv.method, null);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Object.Debug_LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                    continue;
                }
                SafeInvoke(inv.owner, m, null);
            }
        }

        static void RunDestroys()
        {
            if (s_PendingDestroy.Count == 0) return;
            var due = new List<Object>();
            for (int i = 0; i < s_PendingDestroy.Count; i++)
                if (s_PendingDestroy[i].Value <= Time.s_Time) { due.Add(s_PendingDestroy[i].Key); s_PendingDestroy.RemoveAt(i); i--; }
            foreach (var o in due) Object.DestroyImmediate(o);
        }

        static void DoQuit()
        {
            Application.s_QuitRequested = false;
            Application.s_QuitCancelled = false;
            foreach (var c in s_Live.ToArray())
            {
                if (c.m_Destroyed || !c.m_Awoken) continue;
                var m = Hooks(c.GetType()).OnApplicationQuit;
                if (m != null) SafeInvoke(c, m, null);
            }
            if (Application.s_QuitCancelled) { Application.s_QuitCancelled = false; return; }
            HasQuit = true;
            IsRunning = false;
            GameObject.DestroyAll();
        }

        public static void Run(Action betweenFrames = null)
        {
            IsRunning = true;
            HasQuit = false;
            while (IsRunning)
            {
                if (betweenFrames != null)
                {
                    try { betweenFrames(); } catch (Exception e) { LogException(e); }
                    if (!IsRunning) break;
                }
                Step();
            }
        }

        /// <summary>Stops Run after the current frame (no OnApplicationQuit); stand-in only.</summary>
        public static void Stop() { IsRunning = false; }

        public static void RunFor(float seconds)
        {
            float end = Time.s_UnscaledTime + seconds;
            while (Time.s_UnscaledTime < end && !HasQuit) Step();
        }

        /// <summary>Destroys every object (OnDisable/OnDestroy run) and clears the engine's state, time,
        /// loaded scene and Resources cache. The scene table and placeholder settings stay.</summary>
        public static void Reset()
        {
            EnsureInit();
            s_Building = false;
            s_BuildDepth = 0;
            s_Deferred.Clear();
            GameObject.DestroyAll();
            s_Live.Clear();
            coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            Resources.Reset();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Time.Reset();
            Application.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.Reset();
            IsRunning = false;
            HasQuit = false;
            SimulatedDeltaTime = 0;
            s_LastFrameReal = -1;
        }

        // ---------------- scene build (Awake after the whole scene is made) ----------------

        internal static void BeginBuild()
        {
            s_BuildDepth++;
            s_Building = true;
        }

        internal static void EndBuild()
        {
            if (--s_BuildDepth > 0) return;
            s_Building = false;
            var list = s_Deferred.ToArray();
            s_Deferred.Clear();
            foreach (var c in list)
                if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy) c.OnGoActivated();
        }

        // ---------------- registry, destroys, coroutines, invokes ----------------

        internal static void Register(Component c) => s_Live.Add(c);

        internal static void ScheduleDestroy(Object o, float t)
        {
            foreach (var p in s_PendingDestroy) if (ReferenceEquals(p.Key, o)) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.s_Time + Math.Max(0, t)));
        }

        internal static void StopCoroutine(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutinesOf(Component owner)
        {
            if (coroutines.Count == 0) return;
            foreach (var c in coroutines.ToArray()) if (c.owner == (object)owner) StopCoroutine(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (owner.m_Destroyed) return;
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, next = Time.s_Time + Math.Max(0, time), repeat = repeat });
        }

        internal static void CancelInvokesOf(Component owner, string method)
        {
            s_Invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        // ---------------- reflection ----------------

        internal sealed class Hookset
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, FixedUpdate, OnDisable, OnDestroy,
                OnApplicationQuit;
        }

        static readonly Dictionary<Type, Hookset> s_Hooks = new Dictionary<Type, Hookset>();
        static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngineType(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);

        static MethodInfo Hook(Type type, string name)
        {
            for (Type t = type; t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(AnyInstance))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    if (m.GetParameters().Length == 0) return m;
                }
            }
            return null;
        }

        internal static Hookset Hooks(Type t)
        {
            lock (s_Hooks)
            {
                if (s_Hooks.TryGetValue(t, out var h)) return h;
                h = new Hookset
                {
                    Awake = Hook(t, "Awake"),
                    OnEnable = Hook(t, "OnEnable"),
                    Start = Hook(t, "Start"),
                    Update = Hook(t, "Update"),
                    LateUpdate = Hook(t, "LateUpdate"),
                    OnGUI = Hook(t, "OnGUI"),
                    FixedUpdate = Hook(t, "FixedUpdate"),
                    OnDisable = Hook(t, "OnDisable"),
                    OnDestroy = Hook(t, "OnDestroy"),
                    OnApplicationQuit = Hook(t, "OnApplicationQuit"),
                };
                s_Hooks[t] = h;
                return h;
            }
        }

        /// <summary>A method named `name` with 0 or 1 parameter (any access level, base classes too),
        /// preferring the one that fits value.</summary>
        internal static MethodInfo FindMessageMethod(Type type, string name, object value)
        {
            MethodInfo[] ms;
            string key = type.AssemblyQualifiedName + "|" + name;
            lock (s_Methods)
            {
                if (!s_Methods.TryGetValue(key, out ms))
                {
                    var l = new List<MethodInfo>();
                    for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                        foreach (var m in t.GetMethods(AnyInstance))
                            if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                                && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                                l.Add(m);
                    ms = l.ToArray();
                    s_Methods[key] = ms;
                }
            }
            if (ms.Length == 0) return null;
            if (value != null)
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
                }
            foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
            if (value == null) foreach (var m in ms) return m;
            return null;
        }

        internal static object SafeInvoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
            return null;
        }

        /// <summary>Logs an exception as the engine's console does; the loop goes on.</summary>
        internal static void LogException(Exception e)
        {
            Debug.LogException(e);
        }
    }
}
