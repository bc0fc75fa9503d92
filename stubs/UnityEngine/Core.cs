// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the player loop.
// It does plainly what Unity does with the members that src/ calls; PlayerLoop.Frame is the one call
// that the host makes once a frame.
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
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Clones a GameObject, or a component's GameObject, with its children; each clone gets its own components.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            PlayerLoop.AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.SetActiveQuiet(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, including private unserialized ones, and
                // shares lists and other reference objects with the source. Unity's Instantiate
                // copies only serialized fields and gives the clone its own lists.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.ResetLifecycle();
                copy.components.Add(clone);
                map[c] = clone;
                PlayerLoop.Register(clone);
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // References into the cloned tree are pointed at their clones. Each event gets
                    // a fresh, empty instance, whereas Unity copies an event's persistent
                    // listeners.
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is Events.UnityEventBase) f.SetValue(c, Activator.CreateInstance(v.GetType()));
                    else if (v is Array arr && arr.GetType().GetElementType().IsSubclassOf(typeof(Object)))
                    {
                        var fresh = (Array)arr.Clone();
                        for (int i = 0; i < fresh.Length; i++)
                            if (fresh.GetValue(i) is Object e && map.TryGetValue(e, out var m)) fresh.SetValue(m, i);
                        f.SetValue(c, fresh);
                    }
                }
        }

        /// <summary>Removes a GameObject with its children, or one component.</summary>
        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once, and OnDestroy never runs. Unity defers destruction
            // to the end of the frame and calls OnDestroy. A Transform is marked destroyed here,
            // where Unity refuses with an error.
            if (obj == null) return;
            if (obj is GameObject go)
            {
                go.transform.SetParent(null, false);
                go.DestroyTree();
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject made here gets a RectTransform, where Unity's new GameObject gets a
            // plain Transform.
            var rt = new RectTransform();
            rt.gameObject = this;
            components.Add(rt);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake runs on activation; Unity also calls OnEnable, and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == active) return;
            active = value;
            if (value && activeInHierarchy) PlayerLoop.AwakeTree(this);
        }
        internal void SetActiveQuiet(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            PlayerLoop.Register(c);
            if (activeInHierarchy && !PlayerLoop.loading && !isAsset && c is MonoBehaviour mb) PlayerLoop.Awake(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal void DestroyTree()
        {
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree();
            PlayerLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        /// <summary>
        /// Setting enabled calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get => isEnabled; set => isEnabled = value; }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine { }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal int order;
        internal void ResetLifecycle() { awoken = started = false; destroyed = false; }

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (p != null && gameObject.activeInHierarchy) PlayerLoop.AwakeTree(gameObject);
        }

        /// <summary>
        /// Parent scale and rotation are ignored, unlike Unity. For a parent at (10,0) with scale 2
        /// and a local position of (1,0), this gives 11 where Unity gives 12.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;
        /// <summary>
        /// With no parent this does nothing, while Unity reorders root objects in the scene.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        /// <summary>A child by name, or by a path of names a/b/c.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal virtual void CopyFrom(Transform other) { localPosition = other.localPosition; localScale = other.localScale; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// This is plain localPosition; in Unity it is the offset from the anchors' reference
        /// point, so the two match only when the anchors sit at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        /// <summary>
        /// Size is sizeDelta alone; Unity adds the anchor span times the parent's size. Anchors 0
        /// to 1 in a 200-wide parent with sizeDelta.x -20 give 180 in Unity, -20 here.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            var r = (RectTransform)other;
            anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Time advances a fixed 1/60 s per Frame (frame 90 gives 1.5 s), not the measured time
        /// Unity reports.
        /// </summary>
        public const float frameTime = 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>The player loop: Awake, Start, Update, coroutines and scene loads, driven by the host.</summary>
    public static class PlayerLoop
    {
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal readonly Coroutine handle = new Coroutine();
            internal float resumeAt;
            internal int resumeFrame;
            internal bool atEndOfFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool loading;
        static int counter;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The active objects with no parent, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots => objects.Where(o => !o.isAsset && o.transform.parent == null).ToList();

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) { mb.order = counter++; behaviours.Add(mb); }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (loading || go.isAsset || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) if (c is MonoBehaviour mb) Awake(mb);
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        static void Call(MonoBehaviour mb, string method)
        {
            var key = (mb.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, null) is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return r.handle;
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception ex) { Debug.LogException(ex); return false; }
            object wait = r.body.Current;
            r.atEndOfFrame = wait is WaitForEndOfFrame;
            r.resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.resumeFrame = Time.frameCount + 1;
            return true;
        }

        static bool Alive(MonoBehaviour mb) => !mb.destroyed && !mb.gameObject.destroyed && mb.gameObject.activeInHierarchy;

        /// <summary>Runs one frame: the clock moves 1/60 s, a pending scene loads, then Start, Update, coroutines and the end of the frame.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * Time.frameTime;
            Input.BeginFrame();
            SceneManagement.SceneManager.LoadPending();
            behaviours.RemoveAll(b => b.destroyed || b.gameObject.destroyed);
            var live = behaviours.Where(b => !b.gameObject.isAsset).OrderBy(b => b.order).ToList();
            // Only Start, Update and coroutines run; OnEnable, FixedUpdate and LateUpdate, which
            // Unity calls, never run here.
            foreach (var b in live)
                if (!b.started && b.enabled && Alive(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live)
                if (b.started && b.enabled && Alive(b)) Call(b, "Update");
            RunRoutines(false);
            RunRoutines(true);
            Input.EndFrame();
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (!Alive(r.owner)) { routines.Remove(r); continue; }
                if (r.atEndOfFrame != endOfFrame) continue;
                if (!endOfFrame && (Time.frameCount < r.resumeFrame || Time.time < r.resumeAt - 1e-4f)) continue;
                if (!Step(r)) routines.Remove(r);
            }
        }

        /// <summary>Runs n frames.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Builds objects as a scene does: their Awake runs once the builder has set their fields.</summary>
        public static void Build(Action builder)
        {
            bool was = loading;
            loading = true;
            var before = new HashSet<GameObject>(objects);
            try { builder(); }
            finally { loading = was; }
            if (!loading) foreach (var go in objects.Where(o => !before.Contains(o) && o.transform.parent == null).ToList()) AwakeTree(go);
        }

        /// <summary>Makes a built object a prefab: outside the scene, with no lifecycle until it is instantiated.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            go.isAsset = true;
            foreach (var child in go.transform.children) MakeAsset(child.gameObject);
            return go;
        }

        /// <summary>Ends every object of the current scene.</summary>
        internal static void Clear()
        {
            foreach (var go in Roots) Object.Destroy(go);
            routines.Clear();
        }
    }
}
