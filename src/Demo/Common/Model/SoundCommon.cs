/*
 * Maps short sound names to clips in the Buyu sound folder and plays them through Sound.Play at a
 * volume looked up per name. Every PlayX helper feeds a fixed key into PlaySound. PlaySound reads
 * the volume from soundDb, builds the resource path with ResManagerPath and returns whatever
 * Sound.Play gives back. The helpers throw that return value away, so only direct PlaySound
 * callers can keep hold of the playing source. Adding a sound needs a clip in the folder and, for
 * a volume other than the default, an entry here.
 */
using System.Collections.Generic;
using Demo.Lib;

namespace Demo.Common.Model
{
    /// <summary>
    /// The hall's and the fishing game's sound effects. Each is a clip under the Buyu sound
    /// folder (ResKey.Buyu_Sound_With_Name + name) played through Sound.Play, which honours the
    /// sound switch; soundDb lists every clip with its volume (ResManager preloads it).
    /// </summary>
    public static class SoundCommon
    {
        /// <summary>
        /// Keyed by the clip's file name exactly as it sits in the sound folder, so keys are
        /// case-sensitive path parts. Every entry is 0.5, the same value PlaySound falls back to,
        /// so an entry only changes the volume once it differs from 0.5. The dictionary is public
        /// and mutable, so a volume changed at run time takes effect on the next play of that name.
        /// </summary>
        public static Dictionary<string, float> soundDb = new Dictionary<string, float>
        {
            { "bianfuyujin", 0.5f },
            { "bomb", 0.5f },
            { "bombdown", 0.5f },
            { "boom", 0.5f },
            { "boss", 0.5f },
            { "bosslaixi", 0.5f },
            { "callfishout", 0.5f },
            { "changecannon", 0.5f },
            { "chuitousha", 0.5f },
            { "chuitoushajin", 0.5f },
            { "danlie", 0.5f },
            { "diamondin", 0.5f },
            { "forgepao", 0.5f },
            { "fudaiclose", 0.5f },
            { "fudaiopen", 0.5f },
            { "ice", 0.5f },
            { "jinshuimu", 0.5f },
            { "lightingchain", 0.5f },
            { "meirenyu", 0.5f },
            { "paobase", 0.5f },
            { "racebegin0", 0.5f },
            { "racebegin1", 0.5f },
            { "racebegin2", 0.5f },
            { "racebegin3", 0.5f },
            { "shangcheng", 0.5f },
            { "shayuhuang", 0.5f },
            { "uicloseopen", 0.5f },
            { "unlockpaosuccess", 0.5f },
            { "wave", 0.5f },
            { "xiaoyu", 0.5f },
            { "xinshoulibaoclose", 0.5f },
            { "xinshoulibaoopen", 0.5f },
            { "zhenzhu", 0.5f },
            { "button", 0.5f },
            { "coin", 0.5f },
            { "coin0", 0.5f },
            { "bingo1", 0.5f },
            { "bingo2", 0.5f },
            { "bingo3", 0.5f },
            { "ea", 0.5f },
        };

        /// <summary>
        /// Plays the clip name after delay seconds; null when sound is off or the clip is missing.
        /// </summary>
        public static UnityEngine.AudioSource PlaySound(string name, float delay = 0f)
        {
            // Receives the looked-up volume. TryGetValue leaves it at 0 on a miss, which is why
            // the fallback below overwrites it.
            float volume;
            // A name missing from soundDb is not an error: it still plays at 0.5 if the clip
            // exists. For example, PlayBingo(4) asks for "bingo4" and gets volume 0.5 here.
            if (!soundDb.TryGetValue(name, out volume))
            {
                volume = 0.5f;
            }
            // Delay and volume pass straight through, and the returned AudioSource lets a caller
            // stop or adjust the clip afterwards.
            return Sound.Play(ResManagerPath(name), delay, volume);
        }

        private static string ResManagerPath(string name)
        {
            // Plain concatenation with no separator inserted, so the path GetPath returns for
            // ResKey.Buyu_Sound_With_Name must already end where the file name starts. The name
            // "bomb" becomes that path followed directly by "bomb". GetPath is called on every
            // play; nothing is cached here.
            return ResManager.getOne().GetPath(ResKey.Buyu_Sound_With_Name) + name;
        }

        /// <summary>
        /// The wrappers from here on differ only in their key. Each key must match a clip name
        /// exactly, because a misspelt key still compiles and reaches Sound.Play as a wrong path at
        /// the default volume.
        /// </summary>
        public static void PlayBianfuyuJin(float delay = 0f)
        {
            PlaySound("bianfuyujin", delay);
        }

        public static void PlayBomb(float delay = 0f)
        {
            PlaySound("bomb", delay);
        }

        public static void PlayBombDown(float delay = 0f)
        {
            PlaySound("bombdown", delay);
        }

        public static void PlayBoom(float delay = 0f)
        {
            PlaySound("boom", delay);
        }

        public static void PlayBoss(float delay = 0f)
        {
            PlaySound("boss", delay);
        }

        public static void PlayBossLaixi(float delay = 0f)
        {
            PlaySound("bosslaixi", delay);
        }

        public static void PlayCallFishOut(float delay = 0f)
        {
            PlaySound("callfishout", delay);
        }

        public static void PlayChangeCannon(float delay = 0f)
        {
            PlaySound("changecannon", delay);
        }

        public static void PlayChuiTouSha(float delay = 0f)
        {
            PlaySound("chuitousha", delay);
        }

        public static void PlayChuitoushaJin(float delay = 0f)
        {
            PlaySound("chuitoushajin", delay);
        }

        public static void PlayDanLie(float delay = 0f)
        {
            PlaySound("danlie", delay);
        }

        public static void PlayDiamondIn(float delay = 0f)
        {
            PlaySound("diamondin", delay);
        }

        public static void PlayForgePao(float delay = 0f)
        {
            PlaySound("forgepao", delay);
        }

        public static void PlayFuDaiClose(float delay = 0f)
        {
            PlaySound("fudaiclose", delay);
        }

        public static void PlayFuDaiOpen(float delay = 0f)
        {
            PlaySound("fudaiopen", delay);
        }

        public static void PlayIce(float delay = 0f)
        {
            PlaySound("ice", delay);
        }

        public static void PlayJinShuiMu(float delay = 0f)
        {
            PlaySound("jinshuimu", delay);
        }

        public static void PlayLightingChain(float delay = 0f)
        {
            PlaySound("lightingchain", delay);
        }

        public static void PlayMeirenyu(float delay = 0f)
        {
            PlaySound("meirenyu", delay);
        }

        public static void PlayPaoBase(float delay = 0f)
        {
            PlaySound("paobase", delay);
        }

        /// <summary>
        /// The four race-start clips are separate keys, racebegin0 to racebegin3, each with its own
        /// method. Unlike PlayBingo, there is no version that takes a number.
        /// </summary>
        public static void PlayRaceBegin0(float delay = 0f)
        {
            PlaySound("racebegin0", delay);
        }

        public static void PlayRaceBegin1(float delay = 0f)
        {
            PlaySound("racebegin1", delay);
        }

        public static void PlayRaceBegin2(float delay = 0f)
        {
            PlaySound("racebegin2", delay);
        }

        public static void PlayRaceBegin3(float delay = 0f)
        {
            PlaySound("racebegin3", delay);
        }

        public static void PlayShangcheng(float delay = 0f)
        {
            PlaySound("shangcheng", delay);
        }

        public static void PlayShayuHuang(float delay = 0f)
        {
            PlaySound("shayuhuang", delay);
        }

        public static void PlayUiCloseOpen(float delay = 0f)
        {
            PlaySound("uicloseopen", delay);
        }

        public static void PlayUnlockPaoSuccess(float delay = 0f)
        {
            PlaySound("unlockpaosuccess", delay);
        }

        public static void PlayWave(float delay = 0f)
        {
            PlaySound("wave", delay);
        }

        public static void PlayXiaoYu(float delay = 0f)
        {
            PlaySound("xiaoyu", delay);
        }

        public static void PlayXinShouLiBaoClose(float delay = 0f)
        {
            PlaySound("xinshoulibaoclose", delay);
        }

        public static void PlayXinShouLiBaoOpen(float delay = 0f)
        {
            PlaySound("xinshoulibaoopen", delay);
        }

        public static void PlayZhenZhu(float delay = 0f)
        {
            PlaySound("zhenzhu", delay);
        }

        /// <summary>
        /// Named with a lowercase p, unlike the methods around it, so callers must use this exact
        /// spelling.
        /// </summary>
        public static void playButton(float delay = 0f)
        {
            PlaySound("button", delay);
        }

        public static void PlayCoin(float delay = 0f)
        {
            PlaySound("coin", delay);
        }

        public static void PlayCoin0(float delay = 0f)
        {
            PlaySound("coin0", delay);
        }

        /// <summary>
        /// The big-catch sound of a level (1 = the strongest).
        /// </summary>
        public static void PlayBingo(int level)
        {
            // The key is built from the number, so level 1 gives "bingo1". soundDb lists only
            // bingo1 to bingo3, and this method always plays with no delay.
            PlaySound("bingo" + level);
        }

        /// <summary>
        /// A named sound effect (for example "ea", a hit cry).
        /// </summary>
        public static void PlayNo(string name)
        {
            // Passes any name straight through with no delay. It is one of the two ways, with
            // PlaySound, to reach a soundDb key that has no wrapper method of its own.
            PlaySound(name);
        }
    }
}
