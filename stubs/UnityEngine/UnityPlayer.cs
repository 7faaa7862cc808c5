// Stand-in for the Unity engine (the game's engine, not available here): the player that loads scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityPlayer
    {
        public static float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Coroutine> _routines = new List<Coroutine>();
        static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static HashSet<KeyValuePair<Collider, Collider>> _touching = new HashSet<KeyValuePair<Collider, Collider>>();
        internal static AsyncOperation pending;
        internal static bool building, inFrame;
        internal static int frame;
        internal static double time;

        public static void RegisterScene(int buildIndex, Action build) { _scenes[buildIndex] = build; }

        // An asset is never in the scene and never awakened; with a path, Resources finds it there.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.asset = true;
            if (path != null) prefabs[path] = prefab;
        }

        public static void SetFolders(string dataPath, string persistentDataPath)
        {
            Application.dataPath = dataPath;
            Application.persistentDataPath = Directory.CreateDirectory(persistentDataPath).FullName;
        }

        /// <summary>
        /// Only Start, Update, coroutines, bodies, trigger entries and animations run here; Unity
        /// also sends FixedUpdate, LateUpdate, OnEnable, OnTriggerStay and OnTriggerExit, none of
        /// which happen in this loop.
        /// </summary>
        public static void Frame()
        {
            inFrame = true;
            frame++;
            var behaviours = comps.OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours)
                if (!b.started && b.awoken && b.enabled && b.Alive) { b.started = true; Send(b, "Start"); }
            foreach (var b in behaviours)
                if (b.started && b.enabled && b.Alive) Send(b, "Update");
            foreach (var c in _routines.ToList())
                if (!c.stopped && c.frame != frame && Ready(c)) Step(c);
            float dt = Time.deltaTime;
            // Bodies move once per frame by the frame time here, while Unity steps physics by
            // Time.fixedDeltaTime, which this loop does not use.
            foreach (var r in comps.OfType<Rigidbody>().Where(r => r.Alive).ToList()) r.Step(dt);
            Triggers();
            foreach (var a in comps.OfType<Animation>().Where(a => a.Alive).ToList()) a.Step(dt);
            foreach (var op in loads.ToList())
                if ((op.progress = Math.Min(0.9f, ++op.frames / 10f)) >= 0.9f && op.allowSceneActivation && loads.Remove(op)) pending = op;
            time += dt;
            Input.phase = 0;
            inFrame = false;
            var p = pending;
            if (p == null) return;
            pending = null;
            Load(p.level);
            p.progress = 1;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) Frame();
        }

        // The mouse moves there and button 0 is down for one Frame(), which this runs; it is up in the frame after.
        public static void Press(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.phase = 1;
            Frame();
        }

        public static void Reset()
        {
            foreach (var go in objects.ToList()) Object.DestroyNow(go);
            _routines.Clear();
            _scenes.Clear();
            prefabs.Clear();
            loads.Clear();
            _touching.Clear();
            PlayerPrefs.DeleteAll();
            Input.phase = 0;
            Input.mousePosition = Vector3.zero;
            Application.loadedLevel = -1;
            pending = null;
            time = 0;
            frame = 0;
            inFrame = false;
        }

        // Destroys each root not kept by DontDestroyOnLoad, builds the scene with Awakes held back, then awakes in creation order.
        internal static void Load(int index)
        {
            Action build;
            if (!_scenes.TryGetValue(index, out build))
            {
                Debug.LogError("Level " + index + " is not registered.");
                return;
            }
            foreach (var go in objects.ToList())
                if (go.transform.parent == null && !go.asset && !go.keep) Object.DestroyNow(go);
            Application.loadedLevel = index;
            building = true;
            try { build(); }
            finally { building = false; }
            AwakeAll(comps.OfType<MonoBehaviour>());
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was && !now)
            {
                foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true)) StopRoutines(b, null);
                // A body switched off loses the forces not yet applied.
                foreach (var r in go.GetComponentsInChildren<Rigidbody>(true)) r._force = Vector3.zero;
            }
            if (!was && now && !building) AwakeAll(go.GetComponentsInChildren<MonoBehaviour>(true));
        }

        internal static void AwakeAll(IEnumerable<MonoBehaviour> list)
        {
            foreach (var b in list.OrderBy(b => b.GetInstanceID()).ToList())
                if (!b.awoken && b.Alive) { b.awoken = true; Send(b, "Awake"); }
        }

        // Messages are found by name, private ones too; an exception is logged and the player goes on, as in Unity.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            try
            {
                var m = Method(b.GetType(), message, args.Length);
                var routine = m == null ? null : m.Invoke(b, args) as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            Dictionary<string, MethodInfo> byName;
            MethodInfo m;
            if (!_methods.TryGetValue(type, out byName)) _methods[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(Object.Declared).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return byName[name] = m;
        }

        // Pairs of colliders, one a trigger, that start to overlap get OnTriggerEnter(other) on both sides.
        static void Triggers()
        {
            var cols = comps.OfType<Collider>().Where(c => c.Alive).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // No Rigidbody is needed on either collider here, while Unity sends trigger
                    // messages only when one of the two has a Rigidbody.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || Physics.ignoredLayers[a.gameObject.layer, b.gameObject.layer]
                        || !a.bounds.Intersects(b.bounds)) continue;
                    var pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    if (_touching.Contains(pair)) continue;
                    SendAll(a.gameObject, b);
                    SendAll(b.gameObject, a);
                }
            _touching = now;
        }

        static void SendAll(GameObject go, Collider other)
        {
            foreach (var s in go.components.OfType<MonoBehaviour>().ToList()) if (s.Alive) Send(s, "OnTriggerEnter", other);
        }

        // Runs the routine at once to its first yield.
        internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator routine, string name)
        {
            if (!b.Alive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine, name = name };
            _routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour b, string name)
        {
            foreach (var c in _routines.Where(c => c.owner == b && (name == null || c.name == name)).ToList())
            {
                c.stopped = true;
                _routines.Remove(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.wait is WaitForSeconds) return time >= c.resumeAt - 1e-6;
            var k = c.wait as Coroutine;
            if (k != null) return k.finished;
            var w = c.wait as WWW;
            if (w != null) return w.isDone;
            // A routine that yields an AsyncOperation or any other value goes on in the next frame
            // here, while Unity holds it on an AsyncOperation until that is done.
            return true;
        }

        static void Step(Coroutine c)
        {
            c.frame = frame;
            while (true)
            {
                bool more = false;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); _routines.Remove(c); c.stopped = true; }
                if (c.stopped) return;
                if (!more)
                {
                    // A routine waiting for this one goes on at once, as in Unity.
                    c.finished = true;
                    _routines.Remove(c);
                    var w = c.waiter;
                    if (w != null && !w.stopped && w.wait == c) Step(w);
                    return;
                }
                c.wait = c.routine.Current;
                var s = c.wait as WaitForSeconds;
                if (s != null) c.resumeAt = time + s.seconds;
                var done = c.wait as Coroutine;
                if (done == null || !done.finished) break;
            }
            var k = c.wait as Coroutine;
            if (k != null) k.waiter = c;
        }
    }
}
