/*
 * Sets up the guest login screen. On Awake it starts the PC SDK from the process command line and
 * records an inviter id. Start then picks which login controls are visible and which click
 * handlers they get, branching first on SdkLogin.needSdkLogin() and then on the SDK channel string
 * and the CPS id. Start also shows a one-time update notice for each server version and fills the
 * publication-info label. OnEnable reloads the remembered user name and, when the static autoLogin
 * flag is set, logs in automatically on every second activation. Update hides the glow effect
 * while a message box or waiting window is open, and the static helpers reach the instance through
 * the GameObject named GuestPanel.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.View;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common;
using Demo.Common.Network;
using SdkConnect;
using ZenFulcrum.EmbeddedBrowser;

namespace Demo.Common.View
{
    public class Window_Guest : MonoBehaviour
    {
        /// <summary>
        /// Glow effect that Update turns off while a MessageBox or Window_Waiting instance exists
        /// and turns back on when neither does.
        /// </summary>
        public GameObject TexiaoLiuGuang;
        public UILabel versionLabel;
        public GameObject inputUserName;
        public GameObject buttonLogin;
        public GameObject buttonNickLogin;
        public GameObject buttonBindPhone;
        public GameObject buttonSDKLogin;
        public GameObject tencentLogin;
        /// <summary>
        /// Counts OnEnable calls, and OnEnable uses its parity, so the auto-login check runs only
        /// when the count so far is odd.
        /// </summary>
        int OnEnableCount = 0;
        /// <summary>
        /// Static, so other code can set it. OnEnable clears it as soon as it triggers a login, so
        /// each setting yields at most one automatic login.
        /// </summary>
        public static bool autoLogin = false;
        /// <summary>
        /// isShowTexiao is the state wanted this frame and isShowTexiaoLast is the state last
        /// applied. Both start true.
        /// </summary>
        private bool isShowTexiao = true;
        private bool isShowTexiaoLast = true;
        public GameObject xiaobingWindow;
        public GameObject button1;
        public GameObject button2;

        public UILabel labelBeiAnInfo;

        public GameObject buttonZhanghao;
        public GameObject buttonRegister;
        public GameObject buttonGuest;
        // Use this for initialization
        void Awake()
        {
            // Runs before SetInviterId and before Start, so the SDK is initialised from the
            // command line before any login control is wired.
            SdkConnect.PCSdk.initSDK(SdkConnect.PCSdk.getCommandLine());
            SetInviterId();
        }

        void SetInviterId()
        {
            int inviterId = SdkConnect.SdkOthers.getClipboardInviterValue();
            // Only the first inviter id is kept: once "tuid" exists, later clipboard values are
            // ignored.
            if (!LocalStorage.HasKey("tuid"))
            {
                LocalStorage.SetInt("tuid", inviterId);
            }
        }

        public void onShiMing()
        {
            // Chooses between two layouts. Account and register buttons replace the user-name
            // field and login button when the SDK reports default, and the reverse otherwise.
            // Start's switch may hide inputUserName again after this.
            if (SdkConnect.SdkOthers.IsDefault())
            {
                buttonZhanghao.SetActive(true);
                buttonRegister.SetActive(true);

                inputUserName.SetActive(false);
                buttonLogin.SetActive(false);
            }
            else
            {
                buttonZhanghao.SetActive(false);
                buttonRegister.SetActive(false);

                inputUserName.SetActive(true);
                buttonLogin.SetActive(true);
            }
        }

        void Start()
        {
            // Hidden here; only one channel branch below shows it again.
            buttonGuest.SetActive(false);
            onShiMing();

            UIEventListener.Get(buttonZhanghao).onClick = buttonZhanghaoClick;
            UIEventListener.Get(buttonRegister).onClick = buttonRegisterClick;

            UIEventListener.Get(button1).onClick = button1Click;
            UIEventListener.Get(button2).onClick = button2Click;
            
            Debug.Log("loginType: " + SdkLogin.needSdkLogin() + "  cpsName:" + SdkOthers.getsdkSP());
            // Each case sets its own visibility for the SDK, nick and input controls and decides
            // what buttonLogin does.
            switch (SdkLogin.needSdkLogin())
            {
                // There is no separate SDK step: buttonLogin itself starts SDK login, and the
                // user-name field, SDK button and nick button are hidden.
                case LoginType.noNeedSdkLogin:
                    inputUserName.SetActive(false);
                    buttonSDKLogin.SetActive(false);
                    buttonNickLogin.SetActive(false);
                    UIEventListener.Get(buttonLogin).onClick = goSDKLogin;

                    // For this channel value the plain login button is replaced by a group of
                    // three children, each starting SDK login with a different mode string.
                    if (SdkOthers.getsdkSP() == "yingyongbao")
                    {
                        buttonLogin.SetActive(false);
                        tencentLogin.SetActive(true);
                        UIEventListener.Get(tencentLogin.transform.Find("ykLogin").gameObject).onClick = TencentguestClick;
                        UIEventListener.Get(tencentLogin.transform.Find("wxLogin").gameObject).onClick = TencentWXClick;
                        UIEventListener.Get(tencentLogin.transform.Find("qqLogin").gameObject).onClick = TencentQQClick;
                        UIEventListener.Get(button2).onClick = button2Click;
                    }

                    // This channel gets a separate guest button that logs in with the credentials
                    // held by Window_Login.
                    if (SdkOthers.getsdkSP() == "self_samsung")
                    {
                        buttonGuest.SetActive(true);
                        UIEventListener.Get(buttonGuest).onClick = guestClick;
                        buttonNickLogin.SetActive(false);

                        inputUserName.SetActive(false);
                        buttonNickLogin.SetActive(false);
                    }

                    // AutoSDKLogin waits one second before logging in, so the layout set above is
                    // already in place.
                    if (SdkLogin.AutoLogin())
                    {
                        StartCoroutine(AutoSDKLogin());
                    }
                    break;
                // Here buttonSDKLogin starts SDK login, buttonLogin logs in with the stored
                // credentials, and both the input field and the nick button open the login panel.
                case LoginType.needSdkLogin:
                    buttonSDKLogin.SetActive(true);

                    if (SdkOthers.getsdkSP() == "qihu2" || SdkOthers.getsdkSP() == "bydjs_self_qihu")
                    {
                        buttonNickLogin.SetActive(false);
                        inputUserName.SetActive(false);
                    }
                    else
                    {
                        buttonNickLogin.SetActive(true);
                    }
                    UIEventListener.Get(buttonSDKLogin).onClick = goSDKLogin;
                    UIEventListener.Get(inputUserName).onClick = LoginSwitchClick;
                    UIEventListener.Get(buttonNickLogin).onClick = LoginNickClick;
                    UIEventListener.Get(buttonLogin).onClick = guestClick;
                    break;
                // For any other login type there is no SDK button and buttonLogin uses the stored
                // credentials. The nick button is shown unless the channel is one of the two
                // listed.
                default:
                    buttonSDKLogin.SetActive(false);
                    if (SdkOthers.getsdkSP() == "vivo" || SdkOthers.getsdkSP() == "self_oppo")
                    {
                        buttonNickLogin.SetActive(false);
                        inputUserName.SetActive(false);
                    }
                    else
                    {
                        buttonNickLogin.SetActive(true);
                    }

                    // For these two channel values the guest panel is swapped for the login panel
                    // with its ButtonClose hidden, so that panel cannot be dismissed with its own
                    // close button.
                    if (SdkOthers.getsdkSP() == "tashanPC" || SdkOthers.getsdkSP() == "tashanPC_172")
                    {
                        HallController.GetOne().GuestPanel.SetActive(false);
                        HallController.GetOne().LoginPanel.SetActive(true);
                        HallController.GetOne().LoginPanel.transform.Find("ButtonClose").gameObject.SetActive(false);
                    }

                    UIEventListener.Get(inputUserName).onClick = LoginSwitchClick;
                    UIEventListener.Get(buttonNickLogin).onClick = LoginNickClick;
                    UIEventListener.Get(buttonLogin).onClick = guestClick;
                    break;
            }

            // The bind-phone button is shown and wired only for three specific CPS ids.
            if (SdkOthers.getCpsID() == 1 || SdkOthers.getCpsID() == 28 || SdkOthers.getCpsID() == 17)
            {
                buttonBindPhone.SetActive(true);
                UIEventListener.Get(buttonBindPhone).onClick = BindPhoneClick;
            }
            else
            {
                buttonBindPhone.SetActive(false);
            }
            // Any exception from the embedded browser init is discarded, so the version label,
            // update notice and publication-info steps below still run.
            try
            {
                global::ZenFulcrum.EmbeddedBrowser.BrowserNative.Init();
            }
            catch
            {
            	
            }
            versionLabel.text = StrUtil.GetVersionText();

            short serverVersion =  CalcUtil.GetServerVersion();
            short serverVersionLittle = CalcUtil.GetServerVersionLittle();
            // The key combines both server version parts; for example, versions 1 and 50 give
            // "VerGongGao1.50". Once that key is stored, the notice is not shown again for that
            // version on this device.
            if (!LocalStorage.HasKey("VerGongGao" + serverVersion + "." + serverVersionLittle))
            {
                LocalStorage.SetString("VerGongGao" + serverVersion + "." + serverVersionLittle, "已显示");
                base.gameObject.transform.Find("gengxinGongGao/body/Scroll View/LabelContent (1)").GetComponent<UILabel>().text = "1.50版本更新内容";
                base.gameObject.transform.Find("gengxinGongGao/body/Scroll View/LabelContent").GetComponent<UILabel>().text =
                    "\r\n概率公示\r\n1、砸金蛋（彩金抽奖）\r\n抽中金币的平均概率：79.5%\r\n抽中钻石的平均概率：12.5%\r\n抽中珍珠的平均概率：6.0%\r\n抽中导弹的平均概率：2.0%\r\n当抽中金币时：\r\n抽中最高档金币的平均概率：8.6%\r\n抽中中间档金币的平均概率：43.6%\r\n抽中最低档金币的平均概率：47.8\r\n2、寻宝卡概率\r\n抽中金币的平均概率：30.0%\r\n抽中钻石的平均概率：19.0%\r\n抽中道具的平均概率：31.0%\r\n抽中材料的平均概率：20.0%\r\n温馨提示：上文所用“概率”“平均概率”均是在大样本（大量用户）下的统计数值，与单个玩家的少量测试数据之间可能会存在一定差异。\r\n1.50.5版本更新内容\r\n调整部分道具描述\r\n调整大奖赛的奖励\r\n1.50.0版本更新内容\r\n新增玩法：\r\n1.新增幻境之塔玩法，可以通过挑战券直接进入首领关卡，挑战完成后获得巨额奖励。\r\n2.新增房间加密功能，您可以免费设置密码包专房打鱼啦~\r\n3.新增好友聊天系统，您在捕鱼场景内也可以赠送好友道具啦~\r\n4.新增“花仙子”和“像素战舰”皮肤炮，新增加的皮肤炮有对应的转盘效果。\r\n5.新增龙晶场可自选房间的功能。\r\n6.手机端充值328档元宝时赠送的寻宝卡替换为更高价值的首领挑战券。\r\n功能优化：\r\n1.优化排行榜榜单，等级榜修改为金币榜。\r\n2.优化再次签到获得的奖励及奖励逻辑。\r\n3.场景内屏蔽房间内其他玩家的个人信息，点击对方玩家的炮台时显示对应的个人信息。\r\n4.调整炮台及炮皮肤界面布局，现在您可以更方便的装备炮台了。\r\n5.新增皮肤炮碎片，助您可以更方便的收集炮皮肤。\r\n6.降低机甲兽专场的进入门槛。\r\n7.调整全民大奖赛的开放时间，调整后的开启时间为每日的08:00-22:00，请您注意时间变动噢~\r\n8.调整邮箱界面的布局，调整邮件的显示布局及有效期。\r\n9.延长机甲兽专场召唤机甲兽时号角的持续时间。\r\n10.食人鱼首领替换为红龙首领。\r\n问题修复：\r\n1.修正部分客户端引导界面出现容易产生误解的问题。\r\n2.修复在某些情况下使用冰冻技能会导致黑屏的现象。\r\n3.修复上个版本遗留的一些问题，上版本给您带来的不友好体验，我们深感抱歉。";
                base.gameObject.transform.Find("gengxinGongGao").gameObject.SetActive(true);
            }
            
            // Picks one of two fixed publication-info texts by CPS id.
            if (SdkOthers.getCpsID() == 28 || SdkOthers.getCpsID() == 22)
            {
                labelBeiAnInfo.text = "\r\n出版单位:远山传媒   著作单位:青木互娱\r\n审批文号：新广出审[2017]9432 号   出版物号：ISBN 978-7-498-02338-4   备案文号：〔2016〕Ｍ-CSG 2385 号  豫网文：〔2016〕0562-001号  \r\n                ";
            }
            else
            {
                labelBeiAnInfo.text = "\r\n出版单位:明湖文化   著作单位:青木互娱\r\n审批文号:新广出审[2016]2879号   出版物号:ISBN 978-7-7979-1433-8   备案文号:〔2016〕Ｍ-CSG 2385 号   豫网文:[2016]0562-001号\r\n                ";
            }
            // Sends log code 11 every time Start runs, including re-runs through SetShiMingWidget.
            SdkOthers.HttpLog(11);
        }

        void OnEnable()
        {
            // Trace: the first enable sees count 0 and skips. The second sees 1 and, if autoLogin
            // is set, clears it and logs in through the SDK when SdkLogin.SDKLogined is true,
            // otherwise with the stored credentials. The first activation therefore never logs in
            // automatically.
            if (OnEnableCount % 2 == 1 && autoLogin == true)
            {
                autoLogin = false;
                if (SdkLogin.SDKLogined == true)
                {
                    goSDKLogin(null);
                }
                else
                {
                    guestClick(null);
                }
            }
            // initUserNames() runs before userName and userLoginType are read, so the field shows
            // the current remembered name.
            Window_Login.initUserNames();
            inputUserName.transform.Find("content").GetComponent<UILabel>().text = Window_Login.userName;
            // Login type 0 shows the field; any other type hides it, except for two CPS ids that
            // show it anyway. Unity calls OnEnable before Start on the first activation, so
            // Start's layout wins then, while on later activations this choice is applied last.
            if (Window_Login.userLoginType == 0)
            {
                inputUserName.SetActive(true);
            }
            else
            {
                inputUserName.SetActive(false);
                if (SdkOthers.getCpsID() == 136 || SdkOthers.getCpsID() == 172)
                {
                    inputUserName.SetActive(true);
                }
            }
            // Incremented last, so the parity check above sees only earlier activations.
            OnEnableCount++;
        }

        IEnumerator AutoSDKLogin()
        {
            // The collider is off during the one-second wait, so a tap cannot start a second
            // login. It is re-enabled right after goSDKLogin returns.
            buttonLogin.GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(1f);
            goSDKLogin(buttonLogin);
            buttonLogin.GetComponent<BoxCollider>().enabled = true;
        }
        public void guestClick(GameObject button)
        {
            SdkOthers.HttpLog(12);

            int userLoginType = Window_Login.userLoginType;
            // Logs in with the user name, password and login type held statically by Window_Login.
            // The coroutine runs on this MonoBehaviour, so deactivating the panel stops it.
            StartCoroutine(Window_Login.doLogin(Window_Login.userName, Window_Login.userPass, userLoginType));
            UserCommitBtn.CommitCheckBtn(CommitButtonType.EnterGameBtn, 1L);
        }
        void guestClick2()
        {
            // Same login as guestClick, but the credentials come from local storage under the
            // SDKUserName, SDKUserPwd and SDKUserLoginType keys, with no log code or click report.
            StartCoroutine(Window_Login.doLogin(LocalStorage.GetString("SDKUserName"), LocalStorage.GetString("SDKUserPwd"), LocalStorage.GetInt("SDKUserLoginType")));
        }
        public void goSDKLogin(GameObject button)
        {
            // Sends the same log code 12 and EnterGameBtn report as guestClick; only the login
            // call differs.
            SdkOthers.HttpLog(12);
            SdkLogin.SignLogin();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.EnterGameBtn, 1L);
        }
        public void TencentguestClick(GameObject button)
        {
            // The three handlers below differ only in the mode string passed to
            // SdkLogin.yingyongbaoLogin.
            SdkLogin.yingyongbaoLogin("Guest");
        }
        public void TencentWXClick(GameObject button)
        {
            SdkLogin.yingyongbaoLogin("WX");
        }
        public void TencentQQClick(GameObject button)
        {
            SdkLogin.yingyongbaoLogin("QQ");
        }
        private void buttonZhanghaoClick(GameObject button)
        {
            HallController.GetOne().ShowLoginPanel(false);
        }
        private void buttonRegisterClick(GameObject button)
        {
            HallController.GetOne().ShowRegisterPanel();
        }
        private void registerClick(GameObject button)
        {
            HallController.GetOne().WindowRegister.SetActive(true);
        }
        void LoginSwitchClick(GameObject button)
        {
            HallController.GetOne().ShowLoginPanel(false);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.SwitchAccountBtn, 1L);
        }
        void LoginNickClick(GameObject button)
        {
            HallController.GetOne().ShowLoginPanel(false);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.NickRegisterBtn, 1L);
        }
        void BindPhoneClick(GameObject button)
        {
            // Opens the bind-phone page through Application.OpenURL, with the CPS id as a query
            // parameter.
            Application.OpenURL(Define.WebService + "/home/news/bindphone?cpsId=" + SdkOthers.getCpsID());
            UserCommitBtn.CommitCheckBtn(CommitButtonType.BindPhoneBtn, 1L);
        }
        void button1Click(GameObject button)
        {
            // Both web pages open in the embedded view with the CPS id and server version in the
            // query. This one is titled as the announcement, and button2Click's as the user
            // agreement.
            Demo.Lib.UniWebDemo.show(Define.WebService + "/home/news/notice?cpsId=" + SdkOthers.getCpsID() + "&ver=" + CalcUtil.GetServerVersion(), "公告", true, new Vector4(292, 335, 268, 335), true);
        }

        void button2Click(GameObject button)
        {
            Demo.Lib.UniWebDemo.show(Define.WebService + "/home/news/agreement?cpsId=" + SdkOthers.getCpsID() + "&ver=" + CalcUtil.GetServerVersion(), "用户协议", true, new Vector4(292, 335, 268, 335), true);
        }

        void OnClose(GameObject button)
        {
            HallController.GetOne().ShowLoginPanel(false);
        }

        void Update()
        {
            // Checked every frame, but SetActive is called only on frames where the wanted state
            // differs from the last one applied.
            if (MessageBox.instance != null || Window_Waiting.instance != null)
            {
                isShowTexiao = false;
            }
            else
            {
                isShowTexiao = true;
            }

            if (isShowTexiao != isShowTexiaoLast )
            {
                isShowTexiaoLast = isShowTexiao;
                TexiaoLiuGuang.SetActive(isShowTexiaoLast);
            }
        }

        public static void SetVersionText(string text)
        {
            // GameObject.Find returns only active objects, so both helpers do nothing while the
            // guest panel is inactive.
            if (GameObject.Find("GuestPanel") != null)
            {
                GameObject.Find("GuestPanel").GetComponent<Window_Guest>().versionLabel.text = text;
            }
        }
        public static void SetShiMingWidget()
        {
            if (GameObject.Find("GuestPanel") != null)
            {
                // Re-runs all of Start: onShiMing is re-evaluated, every click handler is
                // reassigned (onClick is replaced, not added to), the update notice is rechecked
                // and log code 11 is sent again.
                GameObject.Find("GuestPanel").GetComponent<Window_Guest>().Start();
            }
        }
    }
}
