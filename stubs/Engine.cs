// Stand-in for the game engine (UnityEngine): objects, components, transforms, the script messages,
// coroutines and invokes, and the frame loop (EngineLoop) that plays the host. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;
        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction happens at once here, so the object counts as null right after this call;
        /// Unity waits until the end of the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj) { EngineLoop.Destroy(obj); }
        public static void Destroy(Object obj, float t) { EngineLoop.Schedule(t, () => EngineLoop.Destroy(obj)); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineLoop.Objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.Objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineLoop.ActiveChanged(this, !was);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Wake(mb);
            return c;
        }

        public T GetComponent<T>() { return transform.GetComponent<T>(); }
        public T[] GetComponents<T>() { return transform.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public void SendMessage(string method, object arg = null) { transform.SendMessage(method, arg); }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.Objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.tag == t; }

        public T GetComponent<T>()
        {
            foreach (Component c in gameObject.components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return gameObject.components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        /// <summary>Depth first through the active children, this object first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the named method, public or not, on every script of this object.</summary>
        public void SendMessage(string method, object arg = null)
        {
            // A script without the method is skipped silently; Unity's default options log an
            // error when no script on the object receives the message.
            foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                EngineLoop.Call(mb, method, arg);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    EngineLoop.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal float waitUntil;
        internal Coroutine waitFor;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Nothing in Advance reads this type, so yielding it acts like yielding null: the coroutine
    /// resumes at the next coroutine pass of Step, not after the frame is rendered as in Unity.
    /// </summary>
    public class WaitForEndOfFrame { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName);
            return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }), methodName);
        }
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            EngineLoop.Advance(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.Where(c => c.methodName == methodName).ToList()) EngineLoop.Stop(co);
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.Where(c => c.stack.Contains(routine)).ToList()) EngineLoop.Stop(co);
        }
        public void StopCoroutine(Coroutine co) { if (co != null) EngineLoop.Stop(co); }
        public void StopAllCoroutines() { foreach (Coroutine co in coroutines.ToList()) EngineLoop.Stop(co); }

        public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }
        public void CancelInvoke() { invokes.Clear(); }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.Key == methodName); }
    }

    /// <summary>The host's frame loop: one call to Step plays one frame.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<KeyValuePair<float, Action>> scheduled = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

        /// <summary>Registers what the engine builds from a scene's file when that scene is loaded.</summary>
        public static void RegisterScene(string sceneName, Action build) { sceneBuilders[sceneName] = build; }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the named scene.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in Objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) Destroy(go);
            touching.Clear();
            if (!sceneBuilders.TryGetValue(sceneName, out Action build))
                throw new ArgumentException("No scene named " + sceneName);
            build();
        }

        /// <summary>Forgets every object and pending call: a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            Objects.Clear();
            scheduled.Clear();
            touching.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            DG.Tweening.DOTween.KillAll();
        }

        /// <summary>Runs a call after a delay, counted in game time.</summary>
        public static void Schedule(float delay, Action action)
        {
            scheduled.Add(new KeyValuePair<float, Action>(Time.time + delay, action));
        }

        public static void Run(float seconds, float dt = 1 / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        public static void Step(float dt = 1 / 60f)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && IsLive(mb)) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly once per Step with the frame's delta; Unity runs it zero or
            // more times per frame on its fixed timestep.
            ForEachLive(live, "FixedUpdate");
            Physics.CheckTriggers(touching);
            ForEachLive(live, "Update");
            foreach (MonoBehaviour mb in live)
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!co.done && co.waitUntil <= Time.time && (co.waitFor == null || co.waitFor.done)) Advance(co);
            // Invokes go on while the object is inactive, as in the engine (coroutines stop).
            foreach (MonoBehaviour mb in Objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()))
                foreach (var inv in mb.invokes.Where(i => i.Value <= Time.time).ToList())
                    if (mb.invokes.Remove(inv) && !mb.destroyed) Call(mb, inv.Key);
            foreach (var s in scheduled.Where(s => s.Key <= Time.time).ToList())
                if (scheduled.Remove(s)) s.Value();
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            ForEachLive(live, "LateUpdate");
            Input.keysDown.Clear();
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
                if (go.activeInHierarchy) list.AddRange(go.components.OfType<MonoBehaviour>());
            return list;
        }

        static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void ForEachLive(List<MonoBehaviour> list, string message)
        {
            foreach (MonoBehaviour mb in list)
                if (IsLive(mb) && mb.started) Call(mb, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[key] = found;
            return found;
        }

        /// <summary>Sends a message: runs the named method if the script has one; an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            object result;
            try
            {
                result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // The script's exception leaves Step and ends the frame; Unity logs it and carries
                // on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine) mb.StartCoroutine(routine);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            List<GameObject> affected = new List<GameObject> { go };
            foreach (Transform child in go.transform) Collect(child, affected);
            foreach (GameObject g in affected)
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (nowActive) Wake(mb);
                    else
                    {
                        mb.StopAllCoroutines();
                        if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
                    }
                }
        }

        /// <summary>The object and its descendants, as long as their own active flag is on.</summary>
        static void Collect(Transform t, List<GameObject> into)
        {
            if (!t.gameObject.activeSelf) return;
            into.Add(t.gameObject);
            foreach (Transform child in t) Collect(child, into);
        }

        /// <summary>
        /// Neither branch sends OnDestroy, which Unity sends to each awoken script being destroyed.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChangedOnDestroy(go);
                foreach (Transform child in go.transform.Cast<Transform>().ToList()) Destroy(child.gameObject);
                go.transform.SetParent(null);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                Objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.enabled && mb.awoken && c.gameObject.activeInHierarchy) Call(mb, "OnDisable"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void ActiveChangedOnDestroy(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                mb.StopAllCoroutines();
                if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        /// <summary>Runs a coroutine up to its next yield and reads what it waits for.</summary>
        internal static void Advance(Coroutine co)
        {
            co.waitFor = null;
            co.waitUntil = 0;
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                else if (y is Coroutine other) co.waitFor = other;
                return;
            }
            if (!co.done) Stop(co);
        }
    }

    [AttributeUsage(AttributeTargets.All)] public class HideInInspectorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class SerializeFieldAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class ExecuteInEditModeAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.All)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace UnityEngine.UI
{
    // Empty: the scripts name this namespace but use none of its types.
    internal static class NamespaceMarker { }
}
