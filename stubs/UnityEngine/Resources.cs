// Stand-in for the Unity engine: Resources. There are no assets: Load returns, per path and type,
// one blank asset. For GameObject it is a placeholder prefab (an asset: not in the scene, no life
// cycle, Instantiate gives live placeholder copies) named after the path's last part; for other
// types (Texture, AudioClip, TextAsset, Material ...) a new blank instance of the type.
// The start program may give a prefab content with Resources.RegisterPrefab, and may say which
// asset type an untyped Load (Resources.Load(path)) stands for below a path with RegisterType
// (say "Sound/" -> AudioClip); untyped loads are GameObjects otherwise.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action<GameObject>> s_Prefabs = new Dictionary<string, Action<GameObject>>();

        /// <summary>Stand-in only: build gives the placeholder prefab at path its children and components.</summary>
        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            s_Prefabs[Norm(path)] = build;
            s_Cache.Remove(Norm(path) + "|" + typeof(GameObject).FullName);
        }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        /// <summary>Stand-in only: Resources.Load(path) of a path starting with pathPrefix gives a `type`.</summary>
        public static void RegisterType(string pathPrefix, Type type)
        {
            s_Types[(pathPrefix ?? "").Replace('\\', '/').TrimStart('/')] = type;
        }

        static Type UntypedType(string p)
        {
            Type best = typeof(GameObject);
            int len = -1;
            foreach (var kv in s_Types)
                if (p.StartsWith(kv.Key, StringComparison.Ordinal) && kv.Key.Length > len) { best = kv.Value; len = kv.Key.Length; }
            return best;
        }

        static string Norm(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string p = Norm(path);
            Type t = systemTypeInstance == null || systemTypeInstance == typeof(Object) ? UntypedType(p) : systemTypeInstance;
            string key = p + "|" + t.FullName;
            if (s_Cache.TryGetValue(key, out var o) && o != null) return o;
            string last = p;
            int slash = p.LastIndexOf('/');
            if (slash >= 0) last = p.Substring(slash + 1);
            if (t == typeof(GameObject))
            {
                var go = GameObject.MakeAsset(last);
                if (s_Prefabs.TryGetValue(p, out var build)) build(go);
                o = go;
            }
            else if (typeof(Component).IsAssignableFrom(t))
            {
                // a component on a prefab: Load<UIAtlas>("x") and the like
                var go = GameObject.MakeAsset(last);
                if (s_Prefabs.TryGetValue(p, out var build)) build(go);
                o = go.GetComponent(t) ?? (t.IsAbstract ? null : go.AddComponent(t));
            }
            else if (t.IsAbstract)
            {
                return null;
            }
            else
            {
                o = (Object)Activator.CreateInstance(t, true);
                o.name = last;
            }
            s_Cache[key] = o;
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void Reset()
        {
            s_Cache.Clear();
        }
    }
}
