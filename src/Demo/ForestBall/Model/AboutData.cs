/*
 * Holds the ForestBall lookup tables, sound control and local user state. ForestImgData maps
 * integer codes to sprite names, returning an empty or fallback name for unknown codes.
 * SoundForestBall plays named AudioSources found under "SoundList/" and remembers each one's
 * intended volume. With those volumes it can mute all tracked sounds and later restore them. User
 * is a lazily created single profile whose Gold reads and writes the shared UserInfo gold, so both
 * games see one balance.
 */
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;

namespace Demo.ForestBall.Model
{
    internal class ForestImgData
    {
        /// <summary>
        /// 设置桌面UI, 设置下注点
        /// </summary>
        public string SetBetSprite(int c)
        {
            string spriteName = string.Empty;
            switch (c)
            {
                case 0:
                    spriteName = "dongwu-hongya";
                    break;
                case 1:
                    spriteName = "dongwu-huangya";
                    break;
                case 2:
                    spriteName = "dongwu-lvya";
                    break;
                case 9:
                    spriteName = "zhuangxianhe";
                    break;
                default:
                    return spriteName;
            }
            return spriteName;
        }

        /// <summary>
        /// 设置反馈
        /// </summary>
        public static string SetZXHName(int c)
        {
            string sp = string.Empty;
            switch (c)
            {
                case 0:
                    sp = "zhuang";
                    break;
                case 1:
                    sp = "xian";
                    break;
                case 2:
                    sp = "he";
                    break;
                default:
                    return sp;
            }
            return sp;
        }

        //设置叶子
        private string SetYeZiSprite(int color)
        {
            string resStr = string.Empty;
            // Unlike the other lookups, an unknown color falls back to "hui" instead of an empty
            // string.
            switch (color)
            {
                case 0:
                    resStr = "hong";
                    break;
                case 1:
                    resStr = "huang";
                    break;
                case 2:
                    resStr = "lv";
                    break;
                default:
                    resStr = "hui";
                    break;
            }
            return resStr;
        }

        public static string SetAnimalSprite(int type)
        {
            string sp = string.Empty;
            // Types 0 to 4 have sprites, and any other type leaves the result empty.
            switch (type)
            {
                case 0:
                    sp = "leon2";
                    break;
                case 1:
                    sp = "panda2";
                    break;
                case 2:
                    sp = "monkey2";
                    break;
                case 3:
                    sp = "rebbit2";
                    break;
                case 4:
                    sp = "dasixitu";
                    break;
            }
            return sp;
        }

        public static string SetAnimalBg(int colorT)
        {
            // Starts from "huangquan", so unknown codes get the same ring as code 1. Code 3
            // selects "dasanyuandi".
            string sp = "huangquan";
            switch (colorT)
            {
                case 0:
                    sp = "hongquan";
                    break;
                case 1:
                    sp = "huangquan";
                    break;
                case 2:
                    sp = "lvquan";
                    break;
                case 3:
                    sp = "dasanyuandi";
                    break;
            }
            return sp;
        }

        /// <summary>
        /// 此处写落灯sprite名称
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public string GetLightByColor(int tmp)
        {
            string rn = string.Empty;
            // Only colors 0, 1 and 2 produce a light name; other values return an empty string.
            switch (tmp)
            {
                case 0:
                    rn = "beijinghong";
                    break;
                case 1:
                    rn = "beijinghuang";
                    break;
                case 2:
                    rn = "beijinglv";
                    break;
            }
            return rn;
        }
    }

    public static class SoundForestBall
    {
        public static void PlayWaitting(int num)
        {
            // Stops the other loops first so only one background track plays. Only numbers 0 to 3
            // are covered by StopAllBg.
            StopAllBg();
            string sName = "bg-waitting" + num;
            PlaySound(sName, 0, 0.3f, true);
        }


        public static void PlayZXHSound(int zxhType)
        {
            string sName = "zxh-" + zxhType;
            PlaySound(sName);
        }


        /// 获取动物声音
        public static void PlayAnimalSound(int animalType)
        {
            string sName = "animal-" + animalType;
            PlaySound(sName);
        }


        public static void PlayColorAnimal(int colorType, int animalType)
        {
            // For example, colorType 1 and animalType 3 play "bobao-1-3".
            PlaySound("bobao-" + colorType + "-" + animalType);
        }

        public static void PlayDSY()
        {
            PlaySound("dsy");
        }

        public static void PlayDSX()
        {
            PlaySound("dsx");

        }

        public static void PlayClock()
        {
            PlaySound("clock");
        }
        public static void PlayClock2(int second)
        {
            // The clip name carries the second, so PlayClock2(5) plays "timer-5".
            string sName = "timer-" + second;
            PlaySound(sName);
        }

        /// <summary>
        /// Must be run with StartCoroutine, since it is an iterator. It plays "startchip" one
        /// second after "dangdangdang".
        /// </summary>
        public static System.Collections.IEnumerator PlayDangDang()
        {
            PlaySound("dangdangdang", 0, 0.6f, false);
            yield return new WaitForSeconds(1f);
            PlaySound("startchip");
        }

        public static void PlayBuYiYang()
        {
            PlaySound("buyiyang", 0, 0.6f, false);
        }

        public static void PlayPointAnimal()
        {
            PlaySound("pointanimal", 0, 0.6f, false);
        }

        public static void PlayRotate()
        {
            StopAllBg();
            PlaySound("rotate1", 0, 0.6f, false);
        }

        public static void StopRotate()
        {
            // Mutes the spin loop and then plays the pointing sound.
            StopSound("rotate1");
            PlayPointAnimal();
        }

        public static void PlayDaSanYuan()
        {
            StopAllBg();
            PlaySound("bg-dasanyuan", 0, 0.3f, false);
        }

        public static void PlayDaSiXi()
        {
            StopAllBg();
            PlaySound("bg-dasixi", 0, 0.3f, false);
        }

        public static void PlayPuTongSound(int num)
        {
            StopAllBg();
            string sName = "bg-putong" + num;
            PlaySound(sName, 0, 0.25f, false);
        }

        public static void PlayWin()
        {
            PlaySound("sound-win");
        }

        public static void PlayLose()
        {
            PlaySound("sound-lose");
        }

        public static void PlayAddGold()
        {
            PlaySound("add-gold");
        }

        /// <summary>
        /// Target volume of every AudioSource played so far, keyed by source. ParseAllSound and
        /// ContinueAllSound use it to mute and restore.
        /// </summary>
        public static System.Collections.Generic.Dictionary<AudioSource, float> soundsVolume = new System.Collections.Generic.Dictionary<AudioSource, float>();
        public static void PlaySound(string sName, float delay, float volume, bool isLoop)
        {
            AudioSource audioSource = GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>();
            if (audioSource == null)
            {
                // The first play of a name attaches an AudioSource to its SoundList object, so
                // StopSound works for any name that has been played.
                audioSource = GOManager.getOne().Get("SoundList/" + sName).AddComponent<AudioSource>();
            }
            // Records the requested volume before zeroing the source, so ContinueAllSound can
            // bring it back to that level.
            soundsVolume[audioSource] = volume;
            audioSource.volume = 0;
            Sound.PlayPrefab(audioSource, delay, volume, isLoop);
        }

        public static void PlaySound(string sName)
        {
            // Defaults to no delay, full volume and no looping.
            PlaySound(sName, 0, 1, false);
        }

        public static void PlaySound(string sName, float delay)
        {
            PlaySound(sName, delay, 1, false);
        }

        public static void StopSound(string sName)
        {
            AudioSource audioSource = GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>();
            // Only the volume is changed, and the recorded volume is also set to 0, so
            // ContinueAllSound keeps this source silent.
            audioSource.volume = 0;
            soundsVolume[audioSource] = 0;
        }


        public static void StopAllBg()
        {
            // Covers bg-waitting0 to bg-waitting3 and bg-putong0 to bg-putong4, plus the spin and
            // two special tracks.
            for (int i = 0; i < 4; i++)
            {
                StopSound("bg-waitting" + i);
            }
            for (int i = 0; i < 5; i++)
            {
                StopSound("bg-putong" + i);
            }
            StopSound("rotate1");
            StopSound("bg-dasanyuan");
            StopSound("bg-dasixi");
        }

        public static void ParseAllSound()
        {
            foreach (var item in soundsVolume)
            {
                // Mutes every tracked source but leaves its stored volume intact for
                // ContinueAllSound.
                item.Key.volume = 0f;
            }
        }

        public static void ContinueAllSound()
        {
            foreach (var item in soundsVolume)
            {
                item.Key.volume = item.Value;
            }
        }
    }

    internal class User
    {
        public uint Id;
        public string Nick;
        public uint AvatarId;
        /// <summary>
        /// Created on first access and shared by all ForestBall code.
        /// </summary>
        public static User Role
        {
            get
            {
                if (_role == null)
                {
                    _role = new User();
                }
                return _role;
            }
        }
        static User _role = null;
        /// <summary>
        /// Not stored here; it reads and writes UserInfo.Role.Gold.
        /// </summary>
        public long Gold
        {
            get { return UserInfo.Role.Gold; }
            set
            {
                UserInfo.Role.Gold = value;
            }
        }
        /// <summary>
        /// Copies every field, including a zero gold or an empty nick.
        /// </summary>
        public void SetUserInfo(Demo.ForestBall.Network.XYXUserInfo userInfo)
        {
            Id = userInfo.userId;
            AvatarId = userInfo.headImg;
            Gold = userInfo.gold;
            Nick = userInfo.nick;
        }
        public void SetUserInfo(Demo.Common.Network.UserCommonInfo userInfo)
        {
            // Zero or empty fields are treated as absent, so a partial report keeps the current
            // values. A gold of 0 therefore cannot be set here; use SetUserGold.
            if (userInfo.userId != 0)
            {
                Id = userInfo.userId;
            }
            if (userInfo.avatar != 0)
            {
                AvatarId = userInfo.avatar;
            }
            if (userInfo.gold != 0)
            {
                Gold = userInfo.gold;
            }
            if (userInfo.nickName.Length != 0)
            {
                Nick = userInfo.nickName;
            }

        }
        public void SetUserGold(long gold)
        {
            Gold = gold;
        }
    }
}
