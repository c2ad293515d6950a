/*
 * Login window that restores remembered accounts from local storage and starts the login. It fills
 * the inputs and a dropdown with up to five recent names. Accounts are stored as a comma-joined
 * list of names, plus password and login-type keys for each name. A guest gets a generated name
 * and a random password on first run. A login copies the credentials into static fields, opens the
 * socket through GlobalSocket and sends the login packet from the connect callback. One SDK
 * channel hides the guest and dropdown controls and filters remembered accounts by SDK login type.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Buyu.Network;
using Demo.Common.View;
using Demo.Buyu.View;
using Demo.Common.Network;
using Demo.Common.Controller;

//登陆界面
namespace Demo.Common.View
{
    public class Window_Login : MonoBehaviour
    {
        public GameObject inputUserName;
        public GameObject inputPassword;
        public GameObject buttonLogin;
        public GameObject buttonRegister;
        public GameObject buttonGuest;
        public GameObject buttonSelectUserName;
        public GameObject optionUserName;
        public GameObject Bg;
        public UILabel versionLabel;

        /// <summary>
        /// Whether the dropdown is open. showSelectUserName flips it.
        /// </summary>
        private bool moreUserName = false;
        /// <summary>
        /// Capacity of the recent-name list. advanceUserNames drops anything past it.
        /// </summary>
        private static int UserNameMaxNum = 5;

        public bool autoPassword = true;

        /// <summary>
        /// LoginNamesList joined with commas, as saved in local storage under "LoginNames".
        /// </summary>
        public static string LoginNames;
        public static List<string> LoginNamesList = new List<string>();
        /// <summary>
        /// 玩家需要登陆的账号
        /// </summary>
        public static string userName;
        /// <summary>
        /// 玩家的登陆密码
        /// </summary>
        public static string userPass;
        /// <summary>
        /// 1 SDK  2 游客
        /// </summary>
        public static int userLoginType = 0;

        /// <summary>
        /// Hold the credentials between doLogin and SendLoginPack, because the socket's connect
        /// callback takes no arguments.
        /// </summary>
        private static string callbackUserName = "";
        private static string callbackPassword = "";
        private static int callbackLoginType = 0;

        /// <summary>
        /// 创建组件
        /// </summary>
        public void Start()
        {
            gameObject.GetComponent<UIPanel>().depth = 5;
            UIEventListener.Get(buttonLogin).onClick = LoginButtonClick;
            UIEventListener.Get(buttonRegister).onClick = registerClick;
            UIEventListener.Get(buttonGuest).onClick = guestClick;
            UIEventListener.Get(buttonSelectUserName).onClick = showSelectUserName;
            // These handlers are added with +=, so each button keeps its own action and also
            // closes the dropdown.
            UIEventListener.Get(Bg).onClick += hideSelectUserName;
            UIEventListener.Get(inputUserName).onClick += hideSelectUserName;
            UIEventListener.Get(inputPassword).onClick += hideSelectUserName;
            UIEventListener.Get(buttonLogin).onClick += hideSelectUserName;
            UIEventListener.Get(buttonRegister).onClick += hideSelectUserName;
            UIEventListener.Get(buttonGuest).onClick += hideSelectUserName;
            // Must run before the loop below, which builds one row for each name that
            // initUserNames loaded.
            initUserNames();
            setUser2UI();
            for (int i = 0; i < LoginNamesList.Count; i++)
            {
                GameObject tmp2 = GameObject.Instantiate(optionUserName) as GameObject;
                tmp2.transform.parent = optionUserName.transform.parent;
                tmp2.transform.localScale = Vector3.one;
                tmp2.transform.localEulerAngles = Vector3.zero;
                // The row is named after the account. SelectUserName and DeleteUserName read the
                // account name back from the GameObject name.
                tmp2.name = LoginNamesList[i];
                tmp2.SetActive(true);
                UIEventListener.Get(tmp2).onClick = SelectUserName;
                tmp2.transform.Find("username").GetComponent<UILabel>().text = LoginNamesList[i];
                UIEventListener.Get(tmp2.transform.Find("del").gameObject).onClick = DeleteUserName;
            }
            // The template row stays hidden and only the clones are shown.
            optionUserName.SetActive(false);
            optionUserName.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // The dropdown background grows 80 units for each name beyond the first. With 3 names
            // it grows by 160.
            buttonSelectUserName.transform.Find("more").GetComponent<UISprite>().height = buttonSelectUserName.transform.Find("more").GetComponent<UISprite>().height + 80 * (LoginNamesList.Count - 1);
            versionLabel.text = StrUtil.GetVersionText();
            // For this SDK channel the window is relabelled, and guest login and the name dropdown
            // are removed.
            if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                inputUserName.transform.Find("Label").GetComponent<UILabel>().text = "用户名";
                gameObject.transform.Find("Bg/TitleBG/Title").GetComponent<UILabel>().text = "登陆账号";
                buttonGuest.SetActive(false);
                buttonSelectUserName.SetActive(false);
            }
        }

        /// <summary>
        /// 初始化用户名信息
        /// </summary>
        public static void initUserNames()
        {
            LoginNames = LocalStorageUserName.GetString("LoginNames");
            // With no remembered accounts, the SDK channel checked below returns with empty
            // credentials. Other channels load the guest account, creating it the first time.
            if (LoginNames == "")       //使用游客登陆
            {
                if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")     //电脑版 -- 直接返回 不加载游客信息
                {
                    return;
                }
                if (LocalStorageUserName.GetString("GuestName") == "")     //判断是否做过记录
                {
                    // The guest name is a prefix, the timestamp and a random number from 0 to 998.
                    // The password is 16 random bytes written as 32 lowercase hex digits, and
                    // login type 2 marks the account as a guest.
                    LocalStorageUserName.SetString("GuestName", "YXL" + TimeUtil.GetTimeStamp() + UnityEngine.Random.Range(0, 999));
                    byte[] guestPwdBytes = new byte[16];
                    using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
                    {
                        rng.GetBytes(guestPwdBytes);
                    }
                    LocalStorageUserName.SetString("GuestPwd", System.BitConverter.ToString(guestPwdBytes).Replace("-", "").ToLower());
                    LocalStorageUserName.SetInt("GuestLoginType", 2);
                }
                userName = LocalStorageUserName.GetString("GuestName");
                userPass = LocalStorageUserName.GetString("GuestPwd");
                userLoginType = LocalStorageUserName.GetInt("GuestLoginType");
            }
            else       //有记录默认为第一个
            {
                // The first stored name is the most recent one, because advanceUserNames always
                // inserts at the front.
                LoginNamesList = new List<string>(LoginNames.Split(','));
                getUserLoginInfo(LoginNamesList[0]);
            }
        }

        /// <summary>
        /// 记录用户名
        /// </summary>
        /// <param name="userNameTmp"></param>
        /// <param name="userPassTmp"></param>
        /// <param name="userLoginTypeTmp"></param>
        public static void advanceUserNames(string userNameTmp, string userPassTmp, int userLoginTypeTmp = 0)
        {
            // Keeps the list most-recent-first with no duplicates. For example, [a,b,c,d,e] plus a
            // login as f becomes [f,a,b,c,d,e], then the sixth entry e is removed. Logging in as c
            // instead gives [c,a,b,d,e].
            if (LoginNamesList.IndexOf(userNameTmp) != -1)      //如果记录表中有用户名
            {
                LoginNamesList.RemoveAt(LoginNamesList.IndexOf(userNameTmp));
            }
            LoginNamesList.Insert(0, userNameTmp);
            if (LoginNamesList.Count > UserNameMaxNum)
            {
                LoginNamesList.RemoveAt(UserNameMaxNum);
            }
            LoginNames = string.Join(",", LoginNamesList.ToArray());
            LocalStorageUserName.SetString("LoginNames", LoginNames);
            // Password and type are saved per name so that getUserLoginInfo can restore them when
            // the name is picked.
            LocalStorageUserName.SetString("Login_" + userNameTmp + "_pwd", userPassTmp);
            LocalStorageUserName.SetInt("Login_" + userNameTmp + "_loginType", userLoginTypeTmp);
        }

        /// <summary>
        /// 获得用户类型
        /// </summary>
        /// <param name="userNameTmp"></param>
        public static void getUserLoginType(string userNameTmp)
        {
            // An unknown name leaves userLoginType unchanged.
            if (LoginNamesList.IndexOf(userNameTmp) != -1)
            {
                userLoginType = LocalStorageUserName.GetInt("Login_" + userNameTmp + "_loginType");
            }
        }

        /// <summary>
        /// 获得用户信息
        /// </summary>
        /// <param name="userNameTmp"></param>
        public static void getUserLoginInfo(string userNameTmp)
        {
            if (LoginNamesList.IndexOf(userNameTmp) != -1)
            {
                // On this SDK channel, an account saved under a different SDK login type is
                // skipped, and the previous credentials stay.
                if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC" && LocalStorageUserName.GetInt("Login_" + userNameTmp + "_loginType") != SdkConnect.SdkLogin.loginType())
                {
                    return;
                }
                userName = userNameTmp;
                userPass = LocalStorageUserName.GetString("Login_" + userNameTmp + "_pwd");
                userLoginType = LocalStorageUserName.GetInt("Login_" + userNameTmp + "_loginType");
            }
        }

        /// <summary>
        /// 设置玩家信息到UI上
        /// </summary>
        public void setUser2UI()
        {
            // Only username accounts (type 0), or any account on this SDK channel, are written
            // into the inputs. Guest and SDK credentials stay out of view.
            if (userLoginType == 0 || SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                buttonSelectUserName.transform.Find("content").GetComponent<UILabel>().text = userName;
                inputUserName.GetComponent<UIInput>().value = userName;
                inputPassword.GetComponent<UIInput>().value = userPass;
            }
        }

        /// <summary>
        /// 用户名密码登陆按钮回调
        /// </summary>
        /// <param name="button"></param>
        public void LoginButtonClick(GameObject button)
        {
            SdkConnect.SdkOthers.HttpLog(12);
            string userName = inputUserName.GetComponent<UIInput>().value;
            string password = inputPassword.GetComponent<UIInput>().value;
            // An empty name or password stops here with a toast, and nothing is saved.
            if (userName == "" || password == "")
            {
                MessageToast.Show("请输入用户名和密码", MessageToast.speed.normal);
                return;
            }
            Window_Login.userName = userName;   // the account logging in (UserInfo.Role.Name, changeLastLoginUsername)
            userPass = password;
            userLoginType = 0;
            if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                userLoginType = SdkConnect.SdkLogin.loginType();
            }
            // The account is remembered before the connection is tried, so it moves to the top
            // even if the login then fails.
            advanceUserNames(userName, password, userLoginType);
            int loginType = userLoginType;
            //登录
            StartCoroutine(doLogin(userName, password, loginType));
        }

        /// <summary>
        /// 游客登陆
        /// </summary>
        /// <param name="button"></param>
        public void guestClick(GameObject button)
        {
            HallController.GetOne().ShowGuestPanel();
        }

        /// <summary>
        /// 点击下拉框（回调）
        /// </summary>
        /// <param name="button"></param>
        public void showSelectUserName(GameObject button)
        {
            if (moreUserName)
            {
                buttonSelectUserName.transform.Find("more").gameObject.SetActive(false);
                moreUserName = false;
                buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition = new Vector3(buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition.x, 2f);
                buttonSelectUserName.transform.Find("Sprite/Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
            }
            else
            {
                buttonSelectUserName.transform.Find("more").gameObject.SetActive(true);
                moreUserName = true;
                buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition = new Vector3(buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition.x, -2f);
                buttonSelectUserName.transform.Find("Sprite/Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Both;
            }
        }

        /// <summary>
        /// 隐藏下拉栏
        /// </summary>
        /// <param name="button"></param>
        public void hideSelectUserName(GameObject button)
        {
            // Forcing the flag to true makes the toggle always take its closing branch.
            moreUserName = true;
            showSelectUserName(null);
        }

        /// <summary>
        /// 选择用户名
        /// </summary>
        /// <param name="button"></param>
        public void SelectUserName(GameObject button)
        {
            // The row's GameObject name holds the account name set in Start.
            string userNameTmp = button.name;
            getUserLoginInfo(userNameTmp);
            setUser2UI();
            showSelectUserName(null);
        }

        /// <summary>
        /// 删除用户名
        /// </summary>
        /// <param name="userName_tmp"></param>
        public static void DeleteUserName(string userName_tmp)
        {
            // An unknown name leaves the list as it was, but the saved string is written again
            // either way.
            if (LoginNamesList.IndexOf(userName_tmp) != -1)      //如果记录表中有用户名
            {
                LoginNamesList.RemoveAt(LoginNamesList.IndexOf(userName_tmp));
            }
            LoginNames = string.Join(",", LoginNamesList.ToArray());
            LocalStorageUserName.SetString("LoginNames", LoginNames);
        }

        public void DeleteUserName(GameObject button)
        {
            // The delete icon is a child of the row, so its parent's name is the account name.
            string userNameTmp = button.transform.parent.name;
            DeleteUserName(userNameTmp);
            button.transform.parent.gameObject.SetActive(false);
            optionUserName.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            buttonSelectUserName.transform.Find("more").GetComponent<UISprite>().height = buttonSelectUserName.transform.Find("more").GetComponent<UISprite>().height - 40;
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="loginType">0 用户名登陆,其他表示不同种类的sdk登陆</param>
        /// <returns></returns>
        public static IEnumerator doLogin(string userName, string password, int loginType = 0)
        {
            // Clears the newbie guide, first-login guide and nickname sync flags before the new
            // session starts.
            NewbieGuide.SetNewbieState(false);
            Window_FirstLoginReward.setCanOpenBeginnersGuide(false);
            Handle_CMD_MODIFY_NICK_CACHE.needASynUserName = false;
            // A progress of 100 makes the loading label count up to full.
            Window_Loading.show(100f);
            // Username (0) and guest (2) logins clear the SDK login flag. Other types keep it.
            if (loginType == 0 || loginType == 2)
            {
                SdkConnect.SdkLogin.SDKLogined = false;
            }
            callbackUserName = userName;
            callbackPassword = password;
            callbackLoginType = loginType;
            //启动与服务器的socket连接
            GlobalSocket socket = GlobalSocket.GetInstance();
            // The coroutine ends here without waiting. The login packet is sent from SendLoginPack
            // once the socket connects.
            socket.connect(SendLoginPack);
            yield break;
        }

        /// <summary>
        /// 发送登录的包
        /// </summary>
        private static void SendLoginPack()
        {
            PackSender.sendLogin(callbackUserName, callbackPassword, callbackLoginType);
        }

        /// <summary>
        /// 设置玩家名(游客名字登录)
        /// </summary>
        public static void setGuestUser()
        {
            // Only a guest login (type 2) is converted. Its name becomes the role's nickname and
            // its type becomes 0, and it is saved as a normal remembered account that keeps the
            // guest password.
            if (callbackLoginType == 2)
            {
                callbackUserName = UserInfo.Role.NickName;
                callbackLoginType = 0;
                advanceUserNames(callbackUserName, callbackPassword, callbackLoginType);
            }
        }

        /// <summary>
        /// 改变最后登陆用户名
        /// </summary>
        public static void changeLastLoginUsername()
        {
            // Saves the current nickname with the password and type from the last login, moving it
            // to the front of the list.
            advanceUserNames(UserInfo.Role.NickName, userPass, userLoginType);
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="button"></param>
        void registerClick(GameObject button)
        {
            // This SDK channel opens a registration web page in the browser. Every other channel
            // shows the in-app register panel.
            if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                Application.OpenURL("http://www.portal.example/index/register");
            }
            else
            {
                //调用一个 改变UI的函数 返回注册面板
                HallController.GetOne().ShowRegisterPanel();
            }
        }
    }
}
