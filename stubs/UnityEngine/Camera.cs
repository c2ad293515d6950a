// Stand-in for the Unity engine: Camera, as plain data. Nothing renders.
// Camera.current is the first enabled camera.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> s_Enabled = new List<Camera>();

        public static Camera current
        {
            get
            {
                foreach (var c in s_Enabled) if (c != null && c.gameObject.activeInHierarchy) return c;
                return null;
            }
        }

        // Called by the frame loop.
        void OnEnable() { if (!s_Enabled.Contains(this)) s_Enabled.Add(this); }
        void OnDisable() { s_Enabled.Remove(this); }
        void OnDestroy() { s_Enabled.Remove(this); }
    }
}
