/*
 * Plays audio clips. Play loads a clip by Resources path into a temporary AudioSource that is
 * destroyed once the clip has finished. PlayPrefab configures and starts an AudioSource the caller
 * already owns.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.Buyu.View;

namespace Demo.Lib
{
    public static class Sound
    {
        public static AudioSource Play(string pathName, float delay = 0f, float volScaling = 0.5f)
        {
            // With sound switched off no object is created and null is returned, so callers must
            // handle null.
            bool switchsound=Window_Setting.GetSoundSwith();
            if(!switchsound){
                return null;
            }
            GameObject go2 = new GameObject();
            AudioSource audioSource = go2.AddComponent<AudioSource>();
            audioSource.clip = ResManager.getOne().Load(pathName) as AudioClip;
            if (audioSource.clip == null)
            {
                GameObject.Destroy(go2);
                return null;
            }
            audioSource.volume = volScaling;
            audioSource.PlayDelayed(delay);

            // Destroyed 0.2 s after the delayed clip ends; for example, a 1.5 s clip with a 0.5 s
            // delay lives 2.2 s.
            GameObject.Destroy(go2, delay + audioSource.clip.length + 0.2f);
            return audioSource;
        }
        public static AudioSource PlayPrefab(AudioSource Sound , float delay = 0f, float volScaling = 0.5f, bool isloop = false)
        {
            bool switchsound = Window_Setting.GetSoundSwith();
            // Unlike Play, switched-off sound still plays here at volume 0, so looping and timing
            // are unchanged.
            if (!switchsound) {
                volScaling = 0f;
            }
            Sound.playOnAwake = false;
            Sound.loop = isloop;
            Sound.volume = volScaling;
            Sound.PlayDelayed(delay);
            return Sound;
        }
    }
}
