// Stand-in for the Unity engine: the legacy Animation component, AnimationClip, AnimationState and
// WrapMode, as plain data. Nothing is animated: Play/CrossFade record the named state as playing
// (and stop the others), Stop clears it, and each frame the playing state's time advances by
// deltaTime * speed. A clip with a length that plays Once stops at its end; any other keeps
// playing until stopped or replaced. Clips come from the inspector (`clip`) or AddClip.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public sealed class AnimationState
    {
        internal bool m_Playing;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public AnimationClip clip { get; }
        public string name { get; set; }
        public bool enabled { get => m_Playing; set => m_Playing = value; }
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;

        public float normalizedTime
        {
            get => length > 0f ? time / length : 0f;
            set => time = value * length;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_ClipNames = new List<string>();
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get => m_Clip; set => m_Clip = value; }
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
            s = new AnimationState(c, name);
            m_States[name] = s;
            return s;
        }

        public AnimationState this[string name] => State(name);

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null || newName == null) return;
            int i = m_ClipNames.IndexOf(newName);
            if (i >= 0) m_Clips[i] = clip;
            else { m_ClipNames.Add(newName); m_Clips.Add(clip); }
            m_States.Remove(newName);
        }

        public void RemoveClip(string clipName)
        {
            int i = m_ClipNames.IndexOf(clipName);
            if (i < 0) return;
            m_ClipNames.RemoveAt(i);
            m_Clips.RemoveAt(i);
            m_States.Remove(clipName);
        }

        public int GetClipCount() => m_ClipNames.Count;

        public AnimationClip GetClip(string name) => State(name)?.clip;

        public bool isPlaying
        {
            get
            {
                foreach (var s in m_States.Values) if (s.m_Playing) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            return name != null && m_States.TryGetValue(name, out AnimationState s) && s.m_Playing;
        }

        public bool Play() => m_Clip != null && Play(m_Clip.name);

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
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        public void Stop()
        {
            foreach (var s in m_States.Values) { s.m_Playing = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            if (name != null && m_States.TryGetValue(name, out AnimationState s)) { s.m_Playing = false; s.time = 0f; }
        }

        public void Rewind()
        {
            foreach (var s in m_States.Values) s.time = 0f;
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
