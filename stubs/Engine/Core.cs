// Stand-in for the Unity engine core: Object, GameObject, Component, MonoBehaviour, messages, Invoke, coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        internal int id = ++ids;
        internal bool destroyed;
        string n;
        public virtual string name { get { return n; } set { n = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        /// <summary>
        /// Gives just the name, unlike Unity, which appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object o) { Host.Destroy(o); }
        public static void DontDestroyOnLoad(Object o) { if (o is Component c) o = c.gameObject; Host.kept.Add((GameObject)o); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, false, default(Vector3), default(Quaternion)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Host.Clone(original, true, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool active = true, prefab;
        public Transform transform;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            Host.all.Add(this);
        }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool v) { if (active == v) return; active = v; Host.Sync(this); }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T r) return r; return default(T); }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T r) l.Add(r); return l.ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l, bool all)
        {
            if (!all && !g.active) return;
            foreach (var c in g.comps) if (c is T r) l.Add(r);
            foreach (var t in g.transform.children) Collect(t.gameObject, l, all);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(System.Type t)
        {
            var c = (Component)System.Activator.CreateInstance(t);
            c.gameObject = this;
            if (c is Transform nt) { transform.MoveTo(nt); return nt; }
            comps.Add(c);
            if (c is MonoBehaviour m) Host.SyncOne(m);
            return c;
        }
        public void SendMessage(string method, object value = null)
        {
            // A message with no receiver is silently skipped here, unlike Unity, whose default
            // SendMessage logs an error.
            if (!activeInHierarchy) return;
            foreach (var c in comps.ToArray()) if (c is MonoBehaviour m && !m.destroyed) Host.Call(m, method, value);
        }
    }


    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string method, object value = null)
        {
            gameObject.SendMessage(method, value);
        }
    }

    public class Behaviour : Component
    {
        bool en = true;
        public bool enabled
        {
            get { return en; }
            set { if (en == value) return; en = value; if (this is MonoBehaviour m) Host.SyncOne(m); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;

        public static void print(object message) { Debug.Log(message); }
        /// <summary>
        /// The method name is not checked here; Unity logs an error when Invoke can't find the
        /// method.
        /// </summary>
        public void Invoke(string method, float delay) { Host.invokes.Add(new Host.Pending { m = this, name = method, at = Host.time + delay }); }
        public bool IsInvoking(string method) => Host.invokes.Exists(p => p.m == this && p.name == method);

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string method)
        {
            var mi = Host.Find(GetType(), method);
            if (mi == null || !gameObject.activeInHierarchy) return Host.StartRoutine(this, null, method);
            return Host.StartRoutine(this, (IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new object[1]), method);
        }
        public void StopCoroutine(string method) { foreach (var c in Host.routines) if (c.owner == (object)this && c.name == method) c.done = true; }
    }

    public sealed class Coroutine
    {
        internal IEnumerator e;
        internal MonoBehaviour owner;
        internal string name;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }
    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
