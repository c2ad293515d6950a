// Stand-in for the Unity engine: UnityEngine.Object, the base of everything the engine owns.
// A destroyed object compares equal to null (==, !=, implicit bool), as in the engine.
// Instantiate deep-copies a GameObject hierarchy with its components; component fields are copied
// by the engine's rules (public or [SerializeField], not [NonSerialized]/readonly/delegates; arrays,
// List<T> and [Serializable] classes are copied deeply; stand-in types from the UnityEngine and
// Plugins assemblies also carry their auto-property backing fields), and references to objects
// inside the copied hierarchy are re-pointed to their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal bool m_Destroyed;
        internal string m_Name = "";
        readonly int m_InstanceId;

        static Object() { Engine.EnsureInit(); }

        public Object() { m_InstanceId = ++s_NextId; }

        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }

        public override int GetHashCode() => m_InstanceId;

        /// <summary>
        /// This uses reference equality only, so a destroyed object's Equals(null) is false here,
        /// while Unity's Equals treats a destroyed object as equal to null, as == does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        // ---------------- Instantiate ----------------

        public static Object Instantiate(Object original) => Clone(original, null, false, false, default(Vector3), default(Quaternion));
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, true, false, default(Vector3), default(Quaternion), false);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        static Object Clone(Object original, Transform parent, bool hasParent, bool hasPose, Vector3 pos, Quaternion rot, bool worldStays = false)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if ((object)srcGo == null && original is Component comp) srcGo = comp.gameObject;
            if ((object)srcGo == null)
            {
                // an asset (Material, Texture ...): a shallow copy
                var copy = (Object)original.MemberwiseCloneWithId();
                // The memberwise copy shares arrays, lists and other reference-type fields with
                // the original, whereas Unity copies a ScriptableObject's serialized fields
                // deeply.
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcGo, map);
            root.m_Name = srcGo.m_Name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform))
                    CopyFields(sc, (Component)pair.Value, map);
            Transform rt = root.transform;
            if (hasParent && parent != null)
            {
                rt.AttachRaw(parent);
                if (worldStays) { rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
            }
            else
            {
                rt.AttachRaw(null);
                if (!hasPose) { rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
            }
            if (hasPose) { rt.position = pos; rt.rotation = rot; }
            root.RefreshTree();
            return map[original];
        }

        object MemberwiseCloneWithId()
        {
            var c = (Object)MemberwiseClone();
            typeof(Object).GetField("m_InstanceId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, ++s_NextId);
            return c;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_Name, false);
            map[src] = go;
            map[src.transform] = go.transform;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Layer = src.m_Layer;
            go.m_Tag = src.m_Tag;
            go.isPlaceholder = src.isPlaceholder;
            go.m_FillDepth = src.m_FillDepth;
            go.transform.CopyLocal(src.transform);
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = go.CreateRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                map[c] = nc;
            }
            foreach (var child in src.transform.m_Children)
            {
                if (child.m_Destroyed) continue;
                var cg = CopyTree(child.gameObject, map);
                cg.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cg.transform);
            }
            return go;
        }

        // ---------------- field copy by the engine's serialization rules ----------------

        static readonly Dictionary<Type, FieldInfo[]> s_SerFields = new Dictionary<Type, FieldInfo[]>();
        static readonly object Skip = new object();

        internal static bool IsStandIn(Assembly a)
        {
            string n = a.GetName().Name;
            return n == "UnityEngine" || n == "Plugins";
        }

        static bool IsCoreType(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);

        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_SerFields)
            {
                if (s_SerFields.TryGetValue(type, out var fs)) return fs;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
                {
                    bool standIn = IsStandIn(t.Assembly);
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        bool ser = f.IsPublic || f.IsDefined(typeof(SerializeField), true)
                                   || (standIn && f.Name.EndsWith(">k__BackingField", StringComparison.Ordinal));
                        if (ser) list.Add(f);
                    }
                }
                fs = list.ToArray();
                s_SerFields[type] = fs;
                return fs;
            }
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), map, 0);
                if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null passes through as null for every field type, while Unity's serializer turns a
            // null array, List<T> or [Serializable] class field into an empty or default instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
            Type vt = v.GetType();
            if (vt.IsValueType || v is string) return v;
            if (v is Delegate) return Skip;
            if (vt.IsArray)
            {
                var a = (Array)v;
                if (a.Rank != 1) return Skip;
                var n = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), map, depth + 1);
                    if (!ReferenceEquals(e, Skip)) n.SetValue(e, i);
                }
                return n;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)v)
                {
                    object e = CopyValue(item, map, depth + 1);
                    n.Add(ReferenceEquals(e, Skip) ? null : e);
                }
                return n;
            }
            // Nested objects are copied with their runtime type and only down to depth 7, whereas
            // Unity serializes a plain field by its declared type (a derived instance loses its
            // extra fields) and allows ten levels of nesting.
            if (depth < 7 && vt.IsSerializable && !vt.Assembly.GetName().Name.StartsWith("System", StringComparison.Ordinal)
                && vt.Assembly != typeof(object).Assembly)
            {
                object n;
                try { n = Activator.CreateInstance(vt, true); }
                catch { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt); }
                for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                        if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true) || IsStandIn(t.Assembly))) continue;
                        object e = CopyValue(f.GetValue(v), map, depth + 1);
                        if (!ReferenceEquals(e, Skip)) f.SetValue(n, e);
                    }
                return n;
            }
            return Skip;   // not serialized by the engine: the copy keeps its own initial value
        }

        // ---------------- Destroy ----------------

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored, and any object that is neither a GameObject nor a
        /// Component is simply marked destroyed, whereas Unity refuses to destroy a persistent
        /// asset when the flag is false.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Transform tr) Debug_LogError("Can't destroy Transform component of '" + tr.name + "'.");
            else if (obj is Component c) c.DestroyNow();
            else obj.m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go == null) return;
            if (go.transform.m_Parent != null)
            {
                Debug_LogError("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroy = true;
        }

        // ---------------- find (components on active objects of the loaded scene) ----------------

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var all = FindObjectsOfType(typeof(T));
            var r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
            return r;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var l = new List<Object>();
            void Walk(GameObject g)
            {
                if (!g.activeInHierarchy) return;
                if (type.IsInstanceOfType(g)) l.Add(g);
                foreach (var c in g.m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
                foreach (var ch in g.transform.m_Children) Walk(ch.gameObject);
            }
            foreach (var r in GameObject.s_Roots.ToArray()) Walk(r);
            return l.ToArray();
        }

        internal static void Debug_LogError(string msg) => Debug.LogError(msg);
    }
}
