// Stand-in for the Unity engine: GameObject. Holds the components (the Transform first), the
// active flag (SetActive sends OnEnable/OnDisable down the hierarchy), finds, and messages.
//
// Placeholders (stand-in only): scenes and prefabs are not written, so the objects the start's
// scene table makes, Resources.Load results, their copies and the children made below them are
// placeholders (isPlaceholder). A placeholder answers for the content it lacks:
//  - Transform.Find / GameObject.Find of a path that misses below a placeholder makes the missing
//    objects (placeholders) along the path;
//  - GetComponent<T>/GetComponent(Type)/GetComponentInChildren<T> on a placeholder adds a T when
//    none is found (not for Transform, abstract types or interfaces);
//  - a component put on a placeholder while a scene is built, by that GetComponent, or on a prefab
//    (Resources.RegisterPrefab) gets its empty inspector fields (public or [SerializeField], not
//    [HideInInspector], declared in the project's own types) of GameObject or Component type, or
//    arrays/List<> of them, filled with placeholder children named after the field ("field",
//    "field[0]", ...), and Material fields with blank materials. Arrays get PlaceholderArrayCount elements; SetPlaceholderField overrides
//    the count per field (0 leaves the field empty).
// Objects made by code (new GameObject outside a scene build, AddComponent at run time) behave
// as in the engine: a miss is null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's component list with its Transform first (the constructor adds it and
    /// DestroyNow re-adds it), and routes lookups, messages, finds and destruction through that
    /// list and the Transform's child list. Activation changes go from SetActive to RefreshTree,
    /// which compares activeInHierarchy with m_ActiveCached, calls the activate or deactivate hook
    /// of each live component, then recurses into the children. Placeholder objects reach
    /// FillPlaceholderFields from AddComponent, and MakeFieldObject re-enters it through
    /// GetComponent for each child it creates.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        [ThreadStatic] internal static GameObject s_Constructing;

        internal readonly List<Component> m_Components = new List<Component>();
        readonly Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_ActiveCached;   // activeInHierarchy as last announced to the components
        internal bool m_InScene;        // a root of the loaded scene (false: an asset or a copy in the making)
        internal bool m_DontDestroy;
        internal int m_Layer;
        internal string m_Tag = "Untagged";
        internal int m_FillDepth;

        /// <summary>Stand-in only: this object stands for scene/prefab content (see the file comment).</summary>
        public bool isPlaceholder { get; set; }

        /// <summary>Stand-in only: how many elements a placeholder fills into an empty array/List field.</summary>
        public static int PlaceholderArrayCount = 1;

        static readonly Dictionary<string, int> s_FieldCounts = new Dictionary<string, int>();

        /// <summary>Stand-in only: element count (arrays/lists) or 0/1 (single fields) that placeholders
        /// fill into the field `fieldName` of components of `componentType` (or of types derived from it).</summary>
        public static void SetPlaceholderField(Type componentType, string fieldName, int count)
        {
            s_FieldCounts[componentType.FullName + "." + fieldName] = count;
        }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true)
        {
            if (Engine.s_Building) isPlaceholder = true;
        }

        internal GameObject(string name, bool inScene)
        {
            m_Name = name ?? "";
            var prev = s_Constructing;
            s_Constructing = this;
            try { m_Transform = new Transform(); }
            finally { s_Constructing = prev; }
            m_Components.Add(m_Transform);
            if (inScene)
            {
                m_InScene = true;
                s_Roots.Add(this);
                m_ActiveCached = true;
            }
        }

        internal static GameObject MakeAsset(string name)
        {
            return new GameObject(name, false) { isPlaceholder = true };
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                var p = m_Transform.m_Parent;
                // An object made with inScene false and not attached under a scene object counts
                // as inactive, so AddComponent calls no OnGoActivated on its components.
                return p != null ? p.gameObject.activeInHierarchy : m_InScene;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            RefreshTree();
        }

        /// <summary>Announces activeInHierarchy changes in this subtree to the components.</summary>
        internal void RefreshTree()
        {
            if (m_Destroyed) return;
            bool now = activeInHierarchy;
            if (now != m_ActiveCached)
            {
                m_ActiveCached = now;
                foreach (var c in m_Components.ToArray())
                {
                    if (c.m_Destroyed) continue;
                    if (now) c.OnGoActivated(); else c.OnGoDeactivated();
                    if (m_Destroyed || activeInHierarchy != now) return;   // a callback changed things
                }
            }
            foreach (var child in m_Transform.m_Children.ToArray())
                child.gameObject.RefreshTree();
        }

        // ---------------- components ----------------

        internal Component CreateRaw(Type t)
        {
            var prev = s_Constructing;
            s_Constructing = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { s_Constructing = prev; }
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => AddComponent(componentType, false);

        internal Component AddComponent(Type t, bool auto)
        {
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || typeof(Transform).IsAssignableFrom(t))
            {
                Debug_LogError("AddComponent: can't add component of type " + t + " to " + name);
                return null;
            }
            if (m_Destroyed) return null;
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type rt = rc.m_Type0;
                if (rt != null && FindComponent(rt) == null && !rt.IsAbstract && rt != typeof(Transform))
                    AddComponent(rt, auto);
            }
            Component c = CreateRaw(t);
            if (isPlaceholder && (auto || Engine.s_Building || IsAsset)) FillPlaceholderFields(c);
            if (activeInHierarchy) c.OnGoActivated();
            return c;
        }

        internal bool IsAsset
        {
            get
            {
                var r = m_Transform.root.gameObject;
                return !r.m_InScene;
            }
        }

        internal Component FindComponent(Type t)
        {
            foreach (var c in m_Components)
                if (t.IsInstanceOfType(c)) return c;
            return null;
        }

        static bool CanAutoAdd(Type t) =>
            t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
            && !typeof(Transform).IsAssignableFrom(t) && !t.ContainsGenericParameters;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            if (c == null && isPlaceholder && !m_Destroyed && CanAutoAdd(type)) c = AddComponent(type, true);
            return c;
        }

        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in m_Components) if (c is T x) l.Add(x);
            return l.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            var l = new List<Component>();
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) l.Add(c);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var c = FindInChildren(type, includeInactive);
            if (c == null && isPlaceholder && !m_Destroyed && CanAutoAdd(type)) c = AddComponent(type, true);
            return c;
        }

        Component FindInChildren(Type type, bool includeInactive)
        {
            // Assets, and the field placeholders below them, have activeInHierarchy false because
            // their root is not in the scene. Without the IsAsset exception, a search of a prefab
            // would return nothing.
            if (!includeInactive && !activeInHierarchy && !IsAsset) return null;
            var c = FindComponent(type);
            if (c != null) return c;
            foreach (var child in m_Transform.m_Children)
            {
                c = child.gameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            CollectInChildren(typeof(T), includeInactive, c => l.Add((T)(object)c));
            return l.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !activeInHierarchy && !IsAsset) return;
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) add(c);
            foreach (var child in m_Transform.m_Children) child.gameObject.CollectInChildren(type, includeInactive, add);
        }

        // ---------------- placeholder fields ----------------

        static readonly Dictionary<Type, FieldInfo[]> s_FillFields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] FillFields(Type type)
        {
            lock (s_FillFields)
            {
                if (s_FillFields.TryGetValue(type, out var fs)) return fs;
                var l = new List<FieldInfo>();
                foreach (var f in SerializedFields(type))
                {
                    if (IsStandIn(f.DeclaringType.Assembly)) continue;
                    if (f.IsDefined(typeof(HideInInspector), true)) continue;
                    Type ft = f.FieldType;
                    if (IsRefType(ft) || (ft.IsArray && IsRefType(ft.GetElementType()))
                        || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsRefType(ft.GetGenericArguments()[0])))
                        l.Add(f);
                }
                fs = l.ToArray();
                s_FillFields[type] = fs;
                return fs;
            }
        }

        static bool IsRefType(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(Material);

        static int FieldCount(Type componentType, FieldInfo f, int dflt)
        {
            for (Type t = componentType; t != null; t = t.BaseType)
                if (s_FieldCounts.TryGetValue(t.FullName + "." + f.Name, out var n)) return n;
            return dflt;
        }

        void FillPlaceholderFields(Component c)
        {
            // Each child that MakeFieldObject creates carries its parent's m_FillDepth plus one,
            // and its GetComponent fills that component's fields in turn. A component whose fields
            // refer back to its own type would otherwise build children without end. Objects at
            // depths 0 to 3 are filled; components on the depth-4 children are left with their
            // fields empty.
            if (m_FillDepth >= 4) return;
            foreach (var f in FillFields(c.GetType()))
            {
                Type ft = f.FieldType;
                object cur = f.GetValue(c);
                if (IsRefType(ft))
                {
                    if (cur is Object o && o) continue;
                    if (FieldCount(c.GetType(), f, 1) <= 0) continue;
                    var v = MakeFieldObject(f.Name, ft);
                    if (v != null) f.SetValue(c, v);
                }
                else if (ft.IsArray)
                {
                    if (cur is Array a && a.Length > 0) continue;
                    int n = FieldCount(c.GetType(), f, PlaceholderArrayCount);
                    if (n <= 0) continue;
                    Type et = ft.GetElementType();
                    var arr = Array.CreateInstance(et, n);
                    for (int i = 0; i < n; i++) arr.SetValue(MakeFieldObject(f.Name + "[" + i + "]", et), i);
                    f.SetValue(c, arr);
                }
                else
                {
                    var list = cur as IList;
                    if (list != null && list.Count > 0) continue;
                    int n = FieldCount(c.GetType(), f, PlaceholderArrayCount);
                    if (n <= 0) continue;
                    Type et = ft.GetGenericArguments()[0];
                    if (list == null) { list = (IList)Activator.CreateInstance(ft); f.SetValue(c, list); }
                    for (int i = 0; i < n; i++) list.Add(MakeFieldObject(f.Name + "[" + i + "]", et));
                }
            }
        }

        Object MakeFieldObject(string childName, Type t)
        {
            // a material is an asset, not a child: a blank one, as the prefab would reference
            if (t == typeof(Material)) return new Material { name = childName };
            Transform child = m_Transform.FindDirect(childName);
            if (child == null)
            {
                // The child is built with inScene false so it stays out of s_Roots. AttachRaw then
                // hangs it under this object, and RefreshTree announces its activation when this
                // object is active in the hierarchy.
                var go = new GameObject(childName, false) { isPlaceholder = true, m_FillDepth = m_FillDepth + 1 };
                go.transform.AttachRaw(m_Transform);
                go.RefreshTree();
                child = go.transform;
            }
            if (t == typeof(GameObject)) return child.gameObject;
            if (t == typeof(Transform)) return child;
            return child.gameObject.GetComponent(t);
        }

        // ---------------- find ----------------

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var r in s_Roots.ToArray())
                {
                    var f = FindActiveByName(r, name);
                    if (f != null) return f;
                }
                return null;
            }
            bool absolute = name[0] == '/';
            string p = name.TrimStart('/');
            int slash = p.IndexOf('/');
            string first = slash < 0 ? p : p.Substring(0, slash);
            string rest = slash < 0 ? "" : p.Substring(slash + 1);
            var starts = new List<GameObject>();
            foreach (var r in s_Roots) if (r.m_Name == first && r.activeInHierarchy) starts.Add(r);
            if (!absolute)
                foreach (var r in s_Roots.ToArray()) CollectActiveByName(r, first, starts);
            foreach (var s in starts)
            {
                var t = s.m_Transform.FindPath(rest, false);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            foreach (var s in starts)
            {
                var t = s.m_Transform.FindPath(rest, true);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        static GameObject FindActiveByName(GameObject g, string name)
        {
            if (!g.activeInHierarchy) return null;
            if (g.m_Name == name) return g;
            foreach (var c in g.m_Transform.m_Children)
            {
                var f = FindActiveByName(c.gameObject, name);
                if (f != null) return f;
            }
            return null;
        }

        static void CollectActiveByName(GameObject g, string name, List<GameObject> into)
        {
            if (!g.activeInHierarchy) return;
            if (g.m_Name == name && !into.Contains(g)) into.Add(g);
            foreach (var c in g.m_Transform.m_Children) CollectActiveByName(c.gameObject, name, into);
        }

        // ---------------- messages ----------------

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = Deliver(methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug_LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Calls methodName (0 or 1 parameter, any access) on every component; inactive objects get nothing.</summary>
        bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool any = false;
            foreach (var c in m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                var m = Engine.FindMessageMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                var ps = m.GetParameters();
                // as the engine: a message sent without a value does not reach a method that needs one
                if (ps.Length == 1 && value == null) continue;
                any = true;
                object[] args;
                if (ps.Length == 0) args = null;
                else args = new[] { value };
                Engine.SafeInvoke(c, m, args);
            }
            return any;
        }

        // ---------------- destroy ----------------

        internal void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (var c in m_Components.ToArray())
                if (!(c is Transform)) c.DestroyNow();
            foreach (var child in m_Transform.m_Children.ToArray())
                child.gameObject.DestroyNow();
            m_Destroyed = true;
            m_Transform.m_Destroyed = true;
            m_Transform.DetachRaw();
            m_Components.Clear();
            m_Components.Add(m_Transform);
        }

        internal static void DestroyAll()
        {
            foreach (var r in s_Roots.ToArray())
            {
                try { r.DestroyNow(); } catch (Exception e) { Engine.LogException(e); }
            }
            s_Roots.Clear();
        }
    }
}
