// Stand-in for the Unity engine: lifecycle, frame loop, coroutines, levels, Time, Application, Screen, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    // The engine's global state and the calls Unity makes on scripts.
    internal static class Engine {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly List<KeyValuePair<int, bool>> pendingLoads = new List<KeyValuePair<int, bool>>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        internal static double time, realtime, fixedAccum;
        internal static float deltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        internal static int frameCount, deferDepth;
        internal static bool inFixed, inFrame, loading;
        internal static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        // ---- messages by name, private ones included, cached per type ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static MethodInfo[] Methods(Type type, string name) {
            if (!methodCache.TryGetValue(type, out var byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            if (byName.TryGetValue(name, out var ms)) return ms;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return byName[name] = list.ToArray();
        }
        // Calls the named method (with the argument when it takes one); a returned IEnumerator runs as a coroutine.
        internal static bool Call(MonoBehaviour b, string name, object arg = null, bool withArg = false) {
            var ms = Methods(b.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms[0];
            var ps = m.GetParameters();
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) {
                Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": wrong argument type");
                return true;
            }
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try {
                if (m.Invoke(b, args) is IEnumerator e) StartCoroutine(b, e);
            } catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }
        internal static void LogException(Exception e) {
            // Keeps only the exception's first stack frame, on one line, where Unity logs the
            // whole trace.
            var at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Debug.LogError(e.GetType().FullName + ": " + e.Message + (at.Length > 0 ? " " + at : ""));
        }

        // ---- lifecycle ----
        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object (deferred while building).
        internal static void UpdateState(MonoBehaviour b) {
            if (deferDepth > 0) { if (!b.deferredMark) { b.deferredMark = true; deferred.Add(b); } return; }
            if (b.destroyed) return;
            var go = b.gameObject;
            bool live = go.live;
            if (!live) StopCoroutines(b);
            if (!b.awoken) {
                if (!live) return;
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed) return;
                live = go.live;
            }
            bool want = live && b.m_Enabled;
            if (want && !b.enabledState) { b.enabledState = true; Call(b, "OnEnable"); }
            else if (!want && b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
        }
        internal static void Refresh(GameObject go) {
            foreach (var g in go.Hierarchy().ToArray())
                foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b) UpdateState(b);
        }
        internal static void BuildDeferred(Action build) {
            deferDepth++;
            try { build(); } finally { deferDepth--; }
            if (deferDepth > 0) return;
            var list = deferred.ToArray();
            deferred.Clear();
            foreach (var b in list) { b.deferredMark = false; UpdateState(b); }
        }
        static bool Running(MonoBehaviour b) { return b.enabledState && !b.destroyed && !b.destroyPending && !b.gameObject.destroyPending; }
        static void Broadcast(string message) {
            foreach (var b in behaviours.ToArray()) {
                if (!Running(b)) continue;
                if (!b.started) { b.started = true; Call(b, "Start"); if (!Running(b)) continue; }
                Call(b, message);
            }
        }

        // ---- destruction ----
        internal static void DestroyNow(Object obj) {
            if (obj.destroyed) return;
            if (obj is GameObject go) {
                var gos = go.Hierarchy().ToList();
                var bs = gos.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (var b in bs) if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
                foreach (var b in bs) if (b.awoken && !b.destroyed) Call(b, "OnDestroy");
                foreach (var g in gos) {
                    foreach (var c in g.components.ToArray()) Kill(c);
                    g.destroyed = g.destroyPending = true;
                    GameObject.all.Remove(g);
                }
                var p = go.transform.m_Parent;
                if (p != null) p.children.Remove(go.transform);
            } else if (obj is Component c) {
                if (c is Transform) return;
                if (c is MonoBehaviour b) {
                    if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                }
                Kill(c);
                c.gameObject.components.Remove(c);
            } else obj.destroyed = true;
        }
        static void Kill(Component c) {
            if (c.destroyed) return;
            if (c is MonoBehaviour b) StopCoroutines(b);
            c.destroyed = c.destroyPending = true;
            c.OnInternalDestroy();
        }
        static void EndOfFrame() {
            var due = timedDestroys.Where(p => p.Value <= time + 1e-6).ToList();
            timedDestroys.RemoveAll(due.Contains);
            foreach (var p in due) Object.Destroy(p.Key);
            while (pendingDestroys.Count > 0) {
                var list = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine) {
            if (routine == null) return null;
            if (!b.gameObject.live) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour b) {
            foreach (var c in coroutines) if (c.owner == b) c.done = true;
        }
        static void Advance(Coroutine c) {
            while (!c.done) {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); } catch (Exception e) { LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more) {
                    c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    c.done = true;
                    // A coroutine that waits for this one goes on at once.
                    foreach (var waiter in coroutines.ToArray()) if (waiter.wait == c && !waiter.done) Advance(waiter);
                    return;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.frame = frameCount;
                if (y is WaitForSeconds w) c.until = time + w.seconds;
                return;
            }
        }
        static void ResumeCoroutines(bool fixedPhase) {
            foreach (var c in coroutines.ToArray()) {
                if (c.done || c.owner.destroyed) { c.done = true; continue; }
                bool ready;
                if (c.wait is WaitForFixedUpdate) ready = fixedPhase;
                else if (fixedPhase) ready = false;
                else if (c.wait is WaitForSeconds) ready = time >= c.until - 1e-6;
                else if (c.wait is Coroutine other) ready = other.done;
                else ready = frameCount > c.frame;
                if (ready) Advance(c);
            }
        }

        // ---- levels ----
        internal static void LoadLevel(int index, bool additive) {
            // Outside a frame (the host starting the game) a level loads at once; otherwise at the next frame.
            if (inFrame || loading || deferDepth > 0) pendingLoads.Add(new KeyValuePair<int, bool>(index, additive));
            else DoLoad(index, additive);
        }
        static void DoLoad(int index, bool additive) {
            if (!levels.TryGetValue(index, out var build)) {
                Debug.LogError("Level '" + index + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive) {
                foreach (var go in GameObject.all.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.assetRoot && !go.dontDestroyOnLoad) DestroyNow(go);
            }
            loading = true;
            try { BuildDeferred(build); } finally { loading = false; }
            foreach (var b in behaviours.ToArray()) if (b.enabledState && !b.destroyed) Call(b, "OnLevelWasLoaded", index, true);
        }

        // ---- the frame ----
        internal static void Step() {
            // Each frame lasts exactly fixedDeltaTime of real time, so at timeScale 1 exactly one
            // FixedUpdate runs per frame; Unity's frames take as long as the machine needs, and
            // their deltaTime varies.
            float dt = fixedDeltaTime;
            frameCount++;
            realtime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            Input.NewFrame();
            inFrame = true;
            try {
                while (pendingLoads.Count > 0) {
                    var l = pendingLoads[0];
                    pendingLoads.RemoveAt(0);
                    DoLoad(l.Key, l.Value);
                }
                for (int i = 0; i < 10; i++) {
                    var starting = behaviours.Where(b => !b.started && Running(b)).ToArray();
                    if (starting.Length == 0) break;
                    foreach (var b in starting) if (!b.started && Running(b)) { b.started = true; Call(b, "Start"); }
                }
                fixedAccum += deltaTime;
                while (fixedDeltaTime > 0 && fixedAccum >= fixedDeltaTime - 1e-6) {
                    fixedAccum -= fixedDeltaTime;
                    inFixed = true;
                    try {
                        Broadcast("FixedUpdate");
                        Physics.Simulate(fixedDeltaTime);
                        ResumeCoroutines(true);
                    } finally { inFixed = false; }
                }
                Broadcast("Update");
                ResumeCoroutines(false);
                Animation.SendEvents();
                Broadcast("LateUpdate");
                GUI.texts.Clear();
                // OnGUI runs once per frame here, after the label texts are cleared; Unity calls
                // OnGUI several times per frame, once for each GUI event.
                Broadcast("OnGUI");
                EndOfFrame();
            } finally { inFrame = false; }
        }

        internal static void Reset() {
            foreach (var go in GameObject.all.ToArray()) {
                foreach (var c in go.components.ToArray()) Kill(c);
                go.destroyed = go.destroyPending = true;
            }
            GameObject.all.Clear();
            behaviours.Clear(); coroutines.Clear(); pendingDestroys.Clear(); timedDestroys.Clear();
            levels.Clear(); pendingLoads.Clear(); deferred.Clear(); GUI.texts.Clear();
            deferDepth = 0; frameCount = 0;
            time = realtime = fixedAccum = 0;
            deltaTime = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
            inFixed = inFrame = loading = false;
            platform = RuntimePlatform.LinuxPlayer;
            Input.Reset();
            Physics.ResetState();
            PlayerPrefs.Reload();
        }
    }

    // The host's part (not in Unity): what the player application does around the scripts.
    public static class EngineHost {
        static string m_PrefsPath;
        // The local application data folder, made when missing (else "" would put the prefs in the working folder).
        public static string prefsPath {
            get {
                return m_PrefsPath ?? (m_PrefsPath = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "HuntingGame", "prefs.txt"));
            }
            set { m_PrefsPath = value; PlayerPrefs.Reload(); }
        }
        public static RuntimePlatform platform { set { Engine.platform = value; } }
        // The texts GUI.Label showed in the last frame's OnGUI.
        public static string[] guiTexts { get { return GUI.texts.ToArray(); } }
        // Every object gone, levels and input cleared, time at zero, prefs reloaded from prefsPath.
        public static void Reset() { Engine.Reset(); }
        public static void RegisterLevel(int index, Action build) { Engine.levels[index] = build; }
        // A prefab asset: outside the scene, no lifecycle, not found; Object.Instantiate gives a live copy.
        public static GameObject CreatePrefab(string name) {
            GameObject go = null;
            Engine.BuildDeferred(() => { go = new GameObject(name); go.assetRoot = true; });
            return go;
        }
        // One frame of Time.fixedDeltaTime real time.
        public static void Step() { Engine.Step(); }
        public static void Run(float seconds) {
            for (double end = Engine.realtime + seconds - 1e-4; Engine.realtime < end;) Engine.Step();
        }
        public static void SetKey(string name, bool held) { Input.SetKey(name, held); }
        public static void Quit() { PlayerPrefs.Save(); }
    }

    public static class Time {
        /// <summary>
        /// Always the frame's time here, also inside FixedUpdate, where Unity returns
        /// Time.fixedTime instead.
        /// </summary>
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.inFixed ? Engine.fixedDeltaTime * (Engine.timeScale > 0 ? 1 : 0) : Engine.deltaTime; } }
        public static float fixedDeltaTime { get { return Engine.fixedDeltaTime; } set { Engine.fixedDeltaTime = value; } }
        /// <summary>
        /// Counts only stepped frames, at fixedDeltaTime each, not the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = Math.Max(0f, value); } }
    }

    public static class Application {
        /// <summary>
        /// LinuxPlayer unless the host sets another value, not the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return Engine.platform; } }
        public static bool isEditor { get { return false; } }
        public static void LoadLevel(int index) { Engine.LoadLevel(index, false); }
        public static void LoadLevelAdditive(int index) { Engine.LoadLevel(index, true); }
        /// <summary>
        /// Only logs the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application > OpenURL " + url); }
    }

    public static class Screen {
        /// <summary>
        /// A fixed 1024 by 768 here, whatever the window; Unity reports the current screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    /// <summary>
    /// Writes to standard output, with Warning: or Error: prefixes and no stack trace; Unity's log
    /// records a stack trace with each message.
    /// </summary>
    public static class Debug {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
    }
}
