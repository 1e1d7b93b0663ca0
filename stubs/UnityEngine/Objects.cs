// Stand-in for the Unity engine: objects, components, the life cycle and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        /// <summary>
        /// Members of a destroyed object stay usable here. Unity throws MissingReferenceException
        /// when a destroyed object's members are accessed.
        /// </summary>
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        internal object Copy() { return MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original)
        {
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            var go = CloneTree(srcGo, map, made);
            go.name = srcGo.name + "(Clone)";
            foreach (var c in made) RemapFields(c, map);
            go.transform._parent = null;
            Engine.SyncTree(go);
            return original is GameObject ? go : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> made)
        {
            var go = new GameObject(src.name, null) { _active = src._active };
            map[src] = go;
            foreach (var c in src.comps)
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and shares any reference value that RemapFields does not replace. Unity's
                // Instantiate copies only serialized fields and gives the others their initial
                // values.
                var cc = (Component)c.Copy();
                cc.gameObject = go;
                if (cc is Behaviour b) b.awoken = b.live = b.started = false;
                go.comps.Add(cc);
                map[c] = cc;
                made.Add(cc);
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map, made);
            return go;
        }

        // Fields that point inside the copied hierarchy point at the copies, as in Unity.
        static void RemapFields(object o, Dictionary<object, object> map)
        {
            for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(o);
                    if (v == null || f.IsInitOnly) continue;
                    if (v is Object) { if (map.TryGetValue(v, out var m)) f.SetValue(o, m); }
                    else if (v is Array a)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is object e && map.TryGetValue(e, out var m)) na.SetValue(m, i);
                        f.SetValue(o, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in l) nl.Add(e != null && map.TryGetValue(e, out var m) ? m : e);
                        f.SetValue(o, nl);
                    }
                    else if (v is Events.UnityEventBase ev) f.SetValue(o, ev.CopyEvent());
                }
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Engine.destroyQueue.Add((obj, Time.time + t));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Live<T>().ToArray(); }
        public static Object FindObjectOfType(Type type) { return Engine.Live<Object>().FirstOrDefault(type.IsInstanceOfType); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool _active = true, isAsset, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { comps.Add(new Transform { gameObject = this }); }
        internal GameObject(string name, object noTransform)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            if (!isAsset) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)comps[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            comps.Add(c);
            if (c is Behaviour b) Engine.Sync(b);
            return c;
        }

        public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Walk(this, go => { if (includeInactive || go.activeInHierarchy) list.AddRange(go.comps.OfType<T>()); });
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches. Unity's GameObject.Find also accepts a '/'-separated
            // path, such as a parent name followed by a child name.
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        internal static void Walk(GameObject go, Action<GameObject> act)
        {
            act(go);
            foreach (var ch in go.transform.children.ToArray()) Walk(ch.gameObject, act);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles does nothing here. Unity's default SendMessage
            // logs a "has no receiver" error in that case.
            foreach (var c in comps.OfType<MonoBehaviour>().ToArray()) Engine.Call(c, methodName, value);
        }

    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, live, started;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled != value) { _enabled = value; Engine.Sync(this); } }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int readyFrame;
        internal float resumeAt;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(co);
            // On an inactive GameObject, Resume marks the coroutine done without any message.
            // Unity refuses to start it and logs that the game object is inactive.
            Engine.Resume(co);
            return co;
        }
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
    }

    /// <summary>The stand-in's own frame loop: runs the scripts frame by frame the way the engine does.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static int frame;
        internal static bool buildingAsset, loading;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Pending> invokes = new List<Pending>();
        internal class Pending { public MonoBehaviour owner; public string method; public float due, rate; }
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs frames for the given span of unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Step();
        }

        public static void Step()
        {
            SceneManagement.SceneManager.LoadPending();
            frame++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
                        Input.BeginFrame();
            List<Behaviour> fresh;
            while ((fresh = Live<Behaviour>().Where(b => b.live && !b.started).ToList()).Count > 0)
                foreach (var b in fresh) if (b.live && !b.started) { b.started = true; Call(b, "Start", null); }
            foreach (var b in Live<Behaviour>().ToList()) if (b.live && b.started) Call(b, "Update", null);
            foreach (var p in invokes.ToList())
            {
                if (p.owner == null) { invokes.Remove(p); continue; }
                while (p.due <= Time.time && invokes.Contains(p))
                {
                    if (p.rate < 0) invokes.Remove(p); else p.due += Math.Max(p.rate, 1e-4f);
                    Call(p.owner, p.method, null);
                }
            }
            foreach (var co in coroutines.ToList())
                if (!co.done && frame >= co.readyFrame && co.resumeAt <= Time.time) Resume(co);
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Live<Behaviour>().ToList()) if (b.live && b.started) Call(b, "LateUpdate", null);
            foreach (var d in destroyQueue.ToList()) if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Destroys every object, kept ones too, and forgets pending calls; for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); SceneManagement.SceneManager.pending.Clear();
            Time.timeScale = 1;
            Application.loadedLevelName = "";
        }

        internal static void Resume(Coroutine co)
        {
            if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (!co.routine.MoveNext()) { co.done = true; return; }
            co.readyFrame = frame + 1;
            // Only WaitForSeconds is honoured. Any other yielded value, including a Coroutine or
            // WaitForEndOfFrame, resumes on the next frame. In Unity, yielding a Coroutine waits
            // until that coroutine finishes.
            if (co.routine.Current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
        }

        internal static IEnumerable<T> Live<T>()
        {
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.comps.OfType<T>()) yield return c;
        }

        internal static void SyncTree(GameObject go) { GameObject.Walk(go, g => { foreach (var b in g.comps.OfType<Behaviour>().ToList()) Sync(b); }); }

        // Awake once when active, then OnEnable/OnDisable as enabled and activeInHierarchy change.
        internal static void Sync(Behaviour b)
        {
            if (loading || b.destroyed || b.gameObject.isAsset) return;
            bool on = b.gameObject.activeInHierarchy;
            if (on && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            bool shouldLive = b.gameObject.activeInHierarchy && b.enabled && !b.destroyed;
            if (shouldLive != b.live)
            {
                b.live = shouldLive;
                Call(b, shouldLive ? "OnEnable" : "OnDisable", null);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                go._active = false;
                SyncTree(go);
                GameObject.Walk(go, g =>
                {
                    foreach (var c in g.comps.ToList()) KillComponent(c);
                    g.destroyed = true;
                    objects.Remove(g);
                });
                go.transform.parent?.children.Remove(go.transform);
                go.transform._parent = null;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b) { b.enabled = false; }
                KillComponent(c);
                c.gameObject.comps.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null);
            c.destroyed = true;
        }

        /// <summary>Calls a message method by name, private ones too; an exception is logged, as the engine does.</summary>
        internal static void Call(Component target, string method, object arg)
        {
            var mi = Find(target.GetType(), method, arg);
            if (mi == null) return;
            try
            {
                var ps = mi.GetParameters();
                var result = mi.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) });
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("Exception in " + target.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name, object arg)
        {
            var key = (type, name + (arg == null ? "" : "/" + arg.GetType().Name));
            if (methods.TryGetValue(key, out var mi)) return mi;
            for (var t = type; t != null && mi == null; t = t.BaseType)
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderByDescending(m => arg != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                    .ThenBy(m => m.GetParameters().Length)
                    .FirstOrDefault(m => m.GetParameters().Length == 0 || arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
            return methods[key] = mi;
        }
    }
}
