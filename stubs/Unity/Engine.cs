// Stand-in for the Unity engine's object model (UnityEngine): objects, components, the call order
// of scripts, coroutines, Instantiate and Destroy, and the frame step that the start calls.
// Unity is not on these machines; this does the engine's part for the project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : ReferenceEquals(o, null) && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object o) => Engine.Destroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // When given a child, this keeps the child's root and the root's whole tree, unlike
            // Unity, which applies DontDestroyOnLoad only to root objects and warns for a child.
            if (go != null) go.transform.root.gameObject.kept = true;
        }
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original, null);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            t.position = position; t.rotation = rotation;
            return copy;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original, position, rotation);
            ((copy as GameObject)?.transform ?? (copy as Component)?.transform).SetParent(parent);
            return copy;
        }
    }

    /// <summary>
    /// The type argument is ignored, so AddComponent adds no required part, unlike Unity, which
    /// adds the component named here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        /// <summary>Made by the start's scene builder: a part it lacks is made on request through Engine.MissingComponent.</summary>
        public bool isPlaceholder;
        /// <summary>A prefab: kept out of the scene, only copied by Instantiate.</summary>
        public bool isAsset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.Objects.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (activeInHierarchy && !Engine.Loading) Engine.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) =>
            components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed) ??
            (isPlaceholder && Engine.MissingComponent != null ? Engine.MissingComponent(this, type) : null);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject g in transform.Tree())
            {
                if (!g.activeInHierarchy && !includeInactive) continue;
                T c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        /// <summary>
        /// Inactive objects in the tree are searched too, unlike Unity, whose
        /// GetComponentsInChildren without arguments skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => transform.Tree().SelectMany(g => g.GetComponents<T>()).ToArray();

        /// <summary>
        /// The name is compared whole, so a path such as a/b finds nothing, unlike Unity, which
        /// follows a slash-separated path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.isAsset);
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && !g.isAsset);
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string t) => owner.tag == t;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type t) => owner.GetComponent(t);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (!owner.activeInHierarchy || !awoken) return;
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => on && owner.activeInHierarchy;
        internal bool awoken, started;
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal object waitingFor;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner; this.routine = routine; stack.Push(routine);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// There is no check on the object's state, so a coroutine also starts on an inactive
        /// object, where Unity logs an error and does not start it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object arg)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }
        public void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }
        public void StopCoroutine(IEnumerator routine) => coroutines.Where(c => c.routine == routine).ToList().ForEach(c => c.done = true);
        public void StopCoroutine(string methodName) =>
            coroutines.Where(c => Engine.NameOf(c.routine) == methodName).ToList().ForEach(c => c.done = true);
        public void StopAllCoroutines() => coroutines.ForEach(c => c.done = true);
    }

    /// <summary>The engine's loop: frames, call order, scene loading and deferred destruction.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool Loading;
        /// <summary>Set by the start: makes the part that a placeholder object is asked for.</summary>
        public static Func<GameObject, Type, Component> MissingComponent;

        /// <summary>Adds a component without Awake, so its fields can be set first.</summary>
        public static Component AddUnwoken(GameObject g, Type type)
        {
            bool loading = Loading;
            Loading = true;
            try { return g.AddComponent(type); } finally { Loading = loading; }
        }
        /// <summary>Awake and OnEnable of a component added with AddUnwoken (a scene being built does this itself).</summary>
        public static void Awaken(Component c) { if (!Loading && c.gameObject.activeInHierarchy) Wake(c); }

        /// <summary>Runs one frame of dt seconds of real time: Start, Update, coroutines, LateUpdate, destruction.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            // No FixedUpdate message is sent in a frame here, unlike Unity, which sends it at its
            // fixed physics rate.
            foreach (MonoBehaviour b in Live().ToList())
                if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Live().ToList())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            foreach (MonoBehaviour b in Live().ToList())
                foreach (Coroutine co in b.coroutines.ToList())
                    if (!co.done && !b.destroyed && b.owner.activeInHierarchy) Advance(co);
            Live().ToList().ForEach(b => b.coroutines.RemoveAll(c => c.done));
            SceneManagement.SceneManager.FinishLoad();
            FlushDestroy();
        }

        /// <summary>The scene's objects, prefabs left out.</summary>
        public static IEnumerable<GameObject> LiveObjects() => Objects.Where(g => !g.destroyed && !g.isAsset).ToList();

        static IEnumerable<MonoBehaviour> Live() =>
            Objects.Where(g => !g.destroyed && !g.isAsset).SelectMany(g => g.components.OfType<MonoBehaviour>());

        internal static void Advance(Coroutine co)
        {
            if (co.done) return;
            switch (co.waitingFor)
            {
                // Any other yielded value, null and WaitForFixedUpdate included, resumes on the
                // next Step; Unity resumes WaitForFixedUpdate only after its next physics step.
                case WaitForSeconds w when Time.time < w.until: return;
                case Coroutine inner when !inner.done: return;
                case AsyncOperation op when !op.isDone: return;
            }
            co.waitingFor = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                co.waitingFor = y;
                return;
            }
            co.done = true;
        }

        internal static string NameOf(IEnumerator routine)
        {
            string n = routine.GetType().Name; // compiler names iterators "<Method>d__N"
            return n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
        }

        internal static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return methods[(t, name)] = m;
        }

        /// <summary>Calls a script message such as Awake or Update if the script has one; errors are logged, as Unity does.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Awake and OnEnable for a component of an active object, as on creation or activation.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>Awake and OnEnable of every active object made while a scene was being built.</summary>
        internal static void WakeAll(IEnumerable<GameObject> made)
        {
            foreach (GameObject g in made.ToList())
                if (g.activeInHierarchy) g.components.ToList().ForEach(Wake);
        }

        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            if (Loading) return;
            foreach (GameObject x in g.transform.Tree().ToList())
            {
                if (x != g && !x.active) continue;
                if (!wasActive && x.activeInHierarchy) x.components.ToList().ForEach(Wake);
                else if (wasActive && !g.activeInHierarchy)
                    foreach (MonoBehaviour b in x.components.OfType<MonoBehaviour>())
                    {
                        b.StopAllCoroutines();
                        if (b.awoken && b.enabled) Call(b, "OnDisable");
                    }
            }
        }

        internal static void Destroy(Object o)
        {
            if (o) toDestroy.Add(o);
        }

        internal static void FlushDestroy()
        {
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
        }

        /// <summary>
        /// No MonoBehaviour gets OnDestroy here, whether it is destroyed alone or with its object,
        /// unlike Unity, which sends OnDestroy to each awoken MonoBehaviour.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                bool was = g.activeInHierarchy;
                foreach (GameObject x in g.transform.Tree().ToList())
                {
                    foreach (Component c in x.components)
                    {
                        if (was && c is MonoBehaviour b && b.awoken && b.enabled && x.activeInHierarchy) Call(b, "OnDisable");
                        if (c is MonoBehaviour m) m.StopAllCoroutines();
                        c.destroyed = true;
                    }
                    x.destroyed = true;
                    Objects.Remove(x);
                }
                g.transform.SetParent(null);
            }
            else if (o is Component c)
            {
                // A component destroyed on its own gets no OnDisable here, unlike Unity, which
                // sends it when the component was enabled on an active object.
                if (c is MonoBehaviour m) m.StopAllCoroutines();
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>Destroys every object, kept ones included, as when the player quits; time starts again.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            Objects.Clear();
            toDestroy.Clear();
            Time.Reset();
        }

        /// <summary>Destroys every object that DontDestroyOnLoad did not keep; a scene load does this.</summary>
        internal static void Unload()
        {
            foreach (GameObject g in Objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
        }

        /// <summary>Copies an object tree; public fields that point into the tree point at the copies.</summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent);
            copy.name = source.name + "(Clone)";
            if (!Loading) WakeAll(copy.transform.Tree());
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            bool loading = Loading;
            Loading = true;
            var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active, isPlaceholder = g.isPlaceholder };
            Loading = loading;
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            copy.transform.localScale = g.transform.localScale;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = copy;
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in g.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Non-public fields are copied for types in a namespace and skipped for types
                    // in none; Unity copies a private field only when it is marked SerializeField.
                    if (!f.IsPublic && t.Namespace == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) copy.Add(Remap(x, map));
                return copy;
            }
            // A value that is not an engine object, array or generic list keeps its reference, so
            // a plain class held in a field is shared by the original and the copy; Unity's
            // Instantiate copies a serializable class field by value.
            return v;
        }
    }
}
