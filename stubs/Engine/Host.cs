// Stand-in for the Unity player loop: frames, scene loading, life cycle, destruction, timers, and the Host API.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static System.Action<string> Output = System.Console.WriteLine;
        public static bool QuitRequested;
        public static Vector3 Pointer, Acceleration;
        public static bool PointerDown;
        public static List<(GameObject owner, string text)> GuiLabels = new List<(GameObject, string)>();

        internal class Pending { public MonoBehaviour m; public string name; public double at; public System.Action a; }
        internal static List<GameObject> all = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<Pending> invokes = new List<Pending>(), timers = new List<Pending>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Object> dying = new List<Object>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static Dictionary<string, (int index, System.Action build)> scenes = new Dictionary<string, (int, System.Action)>();
        static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal static double time, realTime, levelStart, fixedTime;
        internal static float delta, realDelta;
        internal static int frame;
        internal static bool building;
        internal static string pendingLoad;
        internal static bool down, prevDown, up;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static MonoBehaviour current;

        public static void Write(string line) { Output(line); }
        public static void Register(string scene, int buildIndex, System.Action build) { scenes[scene] = (buildIndex, build); }
        public static void RegisterResource(string path, Object o) { resources[path] = o; }
        public static void PressKey(KeyCode k) { nextKeys.Add(k); }
        public static void After(float seconds, System.Action a) { timers.Add(new Pending { at = realTime + seconds, a = a }); }
        public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.file = value; PlayerPrefs.Load(); } }

        public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

        public static List<GameObject> Roots()
        {
            return all.FindAll(g => !g.destroyed && !g.prefab && g.transform.parent == null);
        }

        public static void Reset()
        {
            foreach (var g in all) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            all.Clear(); kept.Clear(); invokes.Clear(); timers.Clear(); routines.Clear(); dying.Clear();
            resources.Clear(); scenes.Clear(); GuiLabels.Clear(); Physics.contacts.Clear();
            time = realTime = levelStart = fixedTime = 0; delta = realDelta = 0; frame = 0;
            Time.timeScale = 1; building = false; pendingLoad = null;
            Pointer = Acceleration = Vector3.zero; PointerDown = down = prevDown = up = false;
            keys.Clear(); nextKeys.Clear(); QuitRequested = false; PlayerPrefs.values = null;
        }

        public static void Run(float seconds)
        {
            int n = System.Math.Max(1, (int)System.Math.Round(seconds * 60));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Every frame advances exactly 1/60 s of real time, unlike Unity, which measures each
            // frame's length.
            realDelta = 1f / 60; realTime += realDelta;
            delta = realDelta * Time.timeScale; time += delta;
            down = PointerDown && !prevDown; up = !PointerDown && prevDown; prevDown = PointerDown;
            keys = nextKeys; nextKeys = new HashSet<KeyCode>();
            Due(timers, realTime, p => Guard(p.a));
            foreach (var m in Live()) if (m.on && !m.started) { m.started = true; Call(m, "Start"); }
            float d = delta;
            for (delta = 0.02f; fixedTime + 0.02 <= time + 1e-6; fixedTime += 0.02)
            {
                Each("FixedUpdate");
                Physics.Step(0.02f);
            }
            delta = d;
            Each("Update");
            foreach (var g in all.ToArray()) foreach (var c in g.comps.ToArray()) if (c is Animator a) a.Step(delta);
            Due(invokes, time, p => { if (!p.m.destroyed) Call(p.m, p.name); });
            foreach (var c in routines.ToArray())
                if (!c.done && (c.wait is Coroutine s ? s.done : c.wait is WaitForSeconds ? time >= c.until - 1e-5 : frame > c.frame)) Step(c);
            routines.RemoveAll(c => c.done);
            Each("LateUpdate");
            GuiLabels.Clear();
            Each("OnGUI");
            while (dying.Count > 0) { var o = dying[0]; dying.RemoveAt(0); Kill(o, true); }
            if (pendingLoad != null) Load();
        }

        static List<MonoBehaviour> Live()
        {
            var l = new List<MonoBehaviour>();
            foreach (var g in all) foreach (var c in g.comps) if (c is MonoBehaviour m && m.on) l.Add(m);
            return l;
        }
        static void Each(string message) { foreach (var m in Live()) if (m.on && m.started) Call(m, message); }

        static void Due(List<Pending> list, double now, System.Action<Pending> run)
        {
            var due = list.FindAll(p => p.at <= now + 1e-5);
            due.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (var p in due) if (list.Remove(p)) run(p);
        }

        internal static void Guard(System.Action a)
        {
            try { a(); }
            catch (System.Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                var f = new System.Diagnostics.StackTrace(e).GetFrame(0)?.GetMethod();
                Output("log: error: " + e.GetType().Name + ": " + e.Message + (f != null ? " (at " + f.DeclaringType?.Name + "." + f.Name + ")" : ""));
            }
        }

        internal static MethodInfo Find(System.Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var r)) return r;
            for (var b = t; b != null && r == null; b = b.BaseType)
                foreach (var m in b.GetMethods(Own))
                    if (m.Name == name && m.GetParameters().Length <= 1) { r = m; break; }
            return methods[(t, name)] = r;
        }

        internal static void Call(MonoBehaviour c, string name, object arg = null)
        {
            var m = Find(c.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            var was = current;
            current = c;
            Guard(() =>
            {
                object[] args = null;
                if (ps.Length == 1)
                {
                    var pt = ps[0].ParameterType;
                    if (arg != null && !pt.IsInstanceOfType(arg) && arg is System.IConvertible) arg = System.Convert.ChangeType(arg, pt);
                    args = new[] { arg == null && pt.IsValueType ? System.Activator.CreateInstance(pt) : arg };
                }
                if (m.Invoke(c, args) is IEnumerator e) StartRoutine(c, e, null);
            });
            current = was;
        }

        internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator e, string name)
        {
            if (!m.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            if (e == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            var c = new Coroutine { e = e, owner = m, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                bool more = false;
                Guard(() => more = c.e.MoveNext());
                if (!more) { c.done = true; return; }
                object y = c.e.Current;
                if (y is IEnumerator n) y = StartRoutine(c.owner, n, null);
                if (y is Coroutine s && s.done) continue;
                c.wait = y; c.frame = frame;
                if (y is WaitForSeconds w) c.until = time + w.seconds;
                return;
            }
        }

        internal static void Sync(GameObject g)
        {
            if (building) return;
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) SyncOne(m);
            foreach (var t in g.transform.children.ToArray()) Sync(t.gameObject);
        }

        internal static void SyncOne(MonoBehaviour m)
        {
            if (building || m.destroyed) return;
            var g = m.gameObject;
            if (g.activeInHierarchy && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
            bool live = g.activeInHierarchy && !m.destroyed;
            if (!live) foreach (var c in routines) if (c.owner == m) c.done = true;
            if (live && m.enabled && !m.on) { m.on = true; Call(m, "OnEnable"); }
            else if ((!live || !m.enabled) && m.on) { m.on = false; Call(m, "OnDisable"); }
        }

        internal static void Destroy(Object o)
        {
            // Destroying a Transform is silently ignored here, while Unity logs an error.
            if (o == null || o is Transform) return;
            dying.Add(o);
        }

        static void Kill(Object o, bool detach)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                if (detach && g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject, false);
                foreach (var c in g.comps.ToArray()) Kill(c, false);
                g.destroyed = true;
                all.Remove(g); kept.Remove(g);
                return;
            }
            var comp = (Component)o;
            if (comp is MonoBehaviour m)
            {
                if (m.on) { m.on = false; Call(m, "OnDisable"); }
                if (m.awoken) Call(m, "OnDestroy");
                foreach (var c in routines) if (c.owner == m) c.done = true;
                invokes.RemoveAll(p => p.m == m);
            }
            comp.destroyed = true;
            if (detach) comp.gameObject.comps.Remove(comp);
        }

        internal static void RequestLoad(string name, int index)
        {
            if (name == null) foreach (var kv in scenes) if (kv.Value.index == index && index >= 0) name = kv.Key;
            if (name == null || !scenes.ContainsKey(name))
            {
                // Unity logs this as an error; here it goes out through Debug.Log.
                Debug.Log("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingLoad = name;
        }

        static void Load()
        {
            string name = pendingLoad;
            pendingLoad = null;
            foreach (var g in Roots()) if (!kept.Contains(g)) Kill(g, false);
            invokes.RemoveAll(p => p.m.destroyed);
            routines.RemoveAll(c => c.done || c.owner.destroyed);
            building = true;
            try { scenes[name].build(); }
            finally { building = false; }
            levelStart = time;
            foreach (var g in Roots()) Sync(g);
            Output("scene: " + name);
        }

        internal static Object Clone(Object o, bool place, Vector3 pos, Quaternion rot)
        {
            var src = o is Component oc ? oc.gameObject : (GameObject)o;
            var map = new Dictionary<Object, Object>();
            bool b = building;
            building = true;
            var copy = Copy(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Value is Component c && !(c is Transform))
                    foreach (var f in Fields(c)) f.SetValue(c, Remap(f.GetValue(c), map));
            if (place) { copy.transform.position = pos; copy.transform.rotation = rot; }
            building = b;
            Sync(copy);
            return map[o];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { active = s.active, tag = s.tag };
            if (s.transform is RectTransform) g.AddComponent<RectTransform>();
            s.transform.CopyTo(g.transform);
            map[s] = g; map[s.transform] = g.transform;
            foreach (var c in s.comps)
            {
                if (c is Transform) continue;
                var n = (Component)System.Activator.CreateInstance(c.GetType());
                // Every instance field is copied to the clone, private and non-serialized ones
                // included, unlike Unity's Instantiate, which copies only serialized fields.
                foreach (var f in Fields(c)) f.SetValue(n, f.GetValue(c));
                n.gameObject = g;
                if (n is MonoBehaviour m) m.awoken = m.started = m.on = false;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (var t in s.transform.children) Copy(t.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        const BindingFlags Own = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static IEnumerable<FieldInfo> Fields(Object o)
        {
            for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Own)) yield return f;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object ob) return map.TryGetValue(ob, out var r) ? r : v;
            if (v is System.Array a && !(v is string))
            {
                var n = (System.Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)System.Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }
    }
}
