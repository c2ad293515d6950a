/*
 * Plays the tower game's sounds by name. Each sound is an AudioSource on a scene object under
 * SoundList, played through Lib.Sound.PlayPrefab. The three background tracks are kept in bgms,
 * and starting one first stops every stored source, so one looping track plays at a time.
 */
using Demo.Lib;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.PaTa.Model
{
    public static class SoundPaTa
    {
        /// <summary>
        /// Holds the last source returned for each background track, keyed by track name; entries
        /// are replaced but never removed.
        /// </summary>
        static Dictionary<string, AudioSource> bgms = new Dictionary<string, AudioSource>();

        /// <summary>
        /// 播放游戏主界面背景音乐
        /// </summary>
        public static void PlayMainBGM()
        {
            foreach (AudioSource source in bgms.Values)
            {
                // Unity's bool check skips sources that have been destroyed since they were
                // stored.
                if (source)
                {
                    source.Stop();
                }
            }
            // Starts with no delay and loops; the returned source is stored so the next track
            // change can stop it.
            bgms["mainbgm"] = SoundPaTa.PlaySound("mainbgm", 0, true);
        }

        /// <summary>
        /// 播放关卡高潮背景音乐
        /// </summary>
        public static void PlayBossBGM()
        {
            foreach (AudioSource source in bgms.Values)
            {
                if (source)
                {
                    source.Stop();
                }
            }
            bgms["bossbgm"] = SoundPaTa.PlaySound("bossbgm", 0, true);
        }

        /// <summary>
        /// 播放普通关卡背景音乐
        /// </summary>
        public static void PlayNormalBGM()
        {
            foreach (AudioSource source in bgms.Values)
            {
                if (source)
                {
                    source.Stop();
                }
            }
            bgms["normalbgm"] = SoundPaTa.PlaySound("normalbgm", 0, true);
        }

        /// <summary>
        /// 播放游戏开局音效
        /// </summary>
        public static void PlayBegin()
        {
            PlaySound("begin");
        }

        /// <summary>
        /// 任务失败
        /// </summary>
        public static void PlayTaskFail()
        {
            PlaySound("taskfail");
        }

        /// <summary>
        /// 任务完成
        /// </summary>
        public static void PlayTaskCompelete()
        {
            PlaySound("taskcomp",0.3f);
        }

        /// <summary>
        /// 通关音效
        /// </summary>
        public static void PlayGongXiTongGuan()
        {
            PlaySound("gongxitongguan");
        }

        /// <summary>
        /// 开奖啦
        /// </summary>
        public static void PlayOpenBox()
        {
            PlaySound("openbox2");
        }

        /// <summary>
        /// 骰子滚动
        /// </summary>
        public static void PlayYaoShaiZi()
        {
            PlaySound("yashaizi",0.5f);
        }

        /// <summary>
        /// 由少到多压注
        /// </summary>
        public static void PlayYaZhong()
        {
            PlaySound("yazhong");
        }

        /// <summary>
        /// 人物传送
        /// </summary>
        public static void PlayChuanSong()
        {
            PlaySound("chuansong",0.5f);
        }

        /// <summary>
        /// 人物上楼
        /// </summary>
        public static void PlayMoveUp()
        {
            PlaySound("moveup");
        }

        public static AudioSource PlaySound(string sName, float delay = 0, bool isLoop = false)
        {
            // Finds SoundList/ plus the name through GOManager and plays that object's AudioSource
            // with the given delay and loop flag, returning the source PlayPrefab gives back.
            return Lib.Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(), delay, 1, isLoop);
        }
    }
}
