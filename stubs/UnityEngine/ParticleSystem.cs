// Stand-in for the Unity engine: ParticleSystem, as plain data. No particles: Play/Stop/Pause only
// set the state that isPlaying/isStopped/isPaused report.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool m_Playing, m_Paused;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing;

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_Playing = true; m_Paused = false;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Play(false);
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_Playing = false; m_Paused = false;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Stop(false);
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            if (m_Playing) m_Paused = true;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Pause(false);
        }

        public void Clear() { }
        public void Clear(bool withChildren) { }

        // Called by the frame loop when the object becomes active.
        void OnEnable()
        {
            if (playOnAwake) { m_Playing = true; m_Paused = false; }
        }
    }
}
