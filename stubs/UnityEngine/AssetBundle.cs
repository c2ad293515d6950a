// Stand-in for the Unity engine: AssetBundle. There are no bundles: a bundle is blank and answers
// each LoadAsset with the same blank placeholder Resources.Load gives for that name.
using System;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        bool m_Unloaded;

        internal AssetBundle(string name) { this.name = name ?? ""; }

        AssetBundle() { }

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));

        public Object LoadAsset(string name, Type type)
        {
            if (m_Unloaded || name == null) return null;
            return Resources.Load(name, type);
        }

        public void Unload(bool unloadAllLoadedObjects) { m_Unloaded = true; }
    }
}
