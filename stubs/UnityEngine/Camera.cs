// Stand-in for the Unity engine: Camera, as plain data. Nothing renders. The screen/world mappings
// are simple 2D ones: an orthographic view (orthographicSize = half the view height in world units)
// centred on the camera's position; viewport coordinates are screen coordinates over the screen size.
// Camera.main is the first enabled camera tagged "MainCamera"; Camera.current the first enabled one.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> s_Enabled = new List<Camera>();

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

        public static Camera main
        {
            get
            {
                foreach (var c in s_Enabled)
                    if (c != null && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public static Camera current
        {
            get
            {
                foreach (var c in s_Enabled) if (c != null && c.gameObject.activeInHierarchy) return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var l = new List<Camera>();
                foreach (var c in s_Enabled) if (c != null && c.gameObject.activeInHierarchy) l.Add(c);
                return l.ToArray();
            }
        }

        public static int allCamerasCount => allCameras.Length;

        // World units per screen pixel.
        float UnitsPerPixel => Screen.height > 0 ? orthographicSize * 2f / Screen.height : 0f;

        Vector3 Centre => transform != null ? transform.position : Vector3.zero;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = Centre;
            float u = UnitsPerPixel;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * u, c.y + (position.y - Screen.height / 2f) * u, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = Centre;
            float u = UnitsPerPixel;
            if (u == 0f) return Vector3.zero;
            return new Vector3((position.x - c.x) / u + Screen.width / 2f, (position.y - c.y) / u + Screen.height / 2f, position.z - c.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(Screen.width > 0 ? position.x / Screen.width : 0f, Screen.height > 0 ? position.y / Screen.height : 0f, position.z);

        public Vector3 ViewportToScreenPoint(Vector3 position) =>
            new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);

        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(ViewportToScreenPoint(position));

        public Vector3 WorldToViewportPoint(Vector3 position) => ScreenToViewportPoint(WorldToScreenPoint(position));

        // Called by the frame loop.
        void OnEnable() { if (!s_Enabled.Contains(this)) s_Enabled.Add(this); }
        void OnDisable() { s_Enabled.Remove(this); }
        void OnDestroy() { s_Enabled.Remove(this); }
    }
}
