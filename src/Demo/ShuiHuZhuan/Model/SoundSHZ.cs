/*
 * Keeps static lists of sound names and plays named sound prefabs for the ShuiHuZhuan game. The
 * static constructor fills soundList with 49 names and resultSound with 10, and sets basePath.
 * Each play method builds a name, looks up "SoundList/" plus that name through GOManager, takes
 * its AudioSource and passes it to Lib.Sound.PlayPrefab. The lookup decides what can play; the
 * lists are not checked.
 */
using Demo.Lib;
using System.Collections.Generic;
using UnityEngine;


namespace Demo.ShuiHuZhuan.Model
{
    public static class SoundSHZ
    {
        public static List<string> soundList;
        public static List<string> resultSound;

        private static string basePath;

        static SoundSHZ()
        {
            // Runs once, before any member is first used, so both lists are filled before any play
            // call.
            List<string> list = new List<string>();
            list.Add("bangzhu_fanye");
            list.Add("bibei_2dian");
            list.Add("bibei_3dian");
            list.Add("bibei_4dian");
            list.Add("bibei_5dian");
            list.Add("bibei_6dian");
            list.Add("bibei_7dian");
            list.Add("bibei_8dian");
            list.Add("bibei_9dian");
            list.Add("bibei_10dian");
            list.Add("bibei_11dian");
            list.Add("bibei_12dian");
            list.Add("bibei_again");
            list.Add("bibei_cuicu01");
            list.Add("bibei_cuicu02");
            list.Add("bibei_cuicu03");
            list.Add("bibei_cuicu04");
            list.Add("bibei_cuicu05");
            list.Add("bibei_lost");
            list.Add("bibei_win");
            list.Add("bibei_yaoshaizi");
            list.Add("bibei_yaowanshaizi");
            list.Add("bibei_yazhu");
            list.Add("ding");
            list.Add("laohuji_feilong");
            list.Add("laohuji_jiangquan");
            list.Add("laohuji_jindao");
            list.Add("laohuji_linchong");
            list.Add("laohuji_luzhishen");
            list.Add("laohuji_shuihuzhuan");
            list.Add("laohuji_shuihuzhuan02");
            list.Add("laohuji_songjiang");
            list.Add("laohuji_tiefu");
            list.Add("laohuji_titianxingdao");
            list.Add("laohuji_yazhuchaochushangxian");
            list.Add("laohuji_yinqiang");
            list.Add("laohuji_zhongyitang");
            list.Add("laohuji_zhuandong");
            list.Add("openstore");
            list.Add("quanpanjiang");
            list.Add("shzsound_bg");
            list.Add("sound_gameHall");
            list.Add("tishi");
            list.Add("xiaomali_BGM");
            list.Add("xiaomali_jiefen");
            list.Add("xiaomali_tingliutubiao");
            list.Add("xiaomali_zhuandong01");
            list.Add("xiaomali_zhuandong02");
            list.Add("xiaomali-ding");
            soundList = list;
           // resultSound reuses ten names that are also in soundList, in a different order.
           list = new List<string>();
           list.Add("laohuji_tiefu");
           list.Add("laohuji_yinqiang");
           list.Add("laohuji_jindao");
           list.Add("laohuji_luzhishen");
           list.Add("laohuji_linchong");
           list.Add("laohuji_songjiang");
           list.Add("laohuji_titianxingdao");
           list.Add("laohuji_zhongyitang");
           list.Add("laohuji_shuihuzhuan");
           list.Add("laohuji_shuihuzhuan02");

            resultSound = list;
            basePath = "SmallGame/sound/shuihuzhuan/";
        }

        public static void PlaySound(string sName, float delay = 0)
        {
            // The name is used exactly as given. The delay is passed through, and the other two
            // arguments are fixed at 1f and false.
            Lib.Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(), delay, 1f, false);
        }

        public static void PlayShaiZiDianShu(int dianshu)
        {
            // Builds the name from the point total, e.g. 7 gives bibei_7dian. soundList has these
            // names for totals 2 through 12.
            string soundName = "bibei_" + dianshu + "dian";
            Lib.Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + soundName).GetComponent<AudioSource>(), 0, 1f, false);
        }

        public static void PlayCuiCu()
        {
            // Random.Range with int arguments excludes the upper bound, so this picks 1 to 5, e.g.
            // bibei_cuicu03. That matches the five cuicu names in soundList.
            string soundName = "bibei_cuicu0" + UnityEngine.Random.Range(1, 6);
            Lib.Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + soundName).GetComponent<AudioSource>(), 0, 1f, false);
        }
    }
}
