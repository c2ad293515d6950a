/*
 * Maps each ResKey to a path under Unity's Resources folder and caches loaded assets by full path.
 * The constructor fills ResPathMap once through _initPath. Load(string) calls Resources.Load only
 * when the cache lacks the path or holds null for it. The ResKey overloads build that path by
 * appending a suffix such as a fish type, a bullet name or a sound name. preLoad walks every
 * registered key as a coroutine and expands the prefix-only keys into concrete assets. Clear drops
 * the cache and the singleton, so the next getOne starts afresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.View;

namespace Demo.Lib
{
    public class ResManager
    {
        /// <summary>
        /// Created lazily by getOne and reset to null by Clear, which forces a fresh path table and
        /// an empty cache on the next access.
        /// </summary>
        private static ResManager _instance = null;
        /// <summary>
        /// Key to Resources path. Most entries are complete asset paths, but the fish, bullet and
        /// sound keys hold prefixes (ending in an underscore or slash) that need a suffix before
        /// they name a real asset.
        /// </summary>
        protected Dictionary<ResKey, string> ResPathMap;
        /// <summary>
        /// Cache keyed by the full Resources path actually loaded. A stored null counts as not
        /// loaded, so that path is attempted again on the next request.
        /// </summary>
        protected Dictionary<string, UnityEngine.Object> ResMap;
		/// <summary>
		/// Suffixes appended to the Buyu_PaoPrefab_Bullet_WITH_ID prefix during preloading; for
		/// example "1_2" gives Buyu/BulletPrefab/Bullet_1_2 and "Skin_84" gives
		/// Buyu/BulletPrefab/Bullet_Skin_84.
		/// </summary>
		private List<string> bulletPrefab;
        /// <summary>
        /// Private so that instances are only made through getOne; building the path table here
        /// means every instance starts fully mapped.
        /// </summary>
        private ResManager()
        {
            ResPathMap = new Dictionary<ResKey, string>();
            ResMap = new Dictionary<string, UnityEngine.Object>();
			bulletPrefab = new List<string>(){"1_1", "1_2", "1_3", "100", "200", "300", "400", "500", "600", "700", "800", "900", "Energy", "KuangBao_1", "KuangBao_2", "Newbie", "Skin_84", "Skin_85"};
            _initPath();
        }

        /// <summary>
        /// Creates the instance on first use, which also runs _initPath; later calls return the
        /// same object until Clear resets it.
        /// </summary>
        public static ResManager getOne()
        {
            if (_instance == null)
            {
                _instance = new ResManager();
            }
            return _instance;
        }

        /// <summary>
        /// Entries are written with the indexer, so writing a key a second time replaces its path
        /// instead of throwing. Any ResKey not given a path here makes GetPath and the ResKey
        /// overloads of Load throw.
        /// </summary>
        private void _initPath()
        {
            ResPathMap[ResKey.Buyu_Common_FishNotice] = "Buyu/common/FishNotice";
            ResPathMap[ResKey.Buyu_JinbiPrefab_GoldAnimation] = "Buyu/JinbiPrefab/GoldAnimation";
            ResPathMap[ResKey.Buyu_JinbiPrefab_GainCoinAnimation] = "Buyu/JinbiPrefab/GainCoinAnimation";
            ResPathMap[ResKey.Buyu_JinbiPrefab_Jinbi_Frame] = "Buyu/JinbiPrefab/JinbiFrame";
            ResPathMap[ResKey.Buyu_PaoGoodsPrefab] = "Buyu/WidgetPrefab/PaoGoods";
            ResPathMap[ResKey.Common_Window_PaoUnlockPanel] = "CommonNew/Window/UnlockPaoPanel";
            ResPathMap[ResKey.Common_Window_PaoUnlockRewardPanel] = "CommonNew/Window/UnlockPaoRewardPanel";
            ResPathMap[ResKey.Common_Widget_UnlockTipsPanel] = "CommonNew/Widget/UnlockCannonTipsPanel";
            ResPathMap[ResKey.Common_Window_PaoChangePanel] = "CommonNew/Window/ChangePaoPanel";
            ResPathMap[ResKey.Common_Widget_AutoChangePaoTipsPanel] = "CommonNew/Widget/AutoChangeCannonTipsPanel";


            // Prefix only. Load(key, suffix) appends a bullet name from bulletPrefab; for example
            // "Energy" gives Buyu/BulletPrefab/Bullet_Energy.
            ResPathMap[ResKey.Buyu_PaoPrefab_Bullet_WITH_ID] = "Buyu/BulletPrefab/Bullet_";
            ResPathMap[ResKey.Buyu_BossSpeechPanel] = "Buyu/common/BossSpeechPanel";
            ResPathMap[ResKey.Buyu_Common_ScorePanel] = "Buyu/common/ScorePanel";
            ResPathMap[ResKey.Buyu_Common_Background] = "Buyu/common/background";
            ResPathMap[ResKey.Buyu_Common_WaterWave] = "Buyu/common/WaterWave";


            // Prefix only. A fish type value is appended, so a value of 12 gives
            // Buyu/FishPrefab/Fish_12.
            ResPathMap[ResKey.Buyu_Fish_Pic_With_Id] = "Buyu/FishPrefab/Fish_"; 
            // Folder prefix; a sound name is appended after the slash. preLoad111 fills it with
            // each key of SoundCommon.soundDb.
            ResPathMap[ResKey.Buyu_Sound_With_Name] = "Buyu/sound/"; 
            //special effect prefab begin
            ResPathMap[ResKey.Buyu_FX_ShaDianLian] = "Buyu/WidgetPrefab/ShanDianLian";
            ResPathMap[ResKey.Buyu_FX_ShaDianQiu] = "Buyu/WidgetPrefab/ShanDianQiu";

            ResPathMap[ResKey.Buyu_FX_BingDong] = "Buyu/WidgetPrefab/BingDong";
            ResPathMap[ResKey.Buyu_FX_JinDanHaoLa] = "Buyu/WidgetPrefab/JinDanHaoLa";
            ResPathMap[ResKey.Buyu_FX_HeDan] = "Buyu/WidgetPrefab/HeDan";

            ResPathMap[ResKey.Buyu_FX_Aim] = "Buyu/WidgetPrefab/Aim";
            ResPathMap[ResKey.Buyu_FX_Aim2] = "Buyu/WidgetPrefab/Aim2";
            ResPathMap[ResKey.Buyu_FX_BossDead] = "Buyu/WidgetPrefab/BossDead";
            ResPathMap[ResKey.Buyu_RaceBegin] = "Buyu/WidgetPrefab/RaceBegin";
            ResPathMap[ResKey.Buyu_DaJiangBegin] = "Buyu/WidgetPrefab/DaJiangBegin";
            ResPathMap[ResKey.Buyu_FX_BaoFuLa] = "Buyu/WidgetPrefab/BaoFuLa";
            ResPathMap[ResKey.Buyu_FX_BaoFuLa_Xiao] = "Buyu/WidgetPrefab/BaoFuLa_Xiao";
            ResPathMap[ResKey.Buyu_FX_YiWangDaJin] = "Buyu/WidgetPrefab/YiWangDaJin";
            ResPathMap[ResKey.Buyu_FX_YiWangDaJin_Xiao] = "Buyu/WidgetPrefab/YiWangDaJin_Xiao";
            ResPathMap[ResKey.Buyu_FX_FaDaCaiLe] = "Buyu/WidgetPrefab/FaDaCaiLe";
            ResPathMap[ResKey.Buyu_FX_DaoDanFanBei] = "Buyu/WidgetPrefab/DaoDanFanBei";

            ResPathMap[ResKey.Buyu_FX_BossLaiXi] = "Buyu/WidgetPrefab/BossLaiXi";
            ResPathMap[ResKey.Buyu_FX_TopVipComing] = "Buyu/WidgetPrefab/TopVipComing";
            ResPathMap[ResKey.Buyu_FX_KuangBaoZi] = "Buyu/WidgetPrefab/KuangBaoZi";
            ResPathMap[ResKey.Buyu_YuChaoLaiLin] = "Buyu/WidgetPrefab/YuChaoLaiLin";
            ResPathMap[ResKey.Buyu_YuQunTipsPanel] = "Buyu/WidgetPrefab/YuQunTipsPanel";

            //special effect prefab end

            ResPathMap[ResKey.Buyu_FX_ShenDeng] = "Buyu/WidgetPrefab/Fx_ShenDeng";
            ResPathMap[ResKey.Buyu_FX_ShenDengSRY] = "Buyu/WidgetPrefab/Fx_ShenDengSRY";
            ResPathMap[ResKey.Buyu_FX_DanTou] = "Buyu/WidgetPrefab/Fx_DanTou";
            ResPathMap[ResKey.Buyu_LuoJinBi] = "Buyu/WidgetPrefab/LuoJinBi";

            ResPathMap[ResKey.Buyu_ChouJiangZhong] = "CommonNew/Widget/ChouJiangZhong";

            ResPathMap[ResKey.Common_Window_Bag_Window] = "CommonNew/Window/BagPanel";
            ResPathMap[ResKey.Common_Window_giveThing] = "CommonNew/Window/giveThing";
            ResPathMap[ResKey.Common_Window_Forge_Pao] = "CommonNew/Window/ForgePaoPanel";
            ResPathMap[ResKey.Common_Window_Forge_Pao_Result] = "CommonNew/Window/ForgePaoResultPane";
            ResPathMap[ResKey.Common_Window_OpenGift] = "CommonNew/Window/openGift";

            ResPathMap[ResKey.Common_Widget_MessageBox] = "CommonNew/Widget/MessageBox";
            ResPathMap[ResKey.Common_Widget_MessageBoxA] = "CommonNew/Widget/MessageBoxA";
            ResPathMap[ResKey.Common_Widget_SelectPayType] = "CommonNew/Widget/SelectPayType";
            ResPathMap[ResKey.Common_Widget_SelectPayTypeApple] = "CommonNew/Widget/SelectPayTypeApple";
            ResPathMap[ResKey.Common_Widget_MessageToast] = "CommonNew/Widget/MessageToast";
            ResPathMap[ResKey.Common_Widget_TipsWidget] = "CommonNew/Widget/TipsWidget";
            ResPathMap[ResKey.Common_Widget_RewardMove] = "CommonNew/Widget/RewardMovePanel";
            ResPathMap[ResKey.Common_Widget_RewardMove1] = "CommonNew/Widget/RewardMovePanel1";
            ResPathMap[ResKey.Common_Widget_RewardMoveJump] = "CommonNew/Widget/RewardMoveJumpPanel";
            ResPathMap[ResKey.Common_Widget_WebIOS] = "CommonNew/Widget/WebIOS";
            ResPathMap[ResKey.Common_Widget_WebEditor] = "CommonNew/Widget/WebEditor";
            ResPathMap[ResKey.Common_Widget_WebAndroid] = "CommonNew/Widget/WebAndroid";
            ResPathMap[ResKey.Common_Widget_WebPC] = "CommonNew/Widget/WebPC";
			ResPathMap[ResKey.Common_Widget_WidgetPaoUpTips] = "CommonNew/Widget/WidgetPaoUpTips";
            ResPathMap[ResKey.Common_Widget_StartFunctionPanel] = "CommonNew/Widget/StartFunctionPanel";
            
            ResPathMap[ResKey.Common_Widget_Offline] = "CommonNew/Widget/OfflineTips";
            ResPathMap[ResKey.Common_Window_VipDescriptionPanel] = "CommonNew/Window/VipDescriptionPanel";
            ResPathMap[ResKey.Common_Window_VipDescriptionInfo] = "CommonNew/Window/VipDescriptionInfo";
            ResPathMap[ResKey.Common_Window_VipUpMultiple] = "CommonNew/Window/VipUpMultiple";
            ResPathMap[ResKey.Common_Window_SettingPanel_Window] = "CommonNew/Window/SettingPanel";
            ResPathMap[ResKey.Common_Window_HelpPanel_Window] = "CommonNew/Window/HelpPanel";
            ResPathMap[ResKey.Common_Window_WXTipsPanel] = "CommonNew/Window/WXTipsPanel";
            ResPathMap[ResKey.Common_Window_TaskMeiRiPanel] = "CommonNew/Window/TaskMeiRiPanel";
            ResPathMap[ResKey.Common_Window_DailyTaskPanel] = "CommonNew/Window/DailyTaskPanel";
            ResPathMap[ResKey.Common_Window_CompeleteInfo] = "FangChenMi/CompeleteInfo";
            ResPathMap[ResKey.Common_Widget_baojinbi] = "CommonNew/Widget/baojinbi";

            ResPathMap[ResKey.Common_Window_FangChenMiPanel_Window] = "CommonNew/Window/FangChenMiPanel";
            ResPathMap[ResKey.Common_Window_NoticePanel_Window] = "CommonNew/Window/NoticePanel";
            ResPathMap[ResKey.Common_Window_UserInfoPanel_Window] = "CommonNew/Window/UserInfoPanel";
            ResPathMap[ResKey.Common_Window_BeginnersGuide] = "CommonNew/Window/BeginnersGuide";
            ResPathMap[ResKey.Common_Window_BeginnersXuanShang] = "CommonNew/Window/BeginnersXuanShang";
            ResPathMap[ResKey.Common_Window_FirstLoginReward] = "CommonNew/Window/FirstLoginReward";
            ResPathMap[ResKey.Common_Window_tomorrowReward] = "CommonNew/Window/tomorrowReward";
            ResPathMap[ResKey.Common_Window_LoadingPanel_Window] = "CommonNew/Window/LoadingPanel";
            ResPathMap[ResKey.Common_Window_LoadingYunPanel_Window] = "CommonNew/Window/LoadingYunPanel";
            ResPathMap[ResKey.Common_Window_MailPanel_Window] = "CommonNew/Window/MailPanel";
            ResPathMap[ResKey.MailBox_MailBoxPanel] = "MailBox/MailBoxPanel";
            ResPathMap[ResKey.Common_Window_bindPhone] = "CommonNew/Window/bindPhone";
            ResPathMap[ResKey.Common_Window_GMTools] = "CommonNew/Window/GMTools";

            ResPathMap[ResKey.Common_Window_RankingPanel] = "CommonNew/Window/RankingPanel";
            ResPathMap[ResKey.Common_Window_MallPanel_Window] = "CommonNew/Window/MallPanel";
            ResPathMap[ResKey.Common_Window_ChatBox] = "CommonNew/Window/ChatBox";
            ResPathMap[ResKey.Common_Window_NoviceSevenDay] = "CommonNew/Window/NoviceSevenDayPanel";
            ResPathMap[ResKey.Common_Window_RuleExplainPanel] = "CommonNew/Window/RuleExplainPanel";
            ResPathMap[ResKey.Common_Window_ActivitiesBoardPanel] = "CommonNew/Window/ActivitiesBoardPanel";
            ResPathMap[ResKey.Common_Window_ExchangePanel] = "CommonNew/Window/ExchangePanel";
            ResPathMap[ResKey.Common_Window_Share] = "CommonNew/Window/sharePanel";
            ResPathMap[ResKey.Common_Window_SignInPanel] = "CommonNew/Window/SignInPanel";
            ResPathMap[ResKey.Common_Window_YYLobbyPanel] = "CommonNew/Window/YYLobbyPanel";
            ResPathMap[ResKey.Common_Window_YYWeChatPanel] = "CommonNew/Window/YYWeChatPanel";
            ResPathMap[ResKey.Common_Window_JiangJinYuPanel] = "CommonNew/Window/JiangJinYuPanel";
            ResPathMap[ResKey.Common_Window_YueKaPanel_Window] = "CommonNew/Window/YueKaPanel";
            ResPathMap[ResKey.Common_Window_FirstRecharge_Window] = "CommonNew/Window/FirstRechargePanel";
            ResPathMap[ResKey.Common_Window_bydjsLiBao] = "CommonNew/Window/bydjsLiBaoPanel";
            ResPathMap[ResKey.Common_Window_bydjsFirstBuyPanel] = "CommonNew/Window/bydjsFirstBuyPanel";
            ResPathMap[ResKey.Common_Window_bydjsLuckyBagPanel] = "CommonNew/Window/bydjsLuckyBagPanel";
            ResPathMap[ResKey.Common_Window_ZhiSheng_Window] = "CommonNew/Window/ZhiShengPanel";
            ResPathMap[ResKey.Common_Window_MallYuanBaoPanel] = "CommonNew/Window/MallYuanBaoPanel";
            ResPathMap[ResKey.Common_Window_TaskDanTouTipsPanel] = "CommonNew/Window/TaskDanTouTipsPanel";
            ResPathMap[ResKey.Common_Window_NewbieDaoDanTipsPanel] = "CommonNew/Window/NewbieDaoDanPanel";
            ResPathMap[ResKey.Common_Window_EverydayMall] = "CommonNew/Window/EverydayMall";
            ResPathMap[ResKey.Common_Window_TeHuiMall] = "CommonNew/Window/TeHuiMall";
            ResPathMap[ResKey.Common_Window_Ads] = "CommonNew/Window/Ads";
            ResPathMap[ResKey.Common_Window_VipDailyPresents] = "CommonNew/Window/VipDailyPresents";
            ResPathMap[ResKey.Common_Window_chouJiang] = "CommonNew/Window/chouJiang";

            ResPathMap[ResKey.Buyu_Widget_Miss] = "Buyu/WidgetPrefab/MissDongHua";
            ResPathMap[ResKey.Common_Window_QQlanzuan] = "CommonNew/Window/QQlanzuan";
            ResPathMap[ResKey.Common_Window_QQhuangzuan] = "CommonNew/Window/QQhuangzuan";
            ResPathMap[ResKey.Common_Window_WaitingPanel] = "CommonNew/Window/WaitingPanel";
            ResPathMap[ResKey.Common_Window_WaitingWebPanel] = "CommonNew/Window/WaitingwebPanel";

            ResPathMap[ResKey.Common_DownloadProgress] = "CommonNew/Window/DownloadProgress";
            ResPathMap[ResKey.Common_Window_ChangeNickPanel] = "CommonNew/Window/ChangeNickPanel";
            ResPathMap[ResKey.Common_Window_JiangJinYuDongHuaJinDan] = "CommonNew/Window/JiangJinYuDongHuaJinDan";
            ResPathMap[ResKey.Common_Window_HeChengPanel] = "CommonNew/Window/HeChengPanel";

            ResPathMap[ResKey.Buyu_Drops_LuckPoint] = "Buyu/WidgetPrefab/Drops/DropsLuckPoint";
            ResPathMap[ResKey.Buyu_Drops_Shell] = "Buyu/WidgetPrefab/Drops/DropsShell";
            ResPathMap[ResKey.Buyu_Drops_Pearl] = "Buyu/WidgetPrefab/Drops/DropsPearl";
            ResPathMap[ResKey.Buyu_Drops_Thing] = "Buyu/WidgetPrefab/Drops/DropsThing";
            ResPathMap[ResKey.Buyu_Drops_Skill_ZhaoHuan] = "Buyu/WidgetPrefab/Drops/DropsSkill_ZhaoHuan";
            ResPathMap[ResKey.Buyu_Drops_Skill_ZhaDan] = "Buyu/WidgetPrefab/Drops/DropsSkill_ZhaDan";
            ResPathMap[ResKey.Buyu_Drops_Skill_SuoDing] = "Buyu/WidgetPrefab/Drops/DropsSkill_SuoDing";
            ResPathMap[ResKey.Buyu_Drops_Skill_BingDong] = "Buyu/WidgetPrefab/Drops/DropsSkill_BingDong";
            ResPathMap[ResKey.Buyu_Drops_KaiQi_KuangBao]  = "Buyu/WidgetPrefab/Drops/Kaiqi_KuangBao";
            ResPathMap[ResKey.Buyu_Drops_KaiQi_DuanZao]  = "Buyu/WidgetPrefab/Drops/Kaiqi_ForgePao";

            // Folder prefix for a sound name, used the same way as Buyu_Sound_With_Name.
            ResPathMap[ResKey.NiuNiu_Sound_With_Name] = "SmallGame/sound/niuniu/";

            ResPathMap[ResKey.NiuZai_Sound_With_Name] = "SmallGame/sound/niuzai/";

            //龙宫秘宝WuQiPrefab
            ResPathMap[ResKey.LongGong_WuQi_HuoJianQiang] = "LongGong/WuQiPrefab/HuoJianQiang";
            ResPathMap[ResKey.LongGong_WuQi_QianKunQuan] = "LongGong/WuQiPrefab/QianKunQuan";
            ResPathMap[ResKey.LongGong_WuQi_BaoTa] = "LongGong/WuQiPrefab/BaoTa";
            ResPathMap[ResKey.LongGong_WuQi_JinGuBang] = "LongGong/WuQiPrefab/JinGuBang";

            ResPathMap[ResKey.LongGong_ShiKuaiDiaoLuo] = "LongGong/WuQiPrefab/ShiKuaiDiaoLuo";
            ResPathMap[ResKey.LongGong_BaoXiang] = "LongGong/WuQiPrefab/BaoXiang";
        }

        /// <summary>
        /// Blocking counterpart of preLoad: every asset is loaded within this single call, with no
        /// yielding and no progress callbacks. Afterwards it also loads every sound named in
        /// SoundCommon.soundDb, a step preLoad does not take.
        /// </summary>
        public void preLoad111()
        {
            foreach (var res in ResPathMap)
            {
                // The fish key is only a prefix. Each FishTypeMap value is appended and loaded
                // instead of loading the bare prefix.
                if (res.Key == ResKey.Buyu_Fish_Pic_With_Id)
                {
                    foreach (var p in FishBase.FishTypeMap)
                    {
                        Load(ResKey.Buyu_Fish_Pic_With_Id,p.Value);
                    }
                }
                else if(res.Key == ResKey.Buyu_PaoPrefab_Bullet_WITH_ID)
                {
					// The bullet prefix is expanded the same way, using the fixed bulletPrefab
					// list in its listed order.
					foreach (var p in bulletPrefab)
                    {
						Load(ResKey.Buyu_PaoPrefab_Bullet_WITH_ID, p);
                    }
                }
                else
                {
                    // Every other entry is loaded with its stored path exactly as written.
                    Load(res.Value);   
                }
            }

            // Sound assets are keyed by name in soundDb and loaded one by one under the Buyu sound
            // folder prefix.
            foreach (var dbtext in Demo.Common.Model.SoundCommon.soundDb)
            {  
                Load(ResKey.Buyu_Sound_With_Name,dbtext.Key);
            }
        }

        /// <summary>
        /// Coroutine form of preloading, meant to run through StartCoroutine. It yields the loaded
        /// object after each asset, which Unity treats as waiting one frame, so the work is spread
        /// across frames. Because of this, the number of frames roughly follows the number of
        /// assets.
        /// </summary>
        public IEnumerator preLoad(GlobalTaskQueue.DelegateTask onFinish, GlobalTaskQueue.DelegateTask onUpdate)
        {
            foreach (var res in ResPathMap)
            {
                if (res.Key == ResKey.Buyu_Fish_Pic_With_Id)
                {
                    foreach (var p in FishBase.FishTypeMap)
                    {
                        // Yields once per fish type, so a large FishTypeMap adds that many frames
                        // to preloading.
                        yield return Load(ResKey.Buyu_Fish_Pic_With_Id, p.Value);
                    }
                }
                else if (res.Key == ResKey.Buyu_PaoPrefab_Bullet_WITH_ID)
                {
					foreach (var paoId in bulletPrefab)
                    {
						yield return Load(ResKey.Buyu_PaoPrefab_Bullet_WITH_ID, paoId);
                    }
                }
                else
                {
                    yield return Load(res.Value);
                }
                // Called once per map entry, not once per asset. A prefix entry that expands into
                // many loads therefore still advances progress by just one step.
                onUpdate();
            }
            // Runs only after every entry, including the expanded fish and bullet lists, has been
            // loaded.
            onFinish();
        }

        /// <summary>
        /// The Resources path (or path prefix) registered for resKey.
        /// </summary>
        public string GetPath(ResKey resKey)
        {
            // The Dictionary indexer throws KeyNotFoundException when resKey has no entry; both
            // ResKey overloads of Load behave the same way.
            return ResPathMap[resKey];
        }

        /// <summary>
        /// The int is appended as text to the prefix; for example Buyu_Fish_Pic_With_Id with 12
        /// gives Buyu/FishPrefab/Fish_12.
        /// </summary>
        public UnityEngine.Object Load(ResKey resKey,int ext)
        {
            return Load(ResPathMap[resKey] + ext);
        }

        /// <summary>
        /// With the default empty suffix this loads the stored path itself, which is the right call
        /// for keys that hold complete paths.
        /// </summary>
        public UnityEngine.Object Load(ResKey resKey, string ext = "")
        {
            return Load(ResPathMap[resKey] + ext);
        }

        /// <summary>
        /// Cache lookup by full path. A missing or null entry triggers Resources.Load, and its
        /// result is stored even when it is null. As a result, a path that resolves to nothing is
        /// looked up again on every call.
        /// </summary>
        public UnityEngine.Object Load(string path)
        {
            if (!ResMap.ContainsKey(path) || ResMap[path] == null)
            {
                ResMap[path] = Resources.Load(path);
            }
            return ResMap[path];
        }

        /// <summary>
        /// The cache is emptied before UnloadUnusedAssets, so that cached references no longer keep
        /// assets loaded. Nulling _instance afterwards makes the next getOne rebuild both the path
        /// table and the cache.
        /// </summary>
        public void Clear()
        {
            ResMap.Clear();
            Resources.UnloadUnusedAssets();
            _instance = null;
        }

        /// <summary>
        /// Counts cached paths, including those whose load returned null.
        /// </summary>
        public int Count()
        {
            return ResMap.Count;
        }

        /// <summary>
        /// Returns a fixed 130 and does not look at ResPathMap or the cache.
        /// </summary>
        public int NeedLoadCount()
        {
            return 130;
        }
    }
}
