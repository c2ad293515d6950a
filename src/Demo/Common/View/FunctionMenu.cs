/*
 * Runs the lobby's function menu bar. Start binds click, press and hover handlers to the button
 * fields, sends the opening status requests and sets the first visibility by channel ID. Update
 * then polls static flags from other models every frame, caches the last value of each, and
 * changes a red dot, sprite or visibility only when that value changes. Click handlers open the
 * matching window or send a request, and most also report the click through
 * UserCommitBtn.CommitCheckBtn. The hover handler keeps each button's resting position in
 * rawPosition, and onMore uses delayed coroutines to show and hide buttons in order.
 */
#region using

using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using Demo.Common.Network;
using DevelopEngine;
using LitJson;
using Demo.Common.Controller;
using Demo.Common;
using Demo.Common.FriendAndChat;
using Demo.Common.Model;
using Demo.Common.MailBox;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Common.Activity;
#endregion

namespace Demo.Common.View
{
    /// <summary>
    /// Start passes every button field to UIEventListener.Get without a null check, so each one
    /// must be assigned in the inspector. Several buttons also need child objects with exact names
    /// (icon_tishi, Xiaoguo, Tips, timer, sanjiao, Sprite), because Transform.Find results are used
    /// directly.
    /// </summary>
    public class FunctionMenu : MonoBehaviour
    {

        /// <summary>
        /// Set to true by OnButtonShouChongTeHui just before the request for first-charge user info
        /// goes out. This class never reads it back or clears it.
        /// </summary>
        public static bool NeedTehuiShow = false;

        /// <summary>
        /// vip说明
        /// </summary>
        public GameObject ButtonVipDesc;

        /// <summary>
        /// 好友系统
        /// </summary>
        public GameObject ButtonFriendAndChat;

        /// <summary>
        /// 月卡
        /// </summary>
        public GameObject ButtonYueKa;

        /// <summary>
        /// 七日狂欢
        /// </summary>
        public GameObject ButtonQiRiKuangHuan;

        /// <summary>
        /// qq蓝钻
        /// </summary>
        public GameObject ButtonQQlanzuan;

        /// <summary>
        /// qq黄钻
        /// </summary>
        public GameObject ButtonQQhuangzuan;

        /// <summary>
        /// 至尊炮
        /// </summary>
        public GameObject ButtonZhiSheng;

        /// <summary>
        /// 首充礼包
        /// </summary>
        public GameObject ButtonShouChong;

        /// <summary>
        /// 每日特惠
        /// </summary>
        public GameObject ButtonEverydayMall;

        /// <summary>
        /// 客服
        /// </summary>
        public GameObject ButtonKeFu;

        /// <summary>
        /// 密匙
        /// </summary>
        public GameObject ButtonCdkey;

        /// <summary>
        /// 设置
        /// </summary>
        public GameObject ButtonSeting;

        /// <summary>
        /// 更多
        /// </summary>
        public GameObject ButtonMore;

        /// <summary>
        /// 活动
        /// </summary>
        public GameObject ButtonActive;

        /// <summary>
        /// 节日活动
        /// </summary>
        public GameObject ButtonFestivalActivity;

        /// <summary>
        /// 邮件
        /// </summary>
        public GameObject ButtonMail;

        /// <summary>
        /// 背包
        /// </summary>
        public GameObject ButtonBag;

        /// <summary>
        /// 排行榜
        /// </summary>
        public GameObject ButtonRank;

        /// <summary>
        /// 兑换
        /// </summary>
        public GameObject ButtonDuiHuan;

        /// <summary>
        /// 任务
        /// </summary>
        public GameObject ButtonTask;

        /// <summary>
        /// 抽奖
        /// </summary>
        public GameObject ButtonChouJiang;

        /// <summary>
        /// 锻造炮
        /// </summary>
        public GameObject ButtonForgePao;

        /// <summary>
        /// 开始游戏
        /// </summary>
        public GameObject ButtonStartGame;

        /// <summary>
        /// 签到
        /// </summary>
        public GameObject ButtonSign;

        /// <summary>
        /// 分享
        /// </summary>
        public GameObject ButtonShare;

        /// <summary>
        /// 福袋
        /// </summary>
        public GameObject ButtonLuckyBag;

        /// <summary>
        /// YY大厅
        /// </summary>
        public GameObject ButtonYYLobby;

        /// <summary>
        /// YY微视
        /// </summary>
        public GameObject ButtonYYWeChat;

        /// <summary>
        /// YY礼包
        /// </summary>
        public GameObject ButtonYYGift;

        /// <summary>
        /// 充值团购
        /// </summary>
        public GameObject ButtonChongZhiTuanGou;


        /// <summary>
        /// 首充特惠
        /// </summary>
        public GameObject ButtonShouChongTeHui;

        /// <summary>
        /// Static, so other code can read it without holding an instance. Start overwrites the
        /// default with the bag button's local position, and when several menus start, the last one
        /// to run Start wins.
        /// </summary>
        public static Vector3 BagIconPosition = new Vector3(-530, -450);

        /// <summary>
        /// The cached value is the OR of the three friend and chat flags. Update compares it
        /// against those flags to decide when to call doAlertFriendChat.
        /// </summary>
        private bool alertFriendChat = false;

        private bool alertMail = false;

        private bool alertBag = false;

        private bool alertYueKa = false;

        private bool alertShouChong = false;

        private bool alertEverydayMall = true;

        private bool showEverydayMall = false;

        private bool alertQiRiKuangHuan = false;

        private bool alertTask = false;

        /// <summary>
        /// Starts true, so if the first readiness check finds materials short, it calls
        /// doAlertForgePao to hide the dot. If the first check passes, the dot keeps whatever state
        /// the scene gave it.
        /// </summary>
        private bool alertForgePao = true;

        private bool alertActive = false;

        private bool alertLanZuan = false;

        private bool isLanZuan = false;

        private bool alertHuangZuan = false;

        private bool isHuangZuan = false;

        private bool showButtonForgePao = false;

        /// <summary>
        /// The show* caches below start at a fixed value, so Update only calls SetActive once the
        /// source flag differs. For example, this one starts true, so an open seven-day panel
        /// leaves the button in its scene state, while a closed one hides it on the first frame.
        /// </summary>
        private bool showButtonQiRiKuangHuan = true;

        private bool showButtonShare = true;

        /// <summary>
        /// Start already activates ButtonYYGift for channel 86. Because this cache starts true,
        /// Update hides it only when the status flag reads false.
        /// </summary>
        private bool showYYGift = true;

        private bool showButtonQQlanzuan = false;

        /// <summary>
        /// Filled once in Start from the channel ID. Update copies it into showButtonQQlanzuan and
        /// shows the button, so the change takes effect on the first frame.
        /// </summary>
        private bool showButtonQQlanzuanTmp = false;

        private bool showButtonQQhuangzuan = false;

        private bool showButtonQQhuangzuanTmp = false;

        private bool showButtonLuckyBag = false;

        /// <summary>
        /// Caches the task model's red-dot result so the dot under ButtonTask is toggled only when
        /// that result changes.
        /// </summary>
        private bool lastShowTaskRedDot = false;

        private bool lastShowActivityRedDot = false;

        private int QiRiKuangHuanRemainDays = 0;

        /// <summary>
        /// Counts Update calls so the lucky-bag timer label is refreshed on every tenth frame only,
        /// for example frames 10, 20 and 30.
        /// </summary>
        private int frame = 0;

        /// <summary>
        /// Starts at -1, so the first Update applies doAlterZhiSheng unless showZhiShengType also
        /// returns -1.
        /// </summary>
        private int alterZhiShengType = - 1;

        /// <summary>
        /// Holds the forge configuration that the readiness check in Update uses. It is fetched
        /// again whenever its Pre differs from the player's current max multiple, so the
        /// configuration lookup does not run on every frame.
        /// </summary>
        private CannonMultiple1000 NextCannonMultiple = new CannonMultiple1000();

        /// <summary>
        /// Static flag written from outside. Update copies it into alertActive and toggles the dot
        /// on ButtonActive when it changes.
        /// </summary>
        public static bool showActiveAlert = false;

        private bool isOpenMore = false;

        /// <summary>
        /// Stores each button's local position from its first hover, so that raising by 10 is
        /// always measured from that stored point. Repeated hovers therefore never make a button
        /// creep upward.
        /// </summary>
        private Dictionary<GameObject,Vector3> rawPosition = new Dictionary<GameObject, Vector3>();

        /// <summary>
        /// Handlers are assigned with "=", which replaces any delegate already set on that
        /// listener's event. That is why the lanzuan and huangzuan buttons keep onHoverShowTips:
        /// the later hover loop does not include them.
        /// </summary>
        void Start()
        {
            // Reads the bag button's position as laid out in the scene, which replaces the static
            // default.
            BagIconPosition = ButtonBag.transform.localPosition;

            UIEventListener.Get(ButtonVipDesc).onClick = onVipDesc;//vip
            UIEventListener.Get(ButtonFriendAndChat).onClick = onFriendAndChat;//好友
            UIEventListener.Get(ButtonYueKa).onClick = onYueKa;//月卡
            UIEventListener.Get(ButtonQiRiKuangHuan).onClick = onQiRiKuangHuan;//七天
            UIEventListener.Get(ButtonQQlanzuan).onClick = onQQlanzuan;//qqlanzuan
            UIEventListener.Get(ButtonQQhuangzuan).onClick = onQQhuangzuan;//qqhuangzuan
            UIEventListener.Get(ButtonQQlanzuan).onHover = onHoverShowTips;//qqlanzuan
            UIEventListener.Get(ButtonQQhuangzuan).onHover = onHoverShowTips;//qqhuangzuan
            UIEventListener.Get(ButtonZhiSheng).onClick = onZhiSheng;//至尊
            UIEventListener.Get(ButtonShouChong).onClick = onShouChong;//首充
            UIEventListener.Get(ButtonEverydayMall).onClick = onTeHuiMall;//商场
            UIEventListener.Get(ButtonKeFu).onClick = onKeFu;//客服
            UIEventListener.Get(ButtonCdkey).onClick = onCdkey;//密匙
            UIEventListener.Get(ButtonSeting).onClick = onSeting;//设置
            UIEventListener.Get(ButtonMore).onClick = onMore;//更多
            UIEventListener.Get(ButtonActive).onClick = onActive;//活动
            UIEventListener.Get(ButtonFestivalActivity).onClick = onFestivalActivity;//活动
            UIEventListener.Get(ButtonMail).onClick = onMail;//邮件
            UIEventListener.Get(ButtonBag).onClick = onBag;//背包
            UIEventListener.Get(ButtonRank).onClick = onRank;//排行榜
            UIEventListener.Get(ButtonDuiHuan).onClick = onDuiHuan;//兑换
            UIEventListener.Get(ButtonTask).onClick = onTask;//任务
            UIEventListener.Get(ButtonChouJiang).onClick = onChouJiang;//抽奖
            UIEventListener.Get(ButtonForgePao).onClick = onForgePao;//锻造炮
            UIEventListener.Get(ButtonSign).onClick = onSign;//签到
            UIEventListener.Get(ButtonShare).onClick = onShare;//分享
            UIEventListener.Get(ButtonLuckyBag).onClick = onLuckyBag;//福袋
            UIEventListener.Get(ButtonYYLobby).onClick = onYYLobby;//YY大厅
            UIEventListener.Get(ButtonYYWeChat).onClick = onYYWeChat;//YY微视
            UIEventListener.Get(ButtonYYGift).onClick = onYYGift;//YY礼包
            UIEventListener.Get(ButtonStartGame).onClick = onStartGame;//开始游戏
            UIEventListener.Get(ButtonChongZhiTuanGou).onClick = OnButton_ChongZhiTuanGou;//充值团购
            UIEventListener.Get(ButtonShouChongTeHui).onClick = OnButtonShouChongTeHui;//首充特惠

            // Press feedback (sound plus a vertical squash) is bound to most buttons. The friend,
            // more, start, first-charge, daily mall and two lanzuan/huangzuan buttons are not in
            // this list.
            UIEventListener.Get(ButtonVipDesc).onPress = onPressShowXiaoGuo;//vip
            UIEventListener.Get(ButtonYueKa).onPress = onPressShowXiaoGuo;//月卡
            UIEventListener.Get(ButtonQiRiKuangHuan).onPress = onPressShowXiaoGuo;//七天
            UIEventListener.Get(ButtonZhiSheng).onPress = onPressShowXiaoGuo;//至尊
            UIEventListener.Get(ButtonKeFu).onPress = onPressShowXiaoGuo;//客服
            UIEventListener.Get(ButtonCdkey).onPress = onPressShowXiaoGuo;//密匙
            UIEventListener.Get(ButtonSeting).onPress = onPressShowXiaoGuo;//设置
            UIEventListener.Get(ButtonActive).onPress = onPressShowXiaoGuo;//活动
            UIEventListener.Get(ButtonFestivalActivity).onPress = onPressShowXiaoGuo;//活动
            UIEventListener.Get(ButtonMail).onPress = onPressShowXiaoGuo;//邮件
            UIEventListener.Get(ButtonBag).onPress = onPressShowXiaoGuo;//背包
            UIEventListener.Get(ButtonRank).onPress = onPressShowXiaoGuo;//排行榜
            UIEventListener.Get(ButtonDuiHuan).onPress = onPressShowXiaoGuo;//兑换
            UIEventListener.Get(ButtonTask).onPress = onPressShowXiaoGuo;//任务
            UIEventListener.Get(ButtonChouJiang).onPress = onPressShowXiaoGuo;//抽奖
            UIEventListener.Get(ButtonForgePao).onPress = onPressShowXiaoGuo;//锻造炮
            UIEventListener.Get(ButtonSign).onPress = onPressShowXiaoGuo;//签到
            UIEventListener.Get(ButtonShare).onPress = onPressShowXiaoGuo;//分享
            UIEventListener.Get(ButtonLuckyBag).onPress = onPressShowXiaoGuo;//福袋
            UIEventListener.Get(ButtonYYLobby).onPress = onPressShowXiaoGuo;//YY大厅
            UIEventListener.Get(ButtonYYWeChat).onPress = onPressShowXiaoGuo;//YY微视
            UIEventListener.Get(ButtonYYGift).onPress = onPressShowXiaoGuo;//YY礼品
            UIEventListener.Get(ButtonChongZhiTuanGou).onPress = onPressShowXiaoGuo;//充值团购
            UIEventListener.Get(ButtonShouChongTeHui).onPress = onPressShowXiaoGuo;//首充特惠

            UIEventListener.Get(ButtonVipDesc).onHover = onHoverShowXiaoGuo;//vip
            UIEventListener.Get(ButtonYueKa).onHover = onHoverShowXiaoGuo;//月卡
            UIEventListener.Get(ButtonQiRiKuangHuan).onHover = onHoverShowXiaoGuo;//七天
            UIEventListener.Get(ButtonZhiSheng).onHover = onHoverShowXiaoGuo;//至尊
            UIEventListener.Get(ButtonKeFu).onHover = onHoverShowXiaoGuo;//客服
            UIEventListener.Get(ButtonCdkey).onHover = onHoverShowXiaoGuo;//密匙
            UIEventListener.Get(ButtonSeting).onHover = onHoverShowXiaoGuo;//设置
            UIEventListener.Get(ButtonActive).onHover = onHoverShowXiaoGuo;//活动
            UIEventListener.Get(ButtonFestivalActivity).onHover = onHoverShowXiaoGuo;//活动
            UIEventListener.Get(ButtonMail).onHover = onHoverShowXiaoGuo;//邮件
            UIEventListener.Get(ButtonBag).onHover = onHoverShowXiaoGuo;//背包
            UIEventListener.Get(ButtonRank).onHover = onHoverShowXiaoGuo;//排行榜
            UIEventListener.Get(ButtonDuiHuan).onHover = onHoverShowXiaoGuo;//兑换
            UIEventListener.Get(ButtonTask).onHover = onHoverShowXiaoGuo;//任务
            UIEventListener.Get(ButtonChouJiang).onHover = onHoverShowXiaoGuo;//抽奖
            UIEventListener.Get(ButtonForgePao).onHover = onHoverShowXiaoGuo;//锻造炮
            UIEventListener.Get(ButtonSign).onHover = onHoverShowXiaoGuo;//签到
            UIEventListener.Get(ButtonShare).onHover = onHoverShowXiaoGuo;//分享
            UIEventListener.Get(ButtonLuckyBag).onHover = onHoverShowXiaoGuo;//福袋
            UIEventListener.Get(ButtonYYLobby).onHover = onHoverShowXiaoGuo;//YY大厅
            UIEventListener.Get(ButtonYYWeChat).onHover = onHoverShowXiaoGuo;//YY微视
            UIEventListener.Get(ButtonYYGift).onHover = onHoverShowXiaoGuo;//YY礼品
            UIEventListener.Get(ButtonChongZhiTuanGou).onHover = onHoverShowXiaoGuo;//充值团购
            UIEventListener.Get(ButtonShouChongTeHui).onHover = onHoverShowXiaoGuo;//首充特惠

            // Both task lists are replaced with new empty lists before the task configuration
            // request is sent.
            Window_TaskData.CurrentTask = new List<DailyTaskConfig>();
            Window_TaskData.DaBaoXiangConfig = new List<CommonItemNum>();
            PackSender.Send_CMD_TASK_CONFIG_FINISHALL_REQ();
            PackSender.Send_CMD_MULTIPLE_7DAYS_CONFIG_REQ();
            PackSender.Send_CMD_FESTIVAL_STATUS_REQ();
            PackSender.Send_CMD_SHARE_STATUS_REQ();
			// These only record the channel check. Update applies the flags to the buttons, and a
			// false result leaves each button in its scene state.
			showButtonQQlanzuanTmp = SdkConnect.SdkOthers.getCpsID() == 22;
            showButtonQQhuangzuanTmp = SdkConnect.SdkOthers.getCpsID() == 24;

            // Nothing in this class activates these three buttons again.
            ButtonCdkey.SetActive(false);//密匙
            ButtonShouChong.SetActive(false);//首充
            ButtonEverydayMall.SetActive(false);//商城
            // Channel 86 turns on the three YY buttons, and any other channel hides them.
            // ButtonYYGift is later also driven by the status flag in Update.
            if (SdkConnect.SdkOthers.getCpsID() == 86)
            {
                ButtonYYLobby.SetActive(true);
                ButtonYYWeChat.SetActive(true);
                ButtonYYGift.SetActive(true);
            }
            else
            {
                ButtonYYLobby.SetActive(false);
                ButtonYYWeChat.SetActive(false);
                ButtonYYGift.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the child named Tips while the pointer is over the button and hides it when the
        /// pointer leaves. Only the lanzuan and huangzuan buttons use this handler.
        /// </summary>
        void onHoverShowTips(GameObject go, bool state)
        {
            if (state)
            {
                go.transform.Find("Tips").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("Tips").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Most blocks follow one pattern: compare a cached field with an external flag, update the
        /// cache, then touch the UI. Because of that, UI work runs only on frames where a flag
        /// changes. The group-buy and first-charge blocks near the end are the exception: they call
        /// SetActive on every frame.
        /// </summary>
        void Update()
        {
            // Enters whenever any of the three flags differs from the cached value, then stores
            // their OR. For example, a friend request set while the cache is false makes the cache
            // true and turns on the pulse and the dot.
            if (FriendAndChatModel.hasNewFriendRequest != alertFriendChat || FriendAndChatModel.hasNewPrivateChat != alertFriendChat || FriendAndChatModel.hasNewServiceChat != alertFriendChat)
            {
                alertFriendChat = FriendAndChatModel.hasNewPrivateChat || FriendAndChatModel.hasNewFriendRequest || FriendAndChatModel.hasNewServiceChat;
                doAlertFriendChat();
            }
            if (MailBoxModel.hasNewMail != alertMail)
            {
                alertMail = MailBoxModel.hasNewMail;
                doAlertMail();
            }
            if (Window_Bag.HasNewBagItem != alertBag)
            {
                alertBag = Window_Bag.HasNewBagItem;
                doAlertBag();
            }
            if (alertYueKa != window_YueKa.canGetGift())
            {
                alertYueKa = window_YueKa.canGetGift();
                doAlertYueKa();
            }
            if (alertActive != showActiveAlert)
            {
                alertActive = showActiveAlert;
                doAlertActive();
            }
            if (showButtonLuckyBag != Window_bydjsLuckyBagPanel.isShow)
            {
                showButtonLuckyBag = Window_bydjsLuckyBagPanel.isShow;
                ButtonLuckyBag.SetActive(showButtonLuckyBag);
            }
            // Follows whether the seven-day panel reports itself open, so the entry button
            // disappears as soon as that flag drops.
            if (showButtonQiRiKuangHuan != Window_NoviceSevenDayPanel.isOpen)
            {
                showButtonQiRiKuangHuan = Window_NoviceSevenDayPanel.isOpen;
                ButtonQiRiKuangHuan.SetActive(showButtonQiRiKuangHuan);
            }
            if (alertQiRiKuangHuan != Window_NoviceSevenDayPanel.hasNew)
            {
                alertQiRiKuangHuan = Window_NoviceSevenDayPanel.hasNew;
                doAlertQiRiKuangHuan();
            }
            if (showButtonQQlanzuan != showButtonQQlanzuanTmp)
            {
                showButtonQQlanzuan = showButtonQQlanzuanTmp;
                ButtonQQlanzuan.SetActive(showButtonQQlanzuan);
            }
            if (showButtonQQhuangzuan != showButtonQQhuangzuanTmp)
            {
                showButtonQQhuangzuan = showButtonQQhuangzuanTmp;
                ButtonQQhuangzuan.SetActive(showButtonQQhuangzuan);
            }
            if (showButtonShare != Window_Share.canShow)
            {
                showButtonShare = Window_Share.canShow;
                ButtonShare.SetActive(showButtonShare);
            }
            if (showYYGift != Handle_CMD_YY_SPECIALICON_STATUS_REP.status)
            {
                showYYGift = Handle_CMD_YY_SPECIALICON_STATUS_REP.status;
                ButtonYYGift.SetActive(showYYGift);
            }
            // Keeps isLanZuan current for the sprite choice below. That choice only runs when
            // hasReward changes, though, so a change in isLanzuan alone does not switch the
            // sprite.
            if (isLanZuan != QQlanzuan.isLanzuan)
            {
                isLanZuan = QQlanzuan.isLanzuan;
            }

            if (lastShowTaskRedDot != Singleton<TaskModel>.Instance.showRedDot())
            {
                lastShowTaskRedDot = Singleton<TaskModel>.Instance.showRedDot();
                ButtonTask.transform.Find("icon_tishi").gameObject.SetActive(Singleton<TaskModel>.Instance.showRedDot());
            }
            if (lastShowActivityRedDot != ActivityBaseModel.GanShowRedDotOutside())
            {
                lastShowActivityRedDot = ActivityBaseModel.GanShowRedDotOutside();
                ButtonFestivalActivity.transform.Find("icon_tishi").gameObject.SetActive(lastShowActivityRedDot);
            }

            // A pending reward shows the first sprite with the red dot and the effect child turned
            // on. With no reward, the sprite depends on isLanZuan, and the dot and effect are
            // hidden.
            if (alertLanZuan != QQlanzuan.hasReward)
            {
                alertLanZuan = QQlanzuan.hasReward;
                if (alertLanZuan)
                {
                    ButtonQQlanzuan.GetComponent<UISprite>().spriteName = "anniu-lanzuantequankaitongqian";
                    ButtonQQlanzuan.transform.Find("icon_tishi").gameObject.SetActive(true);
                    ButtonQQlanzuan.transform.Find("Xiaoguo").gameObject.SetActive(true);
                }
                else
                {
                    if (isLanZuan)
                    {
                        ButtonQQlanzuan.GetComponent<UISprite>().spriteName = "anniu-lanzuantequankaitonghou";
                        ButtonQQlanzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQlanzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                    else
                    {
                        ButtonQQlanzuan.GetComponent<UISprite>().spriteName = "anniu-lanzuantequankaitongqian";
                        ButtonQQlanzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQlanzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                }
            }

            if (isHuangZuan != QQhuangzuan.isHuangZuan)
            {
                isHuangZuan = QQhuangzuan.isHuangZuan;
            }
            // Uses the same three-way choice as the lanzuan block, this time driven by
            // QQhuangzuan.hasReward and isHuangZuan.
            if (alertHuangZuan != QQhuangzuan.hasReward)
            {
                alertHuangZuan = QQhuangzuan.hasReward;
                if (alertHuangZuan)
                {
                    ButtonQQhuangzuan.GetComponent<UISprite>().spriteName = "anniu-huangzuantequanweichongzhi";
                    ButtonQQhuangzuan.transform.Find("icon_tishi").gameObject.SetActive(true);
                    ButtonQQhuangzuan.transform.Find("Xiaoguo").gameObject.SetActive(true);
                }
                else
                {
                    if (isHuangZuan)
                    {
                        ButtonQQhuangzuan.GetComponent<UISprite>().spriteName = "anniu-huangzuantequanyichongzhi";
                        ButtonQQhuangzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQhuangzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                    else
                    {
                        ButtonQQhuangzuan.GetComponent<UISprite>().spriteName = "anniu-huangzuantequanweichongzhi";
                        ButtonQQhuangzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQhuangzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                }
            }
            if (Window_ZhiSheng.showZhiShengType() != alterZhiShengType)
            {
                alterZhiShengType = Window_ZhiSheng.showZhiShengType();
                doAlterZhiSheng();
            }
            // The forge logic reads Role.Id for the storage key, so it waits until a role is
            // loaded.
            if (UserInfo.Role != null)
            {
                // Runs when the max multiple crosses 1000 in either direction. The button is
                // hidden first. When going up, a stored flag for this role decides the path: if it
                // is not yet 1, the unlock drop animation plays, the button appears from its
                // callback, and 1 is stored. Otherwise the button is shown at once. When going
                // down, the button stays hidden.
                if (showButtonForgePao != UserInfo.MyCurrentMaxPaoBeishu >= 1000)
                {
                    showButtonForgePao = UserInfo.MyCurrentMaxPaoBeishu >= 1000;
                    ButtonForgePao.SetActive(false);
                    if (showButtonForgePao)
                    {
                        if (LocalStorage.GetInt("_DuanZao_KaiQi_DongHua_" + UserInfo.Role.Id) != 1)
                        {
                            ItemDrops.DuanZaoDrops(new EventDelegate.Callback(kaiqidonghuaCallback));
                            LocalStorage.SetInt("_DuanZao_KaiQi_DongHua_" + UserInfo.Role.Id, 1);
                        }
                        else
                        {
                            ButtonForgePao.SetActive(showButtonForgePao);
                        }
                    }
                }

                // The forge dot is lit only when a next configuration exists (Multiple > 0) and
                // every required item is owned in at least the needed count. For example, a need
                // of 3 of an item with 2 owned gives false. A Multiple above 0 with an empty
                // material list gives true, because the loop never runs.
                if (UserInfo.MyCurrentMaxPaoBeishu >= 1000)
                {
                    if (NextCannonMultiple.Pre != UserInfo.MyCurrentMaxPaoBeishu)
                    {
                        NextCannonMultiple = Window_ForgePao.GetCurrentConfig();
                    }
                    bool a = true;
                    if (NextCannonMultiple.Multiple > 0)
                    {
                        List<CommonItemNum> tmp = ArrayUtil.GetItemList(NextCannonMultiple.NeedCaiLiao);
                        for (int i = 0; i < tmp.Count; i++)
                        {
                            if (UserItems.GetCountById(tmp[i].itemId) < tmp[i].itemNum)
                            {
                                a = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        a = false;
                    }
                    if (a != alertForgePao)
                    {
                        alertForgePao = a;
                        doAlertForgePao();
                    }
                }
            }
            frame++;
            if (frame % 10 == 0)
            {
                showLuckyBagTime();
            }

            // Both bounds are compared with DateTime.Now.Ticks and are inclusive, so the group-buy
            // button is visible from the start tick through the end tick.
            if (DateTime.Now.Ticks >= MonoSingleton<GroupPayData>.Instance.startRemaining && DateTime.Now.Ticks <= MonoSingleton<GroupPayData>.Instance.timeRemaining)
            {
                ButtonChongZhiTuanGou.SetActive(true);
            }
            else
            {
                ButtonChongZhiTuanGou.SetActive(false);
            }

            if (MonoSingleton<FirstCharge7DayData>.Instance.isShowIcon)
            {
                ButtonShouChongTeHui.SetActive(true);
            }
            else
            {
                ButtonShouChongTeHui.SetActive(false);
            }

            // The child named Sprite is shown when remainSecTime is -1 or 0 and hidden for any
            // other value.
            if (MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime == -1 || MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime == 0)
            {
                Global.FindChild(ButtonShouChongTeHui.transform, "Sprite").SetActive(true);
            }
            else
            {
                Global.FindChild(ButtonShouChongTeHui.transform, "Sprite").SetActive(false);
            }
        }

        /// <summary>
        /// Ticks are in units of 100 ns, so dividing the gap by 10,000,000 gives whole seconds,
        /// which are shown as minutes and zero-padded seconds. For example, 754 s shows as "12:34"
        /// and 3700 s as "61:40", since minutes are not capped. Once the time has passed, the label
        /// is left as it was and checkAllowBuyTime is called instead.
        /// </summary>
        void showLuckyBagTime()
        {
            if (Window_bydjsLuckyBagPanel.allowBuyTime > DateTime.Now.Ticks)
            {
                int tmp = (int)Mathf.Max(0, (Window_bydjsLuckyBagPanel.allowBuyTime - DateTime.Now.Ticks) / 10000000);
                ButtonLuckyBag.transform.Find("timer").GetComponent<UILabel>().text = (tmp / 60).ToString() + ":" + ((tmp % 60).ToString().PadLeft(2, '0'));
            }
            else
            {
                Window_bydjsLuckyBagPanel.checkAllowBuyTime();
            }
        }

        /// <summary>
        /// Passed to ItemDrops.DuanZaoDrops in Update, so the forge button only appears after the
        /// unlock animation calls back.
        /// </summary>
        void kaiqidonghuaCallback()
        {
            ButtonForgePao.SetActive(true);
        }

        /// <summary>
        /// Turns the button's scale tween and its red dot on or off together.
        /// </summary>
        void doAlertFriendChat()
        {
            ButtonFriendAndChat.GetComponent<TweenScale>().enabled = alertFriendChat;
            ButtonFriendAndChat.transform.Find("icon_tishi").gameObject.SetActive(alertFriendChat);
        }

        void doAlertMail()
        {
            ButtonMail.transform.Find("icon_tishi").gameObject.SetActive(alertMail);
        }

        void doAlertBag()
        {
            ButtonBag.transform.Find("icon_tishi").gameObject.SetActive(alertBag);
        }

        void doAlertYueKa()
        {
            ButtonYueKa.transform.Find("icon_tishi").gameObject.SetActive(alertYueKa);
        }

        void doAlertQiRiKuangHuan()
        {
            ButtonQiRiKuangHuan.transform.Find("icon_tishi").gameObject.SetActive(alertQiRiKuangHuan);
        }

        void doAlertForgePao()
        {
            ButtonForgePao.transform.Find("icon_tishi").gameObject.SetActive(alertForgePao);
        }

        void doAlertShouChong()
        {
        }


        /// <summary>
        /// Type 0 hides the button. Type 1 uses one sprite, and any other nonzero type uses the
        /// other.
        /// </summary>
        void doAlterZhiSheng()
        {
            ButtonZhiSheng.SetActive(!(alterZhiShengType == 0));
            if (alterZhiShengType != 0)
            {
                ButtonZhiSheng.GetComponent<UISprite>().spriteName = alterZhiShengType == 1 ? "1000beiicon" : "000beiicon";
            }
        }

        void doAlertActive()
        {
            ButtonActive.transform.Find("icon_tishi").gameObject.SetActive(alertActive);
        }

        void onVipDesc(GameObject go)
        {
            Window_VipDescription.show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.VipBtn, 1);
        }

        /// <summary>
        /// Does nothing while NewbieGuide.GetNewbieState() is true, so no window opens and no click
        /// is reported.
        /// </summary>
        void onFriendAndChat(GameObject go)
        {
            if (NewbieGuide.GetNewbieState())
            {
                return;
            }
            Window_FriendAndChat.Show(OpenType.onlineChat, true);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.FriendAndChat, 1);
        }

        void onYueKa(GameObject go)
        {
            window_YueKa.Show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.NobleBtn, 1);
        }

        void onZhiSheng(GameObject go)
        {
            Window_ZhiSheng.Show();
        }

        void onShouChong(GameObject go)
        {
        }

        void onTeHuiMall(GameObject go)
        {
            UserCommitBtn.CommitCheckBtn(CommitButtonType.PerDayMallBtn, 1);
        }

        /// <summary>
        /// Same newbie guard as onFriendAndChat, and it opens the same window. The only difference
        /// is that it sets the static chat type to serviceChat before Show. No click is reported
        /// here.
        /// </summary>
        void onKeFu(GameObject go)
        {
            if (NewbieGuide.GetNewbieState())
            {
                return;
            }
            Window_OnlineChat.currentChatType = OpenChatType.serviceChat;
            Window_FriendAndChat.Show(OpenType.onlineChat, true);
        }

        void onCdkey(GameObject go)
        {
        }

        void onSeting(GameObject go)
        {
            Window_Setting.show();
        }

        /// <summary>
        /// Opening hides Sign and Share at once, then shows Seting at 0 s and KeFu at 0.2 s.
        /// Closing hides KeFu at 0.2 s and Seting at 0.4 s, then shows Sign at 0.5 s, and Share too
        /// if showButtonShare is set.
        /// </summary>
        void onMore(GameObject go)
        {
            if (isOpenMore)
            {
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().enabled = true;
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().PlayReverse();
                StartCoroutine(lateHide(ButtonSeting, 0.4f));
                StartCoroutine(lateHide(ButtonKeFu, 0.2f));
                StartCoroutine(lateShow(ButtonSign, 0.5f));
                if (showButtonShare)
                {
                    StartCoroutine(lateShow(ButtonShare, 0.5f));
                }
            }
            else
            {
                ButtonSign.SetActive(false);
                ButtonShare.SetActive(false);
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().enabled = true;
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().PlayForward();
                StartCoroutine(lateShow(ButtonSeting, 0f));
                StartCoroutine(lateShow(ButtonKeFu, 0.2f));
            }
            isOpenMore = !isOpenMore;
            // Blocks clicks for 0.6 s, just past the longest 0.5 s delay, so a second toggle
            // cannot start while delayed show and hide calls are still pending.
            StartCoroutine(lateBoxColliderEnable(go, 0.6f));
        }

        void onQiRiKuangHuan(GameObject go)
        {
            Window_NoviceSevenDayPanel.Show(true);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.NoviceSevenBtn, 1);
        }

        void onQQlanzuan(GameObject go)
        {
            QQlanzuan.Show(1);
        }

        void onQQhuangzuan(GameObject go)
        {
            QQhuangzuan.Show(1);
        }

        void onActive(GameObject go)
        {
            Window_ActivitiesBoardPanel.Show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.ActivitiesBtn, 1);
        }

        /// <summary>
        /// Opens the activity window only when the activity model holds at least one configuration.
        /// Otherwise it shows a toast, and no click is reported.
        /// </summary>
        void onFestivalActivity(GameObject go)
        {
            if (Singleton<ActivityBaseModel>.Instance.GetDicConfig().Count > 0)
            {
                Window_Activites.Show(0);
                UserCommitBtn.CommitCheckBtn(CommitButtonType.FestivalActivityBtn, 1);
            }
            else
            {
                MessageToast.Show("活动未开启");
            }
        }

        void onMail(GameObject go)
        {
            Window_MailBoxPanel.Show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.MailBtn, 1);
        }

        void onBag(GameObject go)
        {
            Window_Bag.show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.BagBtn, 1);
        }

        /// <summary>
        /// Opens nothing directly. It only sends the request for today's ranking.
        /// </summary>
        void onRank(GameObject go)
        {
            PackSender.Send_CMD_RANK_TODAY_REQ();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.RankBtn, 1);
        }

        void onDuiHuan(GameObject go)
        {
            Window_ExchangePanel.Show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.ExchangeBtn, 1);
        }

        /// <summary>
        /// Players below a 100 multiple get a message box and return early, with no click reported.
        /// Otherwise the task window opens if the model allows it; if not, the daily task list is
        /// requested. The click is reported in both of these cases.
        /// </summary>
        void onTask(GameObject go)
        {
            if (UserInfo.MyCurrentMaxPaoBeishu < 100)
            {
                MessageBox.Show("提示", "解锁100倍炮开启日常任务", 1, "返回", null, null, "确认", null, null);
                return;
            }
            if (Singleton<TaskModel>.Instance.CanClickButton())
            {
                Window_Task.show();
            }
            else
            {
                PackSender.Send_CMD_DAILYTASK_LIST_REQ();
            }
            UserCommitBtn.CommitCheckBtn(CommitButtonType.TaskBtn, 1);
        }

        void onChouJiang(GameObject go)
        {
            chouJiang.Show(1); 
            UserCommitBtn.CommitCheckBtn(CommitButtonType.TreasureBtn, 1);
        }

        void onForgePao(GameObject go)
        {
            Window_ForgePao.show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.ForgeBtn, 1);
        }

        void onMall(GameObject go)
        {
            Window_Mall.show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.MallBtn, 1);
        }

        void onCharge(GameObject go)
        {
            Window_Mall.AutoShow(2);
        }

        void onSign(GameObject go)
        {
            Window_SignInPanel.Show();
        }

        void onShare(GameObject go)
        {
            Window_Share.Show(ShareType.lqhb);
        }

        void onLuckyBag(GameObject go)
        {
            Window_bydjsLuckyBagPanel.Show();
        }

        void onYYLobby(GameObject go)
        {
            Window_YYLobbyPanel.Show(YYLobbyType.newPlayer);
        }
        void onYYWeChat(GameObject go)
        {
            Window_YYWeChatPanel.Show();
        }
        void onYYGift(GameObject go)
        {
            Application.OpenURL("yy://pd-[sid=49&subid=2621945340]");
        }

        /// <summary>
        /// Chooses the entry level from the player's state. For example, a 500 multiple with 50,000
        /// gold fails the first test and enters 2, and 300 with exactly 100,000 gold also enters 2
        /// because the test is strictly greater. Role.Gold is read only when the multiple is at
        /// least 300. The method is static, so other code can call it without a menu instance.
        /// </summary>
        public static void onStartGame(GameObject go)
        {
            if (UserInfo.MyCurrentMaxPaoBeishu >= 300 && UserInfo.Role.Gold > 100000)
            {
                GameListPanel.enterGame(3);
            }
            else if (UserInfo.MyCurrentMaxPaoBeishu >= 30)
            {
                GameListPanel.enterGame(2);
            }
            else
            {
                GameListPanel.enterGame(1);
            }
            UserCommitBtn.CommitCheckBtn(CommitButtonType.FastStartBtn, 1);
        }

        /// <summary>
        /// Plays the button sound and squashes the button to 0.9 height while pressed, then sets
        /// the scale back to (1, 1) on release.
        /// </summary>
        public void onPressShowXiaoGuo(GameObject Button, bool isPressed)
        {
            if (isPressed)
            {
                SoundCommon.playButton();
                Button.transform.localScale = new Vector3(1, 0.9f);
            }
            else
            {
                Button.transform.localScale = new Vector3(1, 1);
            }
        }

        /// <summary>
        /// On hover the button is placed 10 units above its stored position; for example, a button
        /// at (100, 50, 0) moves to (100, 60, 0) and returns to (100, 50, 0) on exit. If the
        /// pointer leaves without a stored entry, the button moves down 10 from wherever it is.
        /// Entries are never refreshed, so a button moved after its first hover snaps back to that
        /// first position.
        /// </summary>
        public void onHoverShowXiaoGuo(GameObject Button, bool isHover)
        {
            if (isHover)
            {
                if (!rawPosition.ContainsKey(Button))
                {
                    rawPosition.Add(Button, new Vector3(Button.transform.localPosition.x,Button.transform.localPosition.y,Button.transform.localPosition.z));
                }
                Button.transform.localPosition = rawPosition[Button] + new Vector3(0,10,0);
            }
            else
            {
                if (rawPosition.ContainsKey(Button))
                {
                    Button.transform.localPosition = rawPosition[Button];
                }
                else
                {
                    Button.transform.localPosition = Button.transform.localPosition - new Vector3(0, 10, 0);
                }
            }
        }

        void ShowTeXiao(GameObject go)
        {
            go.transform.Find("Click_Texiao").gameObject.SetActive(true);
            StartCoroutine(lateHide(go.transform.Find("Click_Texiao").gameObject));
        }

        IEnumerator lateHide(GameObject texiao)
        {
            yield return new WaitForSeconds(1.5f);
            texiao.SetActive(false);
        }

        /// <summary>
        /// Waits the given number of seconds, then deactivates the object. onMore uses this to
        /// stagger its buttons.
        /// </summary>
        IEnumerator lateHide(GameObject go, float time)
        {
            yield return new WaitForSeconds(time);
            go.SetActive(false);
        }

        IEnumerator lateShow(GameObject go, float time)
        {
            yield return new WaitForSeconds(time);
            go.SetActive(true);
        }

        /// <summary>
        /// Needs a BoxCollider on the object. Disabling the collider stops clicks until the wait
        /// ends, after which it is turned back on.
        /// </summary>
        IEnumerator lateBoxColliderEnable(GameObject go, float time)
        {
            go.GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(time);
            go.GetComponent<BoxCollider>().enabled = true;
        }


        /// <summary>
        /// The panel opens at once, without waiting for the reply to the group-buy info request.
        /// </summary>
        void OnButton_ChongZhiTuanGou(GameObject but)
        {
            PackSender.Send_CMD_GROUPBUY_GET_BUY_INFO_REQUEST();

            Window_ShouChongTuanGouPanel.Show();
        }

        /// <summary>
        /// Opens no window itself. It only sets NeedTehuiShow and sends the first-charge info
        /// request.
        /// </summary>
        void OnButtonShouChongTeHui(GameObject but)
        {
            NeedTehuiShow = true;
            PackSender.Send_CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ();
        }
    }
}
