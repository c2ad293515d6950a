// Stand-in for the Unity engine: AudioSource, AudioClip and AudioListener, as plain data. No sound
// is made: Play records the source as playing; it stays playing for the clip's length after any
// delay (always while `loop`), until Stop. Audio time is real (unscaled) time, as in the engine.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Seconds. A blank clip (from Resources.Load) is 0 long.</summary>
        public float length { get; set; }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public int samples => (int)(length * frequency);
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        float m_StartAt, m_PausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool mute { get; set; }
        public float time { get => m_Playing ? System.Math.Max(0f, Now - m_StartAt) : 0f; set { } }

        static float Now => Time.unscaledTime;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (loop) return true;
                float len = clip != null ? clip.length : 0f;
                if (Now >= m_StartAt && Now - m_StartAt >= len) { m_Playing = false; return false; }
                return true;
            }
        }

        public void Play() { PlayDelayed(0f); }

        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            m_Playing = true;
            m_Paused = false;
            m_StartAt = Now + (delay > 0f ? delay : 0f);
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>A one-shot sound leaves no state behind (it does not touch isPlaying).</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Stop() { m_Playing = false; m_Paused = false; }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_Paused = true;
            m_PausedAt = Now;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            m_Paused = false;
            m_StartAt += Now - m_PausedAt;
        }

        // Called by the frame loop: a source set to play on awake starts when it is enabled.
        void OnEnable()
        {
            if (playOnAwake && !m_Playing) Play();
        }

        void OnDisable()
        {
            Stop();
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
