/*
 * Plays background music on the object's AudioSource, reached through a static instance set in
 * Start. Normal play picks a random clip from BGM, and trunBGM steps through the clips in a loop.
 * The BossLaixi, RaceBaoMing and Racing calls swap in their own clip and volume, and each stop
 * call returns to the remembered CurrentBGM. Every volume is forced to 0 while the music setting
 * is off.
 */
using UnityEngine;
using Demo.Buyu.View;

namespace Demo.Common.View
{
  public class BGMAudio : MonoBehaviour 
  {
    public static GameObject instance = null;
    public AudioClip[] BGM;
    public float[] BGMVolume;//配置每一首音乐的音量；【音量范围0-1】
    /// <summary>
    /// Index into BGM of the normal track; the event clips never change it, which lets the stop
    /// methods return to it.
    /// </summary>
    int CurrentBGM;

    public AudioClip BossLaixi;
    public float BossLaixiVolume = 1;//配置来袭音乐的音量；
    public AudioClip RaceBaoMing;
    public float RaceBaoMingVolume = 1;//配置对抗报名音乐的音量；
    public AudioClip Racing;
    public float RacingVolume = 1;//配置对抗音乐的音量；

    void Start () 
    {
      instance = gameObject;

      if(Main.IsBuyuGaming() && Model.Game.GetOne().isPlayingDuiKangType())
      {
        startRacing();
      }
      else
      {
        ChangeBGM(Random.Range(0, BGM.Length));
      }
        
    }

    public static void trunBGM()
    {
      if(instance != null && getOne().BGM.Length > 1)
      {
        // Wraps to the first clip after the last: with 3 clips, index 2 goes to 0.
        if(getOne().CurrentBGM < getOne().BGM.Length - 1)
        {
          getOne().ChangeBGM(getOne().CurrentBGM + 1);
        }
        else
        {
          getOne().ChangeBGM(0);
        }
      }
    }

    static BGMAudio getOne()
    {
      return instance.GetComponent<BGMAudio>();
    }

    /// <summary>
    /// BGMVolume is read with the same index as BGM, so it needs at least as many entries.
    /// </summary>
    void ChangeBGM(int index)
    {
      CurrentBGM = index;
      gameObject.GetComponent<AudioSource>().volume = Window_Setting.GetMusicSwith() ? BGMVolume[index] : 0.0f;
      ChangeBGM(BGM[index]);
    }

    void ChangeBGM(AudioClip Clip)
    {
      // Skipping an identical clip keeps it from restarting from the beginning; only the volume
      // the caller set takes effect.
      if(gameObject.GetComponent<AudioSource>().clip == Clip)
        return;
      gameObject.GetComponent<AudioSource>().clip = Clip;
      gameObject.GetComponent<AudioSource>().Play();
    }

    public static void startBossLaixi()
    {
      if(instance != null)
      {
        instance.GetComponent<AudioSource> ().volume = Window_Setting.GetMusicSwith() ? getOne().BossLaixiVolume : 0.0f;
        getOne().ChangeBGM(getOne().BossLaixi);
      }

    }

    public static void stopBossLaixi()
    {
      if(instance != null)
      {
        getOne().ChangeBGM(getOne().CurrentBGM);
      }
    }

    public static void startRacing()
    {
      if(instance != null)
      {
        instance.GetComponent<AudioSource> ().volume = Window_Setting.GetMusicSwith() ? getOne().RacingVolume : 0.0f;
        getOne().ChangeBGM(getOne().Racing);
      }
    }
    
    public static void stopRacing()
    {
      if(instance != null)
      {
        getOne().ChangeBGM(getOne().CurrentBGM);
      }
    }
    
    public static void startRaceBaoMing()
    {
      if(instance != null)
      {
        instance.GetComponent<AudioSource> ().volume = Window_Setting.GetMusicSwith () ? getOne().RaceBaoMingVolume : 0.0f;
        getOne().ChangeBGM(getOne().RaceBaoMing);
      }
    }
    
    public static void stopRaceBaoMing()
    {
      if(instance != null)
      {
        getOne().ChangeBGM(getOne().CurrentBGM);
      }
    }

    public static void turnDownBGMVolume()
    {
      if(instance != null)
      {
        // Mutes without changing the clip; turnUpBGMVolume then restores the normal track's
        // volume, even while an event clip is playing.
        instance.GetComponent<AudioSource> ().volume = 0;
      }
    }

    public static void turnUpBGMVolume()
    {
      if(instance != null)
      {
        instance.GetComponent<AudioSource> ().volume = Window_Setting.GetMusicSwith () ? getOne().BGMVolume[getOne().CurrentBGM] : 0.0f;
      }
    }
  }
}
