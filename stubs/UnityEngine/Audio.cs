// Stand-in for the Unity engine: AudioSource, AudioClip and AudioListener, as plain data. No sound
// is made: Play records the source as playing until Stop.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Seconds. A blank clip (from Resources.Load) is 0 long.</summary>
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_Playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            m_Playing = true;
        }

        public void Stop() { m_Playing = false; }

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
    }
}
