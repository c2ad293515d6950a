/*
 * Plays NiuNiu sound effects by name. Each Play method picks a fixed clip name, and PlaySound
 * loads the prefab "SoundList/<name>" through GOManager and plays its AudioSource via
 * Sound.PlayPrefab, with an optional delay. Hand-type codes 1 to 14 follow the same order as
 * NiuNiuData's sprite table.
 */
using Demo.Common.Model;
using Demo.Lib;

using System.Collections.Generic;
using UnityEngine;

namespace Demo.NiuNiu.Model
{
    public static class SoundNiuNiu
    {
        /// <summary>
        /// Holds the 23 clip names used by the Play methods, with the 14 hand-type clips first in
        /// code order 1 to 14, followed by the 9 round-event clips.
        /// </summary>
        public static List<string> soundList = new List<string> {
            "N0_1",
            "N1_1",
            "N2_1",
            "N3_1",
            "N4_1",
            "N5_1",
            "N6_1",
            "N7_1",
            "N8_1",
            "N9_1",
            "NN_1",
            "WHN_1",
            "ZD_1",
            "QX_1",
            "kaishixiazhu",
            "tingzhixiazhu",
            "chip",
            "daojishi",
            "fapai",
            "kaipai",
            "chouma",
            "lost",
            "win"
    };
        private static string basePath = "SmallGame/sound/niuniu/";


        /// <summary>
        /// 牌种类播放
        /// </summary>
        /// <param name="PokerType"></param>
        public static void PlayPokerTypeSound(int PokerType)
        {
            // Starts empty, so an unmatched code leaves it empty and the check after the switch
            // skips playback.
            string sName = string.Empty;
            switch (PokerType)
            {
                // Code n from 1 to 10 maps to "N(n-1)_1", so 1 gives "N0_1" and 10 gives "N9_1";
                // codes 11 to 14 have their own clips.
                case 1:
                    sName = "N0_1";
                    break;
                case 2:
                    sName = "N1_1";
                    break;
                case 3:
                    sName = "N2_1";
                    break;
                case 4:
                    sName = "N3_1";
                    break;
                case 5:
                    sName = "N4_1";
                    break;
                case 6:
                    sName = "N5_1";
                    break;
                case 7:
                    sName = "N6_1";
                    break;
                case 8:
                    sName = "N7_1";
                    break;
                case 9:
                    sName = "N8_1";
                    break;
                case 10:
                    sName = "N9_1";
                    break;
                case 11:
                    sName = "NN_1";
                    break;
                case 12:
                    sName = "WHN_1";
                    break;
                case 13:
                    sName = "ZD_1";
                    break;
                case 14:
                    sName = "QX_1";
                    break;
                default:
                    break;
            }
            // Codes outside 1 to 14 play nothing, rather than requesting a prefab by an empty
            // name.
            if (sName != string.Empty)
            {
                PlaySound(sName);
            }
        }
        public static void PlayStartBetSound()
        {
            string sName = "kaishixiazhu";
            PlaySound(sName);
        }
        public static void PlayStopBetSound()
        {
            string sName = "tingzhixiazhu";
            PlaySound(sName);
        }
        public static void PlayDGSound()
        {
            string sName = "chip";
            PlaySound(sName);
        }
        public static void PlayDJSSound()
        {
            string sName = "daojishi";
            PlaySound(sName);
        }
        public static void PlayFPSound()
        {
            string sName = "fapai";
            PlaySound(sName);
        }
        public static void PlayKPSound()
        {
            string sName = "kaipai";
            PlaySound(sName);
        }
        public static void PlayCMSound()
        {
            string sName = "chouma";
            PlaySound(sName);
        }
        public static void PlayLOSTSound()
        {
            string sName = "lost";
            PlaySound(sName);
        }
        public static void PlayWINSound()
        {
            string sName = "win";
            PlaySound(sName);
        }
        
        /// <summary>
        /// The prefab path is "SoundList/" plus the name, for example "SoundList/win". The delay is
        /// passed to Sound.PlayPrefab unchanged.
        /// </summary>
        public static void PlaySound(string sName,float delay = 0)
        {
            Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(), delay);
        }
    }

}
