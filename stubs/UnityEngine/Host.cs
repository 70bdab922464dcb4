// Stand-in for the Unity engine player loop and scene manager, as the host side the start drives (not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances time by exactly this much. Unity measures deltaTime from the real
        /// frame time, so in Unity it varies from frame to frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static int frameCount;
        public static bool quitRequested;
        public static event Action<string> log;
        public static event Action frameTick;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<(int index, bool additive, AsyncOperation op)> loads = new List<(int, bool, AsyncOperation)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool inFrame;

        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); routines.Clear(); resources.Clear(); doomed.Clear(); scenes.Clear(); loads.Clear();
            frameCount = 0;
            quitRequested = inFrame = false;
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Time.deltaTime = FrameTime;
            Application.loadedLevel = 0;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Input.Reset();
            PlayerPrefs.Load();
            Random.Seed();
            Physics.touching.Clear();
        }

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
        public static void LoadScene(string name) => Load(name, false, false);
        public static void RegisterResource(string path, Object asset) => resources[path] = asset;
        public static void PressKey(KeyCode key) => Input.Press(key);
        public static void SetPointer(Vector3 screenPos, bool down) => Input.Pointer(screenPos, down);

        public static GameObject Prefab(GameObject go)
        {
            Change(go, () => go.prefab = true);
            return go;
        }

        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end && !quitRequested) Step();
        }

        public static void Step()
        {
            inFrame = true;
            Time.deltaTime = FrameTime * Time.timeScale;
            Input.Latch();
            while (loads.Count > 0)
            {
                var l = loads[0];
                if (l.op != null && !l.op.allowSceneActivation) break;
                loads.RemoveAt(0);
                Apply(l.index, l.additive);
                if (l.op != null) l.op.isDone = true;
            }
            foreach (Component c in components.ToArray())
                if (!c.started && c.awoken && Live(c) && !c.gameObject.dying) // destroyed before its first frame: never starts
                {
                    c.started = true;
                    if (Send(c, "Start") is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
                }
            // FixedUpdate and the physics pass run exactly once per frame, just before Update.
            // Unity drives them from a separate fixed timestep, so one Unity frame may run them
            // zero, one or several times.
            Broadcast("FixedUpdate");
            Physics.Simulate();
            Broadcast("Update");
            foreach (Coroutine r in routines.ToArray())
                if (!r.done && r.Ready) r.Resume();
            foreach (Component c in components.ToArray())
                if (Live(c)) c.Tick();
            frameTick?.Invoke();
            Broadcast("LateUpdate");
            // OnGUI gets one call per frame here. Unity calls it once per GUI event, which is
            // often more than once in a frame.
            Broadcast("OnGUI");
            for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            Input.Clear();
            Time.time += Time.deltaTime;
            // Unscaled time moves by the same fixed step each frame instead of following the wall
            // clock as it does in Unity.
            Time.unscaledTime += FrameTime;
            frameCount++;
            inFrame = false;
        }

        internal static void Log(string text)
        {
            if (log != null) log(text);
            else Console.WriteLine(text);
        }

        static bool Live(Component c) => !c.destroyed && (c as Behaviour)?.enabled != false && c.gameObject.activeInHierarchy;

        static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
                if (c.started && Method(c.GetType(), message) != null && Live(c)) Send(c, message);
        }

        // A message is the most derived declaration of that name, private ones too.
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static object Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Runs a change that may switch an object's activeInHierarchy, then wakes or sleeps its hierarchy.
        internal static void Change(GameObject g, Action change)
        {
            bool was = g.activeInHierarchy;
            change();
            if (g.activeInHierarchy != was) Propagate(g, !was);
        }

        internal static void Enter(GameObject g)
        {
            if (g.activeInHierarchy) Propagate(g, true);
        }

        static void Propagate(GameObject g, bool on)
        {
            foreach (Component c in g.comps.ToArray())
                if (on) Wake(c);
                else Sleep(c);
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.active) Propagate(t.gameObject, on);
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if ((c as Behaviour)?.enabled != false && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        static void Sleep(Component c)
        {
            if (c.awoken && (c as Behaviour)?.enabled != false) Send(c, "OnDisable");
            foreach (Coroutine r in routines.ToArray())
                if (r.owner == c) r.Stop();
        }

        // Destroy acts at the end of the frame (at once from outside a frame).
        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed || o.dying) return;
            o.dying = true;
            doomed.Add(o);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Propagate(g, false);
                g.transform._parent?.children.Remove(g.transform);
                KillTree(g);
            }
            else if (o is Component c)
            {
                if (c.gameObject.activeInHierarchy) Sleep(c);
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
            o.destroyed = true;
        }

        static void KillTree(GameObject g)
        {
            foreach (Transform t in g.transform.children.ToArray()) KillTree(t.gameObject);
            foreach (Component c in g.comps)
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            g.destroyed = true;
        }

        internal static AsyncOperation Load(object scene, bool additive, bool async)
        {
            var found = scenes.Where(s => scene is int i ? s.Key == i : s.Value.name == (string)scene).ToList();
            AsyncOperation op = async ? new AsyncOperation() : null;
            if (found.Count == 0) Debug.LogError("Level '" + scene + "' couldn't be loaded because it has not been registered");
            else if (inFrame || async) loads.Add((found[0].Key, additive, op));
            else Apply(found[0].Key, additive);
            return op;
        }

        static void Apply(int index, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject g in objects.ToArray())
                    if (g.transform.parent == null && !g.keep && !g.prefab) Kill(g);
                objects.RemoveAll(g => g.destroyed);
                components.RemoveAll(c => c.destroyed);
                Application.loadedLevel = index;
            }
            scenes[index].build();
        }
    }
}
