// Stand-in for the Unity engine: Transform. The hierarchy (parent, ordered children, Find by
// path) and position/rotation/scale as plain values: local values are stored, world values are
// the parent chain applied (T * R * S per level). Enumerating a Transform gives its children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only the members shown here exist; Unity's Transform also has eulerAngles, forward,
    /// Translate, Rotate and its matrices.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition = new Vector3(0, 0, 0);
        Quaternion m_LocalRotation = new Quaternion(0, 0, 0, 1);
        Vector3 m_LocalScale = new Vector3(1, 1, 1);
        Vector3 m_LocalEuler = new Vector3(0, 0, 0);   // as last set, so reading gives back what was set
        bool m_EulerValid = true;

        internal Transform() { }

        internal void CopyLocal(Transform src)
        {
            m_LocalPosition = src.m_LocalPosition;
            m_LocalRotation = src.m_LocalRotation;
            m_LocalScale = src.m_LocalScale;
            m_LocalEuler = src.m_LocalEuler;
            m_EulerValid = src.m_EulerValid;
        }

        // ---------------- hierarchy ----------------

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent && (object)p != null) return;
            if (p != null && (p == this || p.IsChildOf(this)))
            {
                Debug_LogError("SetParent: can't make '" + name + "' a child of itself or of its own child.");
                return;
            }
            Vector3 wp = default(Vector3), ws = default(Vector3);
            Quaternion wr = default(Quaternion);
            if (worldPositionStays) { wp = position; wr = rotation; ws = lossyScale; }
            AttachRaw(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                if (m_Parent != null)
                {
                    var ps = m_Parent.lossyScale;
                    m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                }
                else m_LocalScale = ws;
            }
            gameObject.RefreshTree();
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        /// <summary>Moves this transform under p (null: a root of the scene), keeping local values; no callbacks.</summary>
        internal void AttachRaw(Transform p)
        {
            DetachRaw();
            m_Parent = p;
            var go = gameObject;
            if (p != null) p.m_Children.Add(this);
            else
            {
                go.m_InScene = true;
                GameObject.s_Roots.Add(go);
            }
        }

        internal void DetachRaw()
        {
            var go = gameObject;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else if (go.m_InScene) GameObject.s_Roots.Remove(go);
            go.m_InScene = false;
            m_Parent = null;
        }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index)
        {
            // Throws ArgumentOutOfRangeException here, while Unity throws UnityException with the
            // same message.
            if (index < 0 || index >= m_Children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return m_Children[index];
        }

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.m_Parent) if (t == p) return true;
            return false;
        }

        /// <summary>Finds a child by name or by a path "a/b/c" (inactive ones too). Below a placeholder
        /// a miss makes the missing objects (placeholders).</summary>
        public Transform Find(string n) => FindPath(n, true);

        internal Transform FindDirect(string n)
        {
            foreach (var c in m_Children) if (!c.m_Destroyed && c.gameObject.m_Name == n) return c;
            return null;
        }

        internal Transform FindPath(string path, bool create)
        {
            if (path == null) return null;
            Transform cur = this;
            foreach (var seg in path.Split('/'))
            {
                if (seg.Length == 0) continue;
                var next = cur.FindDirect(seg);
                if (next == null)
                {
                    var cg = cur.gameObject;
                    if (!create || !cg.isPlaceholder || cg.m_Destroyed) return null;
                    var go = new GameObject(seg, false) { isPlaceholder = true, m_FillDepth = cg.m_FillDepth };
                    go.transform.AttachRaw(cur);
                    go.RefreshTree();
                    next = go.transform;
                }
                cur = next;
            }
            return cur;
        }

        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        // ---------------- values ----------------

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set { m_LocalRotation = value; m_EulerValid = false; }
        }

        public Vector3 localEulerAngles
        {
            get
            {
                if (!m_EulerValid) { m_LocalEuler = TMath.ToEuler(m_LocalRotation); m_EulerValid = true; }
                return new Vector3(TMath.Norm360(m_LocalEuler.x), TMath.Norm360(m_LocalEuler.y), TMath.Norm360(m_LocalEuler.z));
            }
            set
            {
                m_LocalEuler = value;
                m_EulerValid = true;
                m_LocalRotation = TMath.FromEuler(value);
            }
        }

        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : TMath.Mul(m_Parent.rotation, m_LocalRotation);
            set => localRotation = m_Parent == null ? value : TMath.Mul(TMath.Inverse(m_Parent.rotation), value);
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null) return m_LocalScale;
                var p = m_Parent.lossyScale;
                return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var r = TMath.Rotate(rotation, new Vector3(p.x * s.x, p.y * s.y, p.z * s.z));
            var w = position;
            return new Vector3(w.x + r.x, w.y + r.y, w.z + r.z);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var w = position;
            var r = TMath.Rotate(TMath.Inverse(rotation), new Vector3(p.x - w.x, p.y - w.y, p.z - w.z));
            var s = lossyScale;
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
        }

        public void LookAt(Vector3 worldPosition)
        {
            var p = position;
            var f = new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z);
            if (f.x == 0 && f.y == 0 && f.z == 0) return;
            rotation = TMath.LookRotation(f);
        }
    }

    /// <summary>Rotation arithmetic for Transform (the engine's conventions: Euler order Z, X, Y).</summary>
    static class TMath
    {
        const double Deg = Math.PI / 180.0;

        internal static float Norm360(float a)
        {
            float r = a % 360f;
            if (r < 0) r += 360f;
            if (r >= 360f) r -= 360f;
            return r;
        }

        internal static Quaternion Mul(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0) return new Quaternion(0, 0, 0, 1);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            // v' = q * v * q^-1
            float x = q.x * 2f, y = q.y * 2f, z = q.z * 2f;
            float xx = q.x * x, yy = q.y * y, zz = q.z * z, xy = q.x * y, xz = q.x * z, yz = q.y * z;
            float wx = q.w * x, wy = q.w * y, wz = q.w * z;
            return new Vector3(
                (1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
                (xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
                (xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
        }

        internal static Quaternion FromEuler(Vector3 e)
        {
            double hx = e.x * Deg / 2, hy = e.y * Deg / 2, hz = e.z * Deg / 2;
            var qx = new Quaternion((float)Math.Sin(hx), 0, 0, (float)Math.Cos(hx));
            var qy = new Quaternion(0, (float)Math.Sin(hy), 0, (float)Math.Cos(hy));
            var qz = new Quaternion(0, 0, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return Mul(Mul(qy, qx), qz);
        }

        internal static Vector3 ToEuler(Quaternion q)
        {
            double x = q.x, y = q.y, z = q.z, w = q.w;
            double m02 = 2 * (x * z + w * y), m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
            double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
            double m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
            double sx = -m12;
            if (sx > 1) sx = 1; else if (sx < -1) sx = -1;
            double ax = Math.Asin(sx), ay, az;
            if (Math.Abs(sx) < 0.99999)
            {
                ay = Math.Atan2(m02, m22);
                az = Math.Atan2(m10, m11);
            }
            else
            {
                // gimbal lock: put everything into y
                ay = Math.Atan2(-m20, m00);
                az = 0;
            }
            return new Vector3(Norm360((float)(ax / Deg)), Norm360((float)(ay / Deg)), Norm360((float)(az / Deg)));
        }

        internal static Quaternion LookRotation(Vector3 f)
        {
            double len = Math.Sqrt(f.x * f.x + f.y * f.y + f.z * f.z);
            double fx = f.x / len, fy = f.y / len, fz = f.z / len;
            // yaw around Y, then pitch around X (up = world up)
            double yaw = Math.Atan2(fx, fz) / Deg;
            double pitch = -Math.Asin(Math.Max(-1, Math.Min(1, fy))) / Deg;
            return FromEuler(new Vector3((float)pitch, (float)yaw, 0));
        }
    }
}
