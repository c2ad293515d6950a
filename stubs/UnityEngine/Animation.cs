// Stand-in for the Unity engine: the legacy Animation component, AnimationClip, AnimationState and
// WrapMode, as plain data. Nothing is animated: Play/CrossFade record the named state as playing
// (and stop the others), Stop clears it, and each frame the playing state's time advances by
// deltaTime * speed. A clip with a length that plays Once stops at its end; any other keeps
// playing until stopped or replaced. Clips come from the inspector.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        internal bool m_Playing;

        internal AnimationState(AnimationClip clip)
        {
            this.clip = clip;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public AnimationClip clip { get; }
        public int layer { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_ClipNames = new List<string>();
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        AnimationState State(string name)
        {
            if (name == null) return null;
            if (m_States.TryGetValue(name, out AnimationState s)) return s;
            AnimationClip c = null;
            int i = m_ClipNames.IndexOf(name);
            if (i >= 0) c = m_Clips[i];
            else if (m_Clip != null && m_Clip.name == name) c = m_Clip;
            if (c == null) return null;
            s = new AnimationState(c);
            m_States[name] = s;
            return s;
        }

        public AnimationClip GetClip(string name) => State(name)?.clip;

        public bool IsPlaying(string name)
        {
            return name != null && m_States.TryGetValue(name, out AnimationState s) && s.m_Playing;
        }

        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            if (s == null) return false;
            foreach (var o in m_States.Values) if (o != s && o.layer == s.layer) o.m_Playing = false;
            if (!s.m_Playing) s.time = 0f;
            s.m_Playing = true;
            return true;
        }

        public void CrossFade(string animation) => Play(animation);

        public void Stop()
        {
            foreach (var s in m_States.Values) { s.m_Playing = false; s.time = 0f; }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (string n in m_ClipNames) yield return State(n);
        }

        // Called by the frame loop.
        void Start()
        {
            if (playAutomatically && m_Clip != null) Play(m_Clip.name);
        }

        void Update()
        {
            foreach (var s in m_States.Values)
            {
                if (!s.m_Playing) continue;
                s.time += Time.deltaTime * s.speed;
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (w == WrapMode.Once && s.length > 0f && s.time >= s.length)
                {
                    s.m_Playing = false;
                    s.time = 0f;
                }
            }
        }
    }
}
