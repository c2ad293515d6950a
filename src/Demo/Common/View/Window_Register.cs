/*
 * Drives the account registration window, which offers an account form (user name, password,
 * optionally real name and ID card) and a phone form (phone number, phone code, captcha). Start
 * wires the buttons and may open on the phone form. OnNormalType and OnPhoneType set registerType,
 * which decides both which inputs OnRegister reads and which rules validParams applies. A valid
 * form is kept in userInfo until the socket connects and SendRegisterPack sends it. uniqId, made
 * once in Start, goes with every captcha image request and phone-code POST, and each code request
 * locks its button for a 60-second iTween countdown.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common;
using Demo.Common.Network;
using SdkConnect;
using System.Text.RegularExpressions;
using System;

namespace Demo.Common.View
{
    public class Window_Register : MonoBehaviour
    {
        public GameObject buttonRegister;
        public GameObject buttonCancel;
        /// <summary>
        /// buttonCancel and buttonClose both lead to OnCancel.
        /// </summary>
        public GameObject buttonClose;
        public GameObject buttonNormalType;
        /// <summary>
        /// buttonNormalType may be left unassigned: Start and OnPhoneType test it before use.
        /// </summary>
        public GameObject buttonPhoneType;

        public GameObject inputUserName;
        public GameObject inputPassword;
        public GameObject inputComfirm;
        public GameObject inputRealName;
        public GameObject inputIDCardNo;

        public GameObject inputNick_PhoneType;
        public GameObject inputPassword_PhoneType;
        public GameObject inputComfirm_PhoneType;
        public GameObject inputCaptcha_PhoneType;
        public GameObject inputPhoneNo_PhoneType;
        public GameObject inputPhoneCode_PhoneType;
        public GameObject buttonPhoneVerify_PhoneType;

        public GameObject contentNormalType;
        public GameObject contentPhoneType;

        public UILabel versionLabel;

        public UITexture uitexture;

        public GameObject UserRealNameVerify;

        /// <summary>
        /// Key built when the window starts; the same value goes into the captcha URL and the
        /// phone-code form, so both requests carry one key for the life of this window.
        /// </summary>
        string uniqId = string.Empty;
        /// <summary>
        /// Filled by OnRegister and read later by SendRegisterPack once the socket connect callback
        /// runs, so it has to stay a field rather than a local.
        /// </summary>
        SRegUser userInfo;
        /// <summary>
        /// 0 selects the account form, 1 the phone form; set only by OnNormalType and OnPhoneType
        /// and read by OnRegister and validParams.
        /// </summary>
        int registerType = 0;

        Transform buttonNormalTypeTrans;
        Transform contentNormalTypeTrans;
        Transform TipsSpriteTrans;
        Transform buttonRegisterTrans;
        Transform buttonCancelTrans;


        // Use this for initialization
        void Start()
        {

            // Ticks counts 100-nanosecond intervals, so windows opened at different moments get
            // different keys.
            uniqId = System.DateTime.Now.Ticks.ToString();

            gameObject.GetComponent<UIPanel>().depth = 5;
            UIEventListener.Get(buttonRegister).onClick = OnRegister;
            UIEventListener.Get(buttonCancel).onClick = OnCancel;
            UIEventListener.Get(buttonClose).onClick = OnCancel;

            if (buttonNormalType) {
                UIEventListener.Get(buttonNormalType).onClick = OnNormalType;
            }

            UIEventListener.Get(buttonPhoneType).onClick = OnPhoneType;
            UIEventListener.Get(buttonPhoneVerify_PhoneType).onClick = onSendPhoneVerify;


            // The captcha texture reloads on click only when IsDefault() holds and the cps ID is
            // not 146; the same test decides below whether the window opens on the phone form.
            if (SdkOthers.IsDefault() && SdkOthers.getCpsID() != 146)
            {
                UIEventListener.Get(uitexture.gameObject).onClick = setCaptcha;
            }


            // Otherwise registerType stays 0 and the forms keep the state they had in the prefab.
            if (SdkOthers.IsDefault()  &&  SdkOthers.getCpsID() != 146)
            {
                OnPhoneType(null);
            }

            versionLabel.text = Demo.Lib.StrUtil.GetVersionText();

        }


        /// <summary>
        /// Shows the account form, swaps the two tab sprites and side markers, and sets
        /// registerType to 0; unlike OnPhoneType it loads no captcha.
        /// </summary>
        void OnNormalType(GameObject button)
        {
            contentNormalType.SetActive(true);

            if (contentPhoneType) {
                contentPhoneType.SetActive(false);
            }
            buttonNormalType.GetComponent<UISprite>().spriteName = "anxiaanniu-qiehuanbiaoti";
            buttonPhoneType.GetComponent<UISprite>().spriteName = "anniu-qiehuanbiaoti";

            buttonNormalType.transform.Find("spriteLeft").gameObject.SetActive(true);
            buttonNormalType.transform.Find("spriteRight").gameObject.SetActive(true);

            buttonPhoneType.transform.Find("spriteLeft").gameObject.SetActive(false);
            buttonPhoneType.transform.Find("spriteRight").gameObject.SetActive(false);


            registerType = 0;

        }

        /// <summary>
        /// Mirror of OnNormalType for the phone form; it ends with setCaptcha so an image loads as
        /// soon as the phone form is shown, including the call from Start.
        /// </summary>
        void OnPhoneType(GameObject button)
        {
            if (contentNormalType) {
                contentNormalType.SetActive(false);
            }
            contentPhoneType.SetActive(true);
            if (buttonNormalType) {
                buttonNormalType.GetComponent<UISprite>().spriteName = "anniu-qiehuanbiaoti";
            }
            buttonPhoneType.GetComponent<UISprite>().spriteName = "anxiaanniu-qiehuanbiaoti";


            if (buttonNormalType) {
                buttonNormalType.transform.Find("spriteLeft").gameObject.SetActive(false);
                buttonNormalType.transform.Find("spriteRight").gameObject.SetActive(false);
            }

            buttonPhoneType.transform.Find("spriteLeft").gameObject.SetActive(true);
            buttonPhoneType.transform.Find("spriteRight").gameObject.SetActive(true);

            registerType = 1;

            setCaptcha(null);
        }


        /// <summary>
        /// Loads the captcha image into uitexture through a coroutine; go is ignored, so the method
        /// works both as a click handler and as a plain call with null.
        /// </summary>
        void setCaptcha(GameObject go)
        {
            // Only when IsDefault() is true or the cps ID is 172 or 136 is a captcha loaded; any
            // other case leaves the texture untouched.
            if (SdkOthers.getCpsID() != 172 && SdkOthers.getCpsID() != 136 && !SdkOthers.IsDefault()) {
                return;
            }
            // The URL is the same on every call, so a repeat click asks again with the same
            // verifyKey.
            string url = Define.WebService+ "/home/news/captcha?verifyKey=" + uniqId.ToString();

            StartCoroutine(FileUtil.LoadImage(url, uitexture, true));
        }

        /// <summary>
        /// Hides this window rather than destroying it and shows the login panel held by
        /// HallController.
        /// </summary>
        void OnCancel(GameObject button)
        {
            gameObject.SetActive(false);
            HallController.GetOne().LoginPanel.SetActive(true);
        }


        void OnRegister(GameObject button)
        {
            SdkOthers.HttpLog(12);

            // A fresh SRegUser on each attempt keeps values from an earlier, rejected attempt out
            // of the new one.
            userInfo = new SRegUser();


            userInfo.RegType = registerType;
            // Assigned in both branches, so validParams always gets the confirmation from the form
            // that is showing.
            string comfirm;
            if (registerType == 0)
            {
                userInfo.userName = inputUserName.GetComponent<UIInput>().value;
                userInfo.password = inputPassword.GetComponent<UIInput>().value;

                comfirm = inputComfirm.GetComponent<UIInput>().value;

                // Real name and ID card are read only when IsDefault() is true; validParams checks
                // them under the same test.
                if (SdkOthers.IsDefault()) {
                
                  userInfo.cRealName = inputRealName.GetComponent<UIInput>().value;
                  userInfo.ShenFenZheng = inputIDCardNo.GetComponent<UIInput>().value;
                }

                
               
            }
            else
            {
            // The nickname becomes userName only for IsDefault() or cps IDs 136 and 172, the same
            // test that decides whether a captcha is read; otherwise userName is not set here.
            if (SdkOthers.IsDefault() || SdkOthers.getCpsID() == 136 || SdkOthers.getCpsID()==172)
                    userInfo.userName = inputNick_PhoneType.GetComponent<UIInput>().value;
                userInfo.password = inputPassword_PhoneType.GetComponent<UIInput>().value;

                comfirm = inputComfirm_PhoneType.GetComponent<UIInput>().value;
                userInfo.phoneNum = inputPhoneNo_PhoneType.GetComponent<UIInput>().value;
                userInfo.cVerifyCode = inputPhoneCode_PhoneType.GetComponent<UIInput>().value;
            }

            userInfo.cAndroidVer = SdkOthers.getPhoneVersion();
            userInfo.cPhone_model = SdkOthers.getPhoneModel();
            userInfo.cIMEI = SdkOthers.getDeviceId();
            userInfo.cpsID = SdkOthers.getCpsID();
            userInfo.versionNo = CalcUtil.GetServerVersion();
            userInfo.versionNoLittle = CalcUtil.GetServerVersionLittle();

            // A positive stored tuid is sent as text in cParentName, e.g. 1234 becomes "1234"; a
            // missing key or a value of 0 or less leaves it unset.
            if (LocalStorage.HasKey("tuid") && LocalStorage.GetInt("tuid") > 0)
            {
                userInfo.cParentName = LocalStorage.GetInt("tuid").ToString();
            }

            // On failure validParams has already shown a toast, so no connection is opened and
            // nothing is sent.
            if (!validParams(userInfo, comfirm))
            {
                return;
            }


            // SendRegisterPack is handed to connect as its callback and reads userInfo only when
            // it runs.
            Window_Loading.show(100f,string.Empty);
            GlobalSocket socket = GlobalSocket.GetInstance(true);

            socket.connect(SendRegisterPack);           
        }

        void SendRegisterPack()
        {
            PackSender.sendRegister(userInfo);
            // Saves the entered credentials for the login window at the same time the packet is
            // sent, before any server reply, and makes them the account logging in (the server
            // logs the new account in on this link: UserInfo.Role.Name).
            Window_Login.advanceUserNames(userInfo.userName, userInfo.password, 0);
            Window_Login.getUserLoginInfo(userInfo.userName);
        }


        /// <summary>
        /// Requests a phone verification code; the number is trimmed before IsCellPhone here,
        /// whereas OnRegister passes the raw phone input to validParams.
        /// </summary>
        void onSendPhoneVerify(GameObject button)
        {
            string captcha = "";
            if (SdkOthers.IsDefault() || SdkOthers.getCpsID() == 136 || SdkOthers.getCpsID()==172)
                captcha = inputCaptcha_PhoneType.GetComponent<UIInput>().value;

            string phoneNo = inputPhoneNo_PhoneType.GetComponent<UIInput>().value;
            phoneNo = phoneNo.Trim();
            if (!IsCellPhone(phoneNo))
            {
                MessageToast.Show("请输入正确的手机号", MessageToast.speed.normal, "[73BDEE]");
                return;
            }

            string url = Define.WebService+ "/home/news/phonecode";
            // The countdown starts at once, before the POST answers; PostCodeImage may end it
            // early through ValComplete.
            StartCoroutine(PostCodeImage(url, phoneNo, captcha, uniqId));

            WaitNextSend();
        }

        private void WaitNextSend()
        {
            // Runs a 60-second tween from 60 down to 0 on this GameObject; iTween calls
            // OnUpdateTween and ValComplete by name, so renaming either breaks the countdown.
            iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", 60,
                "to", 0,
                "time", 60,
                "onupdate", ("OnUpdateTween"),
                "onupdatetarget", this.gameObject,
                "oncomplete", ("ValComplete"),
                "oncompletetarget", this.gameObject
                ));

            // Moving the collider centre far off the button makes taps miss it, blocking another
            // request until ValComplete puts the centre back at the origin.
            buttonPhoneVerify_PhoneType.GetComponent<BoxCollider>().center = new Vector3(10000f, 10000f, 0f);
        }

        void OnUpdateTween(float val)
        {
         // Shows the remaining seconds truncated toward zero, e.g. 42.8 shows as 42.
         buttonPhoneVerify_PhoneType.transform.Find("Label").GetComponent<UILabel>().text = ((int)val).ToString();
        }

        /// <summary>
        /// Ends the countdown, either when the tween completes or early from PostCodeImage;
        /// destroying the iTween component stops a tween still running, then the label text and
        /// collider centre are reset.
        /// </summary>
        void ValComplete()
        {
            iTween tween =  this.gameObject.GetComponent<iTween>();
            if (tween != null)
            {
                Destroy(tween);
            }
            
            buttonPhoneVerify_PhoneType.transform.Find("Label").GetComponent<UILabel>().text = "获取验证码";
            buttonPhoneVerify_PhoneType.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 0f);
        }



        /// <summary>
        ///  检测注册数据是否有效,无效提示调用框
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="comfirm"></param>
        /// <returns></returns>
        bool validParams(SRegUser userInfo, string comfirm)
        {
            // Account form: user name 1–11 characters, password 6–11, matching confirmation, and
            // for IsDefault() also an ID card accepted by CalcUtil.CheckIDCard18 and a real name
            // of 2–8 characters. The first failing check shows its toast and returns false.
            if (registerType == 0)
            {
                if (userInfo.userName.Length < 1 || userInfo.userName.Length > 11)
                {
                    MessageToast.Show("用户名长度应该在1-11之间", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }


                if (userInfo.password.Length < 6 || userInfo.password.Length > 11)
                {
                    MessageToast.Show("密码长度应该在6-11之间", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }

                if (userInfo.password != comfirm)
                {
                    MessageToast.Show("两次输入密码不一样", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }


                if (SdkOthers.IsDefault())
                {
                    if (!CalcUtil.CheckIDCard18(userInfo.ShenFenZheng))
                    {
                        MessageToast.Show("请输入正确的身份证号", MessageToast.speed.normal, "[73BDEE]");
                        return false;
                    }


                    if (userInfo.cRealName.Length < 2 || userInfo.cRealName.Length > 8)
                    {
                        MessageToast.Show("请输入正确的姓名", MessageToast.speed.normal, "[73BDEE]");
                        return false;
                    }
                }
                
            }
            else
            {
                // Phone form: valid number, code of at least 4 characters, password 6–16 and
                // matching confirmation; the user name is not checked. A 12-character password
                // passes here but fails the 6–11 rule of the account form.
                if (!IsCellPhone(userInfo.phoneNum))
                {
                    MessageToast.Show("请输入正确的手机号", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }

                if (userInfo.cVerifyCode.Length < 4)
                {
                    MessageToast.Show("手机验证码不正确", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }


                if (userInfo.password.Length < 6 || userInfo.password.Length > 16)
                {
                    MessageToast.Show("密码长度应该在6-16之间", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }

                if (userInfo.password != comfirm)
                {
                    MessageToast.Show("两次输入密码不一样", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// Posts phoneNo, captcha and verifyKey as form fields and waits for the reply. A transport
        /// error shows a dialog and leaves the countdown running; a body of "1" reports success,
        /// "2" reports that the number is already bound to another user, and anything else reports
        /// failure and calls ValComplete so the button works again.
        /// </summary>
        IEnumerator PostCodeImage(string url, string phoneNo, string captcha, string verifyKey)
        {
            WWWForm form = new WWWForm();
            form.AddField("phoneNo", phoneNo);
            form.AddField("captcha", captcha);
            form.AddField("verifyKey", verifyKey);

            WWW w = new WWW(url, form);
            yield return w;
            Demo.Lib.DebugLog.Info("发送手机号 " + url + phoneNo);

            if (w.error != null)
            {
                Debug.LogError(" w.error  " + w.error);
                MessageBox.Show("请求失败",
                               w.error,
                               1,
                               "返回",
                               null,
                               null,
                               "确认",
                               null,
                               null
                               );
            }
            else
            {
                // An exception while reading the reply shows the unknown-error dialog with its
                // message.
                try
                {
                    string s = w.text;
                    Debug.LogError(" s  " + s);
                    if (s == "1")
                    {
                        MessageToast.Show("发送成功", MessageToast.speed.normal, "[73BDEE]");
                    }
                    else if (s == "2")
                    {
                        MessageToast.Show("该手机号已被其他用户绑定", MessageToast.speed.normal, "[73BDEE]");
                    }
                    else
                    {
                        MessageToast.Show("发送失败", MessageToast.speed.normal, "[73BDEE]");
                        ValComplete();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("未知错误",
                                    "未知错误 " + e.Message,
                                    1,
                                    "返回",
                                    null,
                                    null,
                                    "确认",
                                    null,
                                    null
                                    );
                }
            }
        }



        public bool IsCellPhone(string str_handset)
        {
            // Needs one or more 1s at the start followed by ten digits, e.g. 13800138000 passes as
            // a 1 then 3800138000.
            return Regex.IsMatch(str_handset, @"^[1]+\d{10}");
        }

        public bool IsIDcard(string str_idcard)
        {
            // True for exactly 18 word characters or exactly 15 digits.
            return Regex.IsMatch(str_idcard, @"(^\w{18}$)|(^\d{15}$)");
        }

        public bool IsNumber(string str_number)
        {
            // Digits only; the * also lets an empty string pass.
            return Regex.IsMatch(str_number, "^[0-9]*$");
        }

        public bool IsTelephone(string str_telephone)
        {
            // An optional 3–4 digit prefix with a hyphen, then 6–8 digits, e.g. 010-12345678 or
            // 1234567.
            return Regex.IsMatch(str_telephone, @"^(\d{3,4}-)?\d{6,8}$");
        }

        public bool IsPostalcode(string str_postalcode)
        {
            // Exactly six digits.
            return Regex.IsMatch(str_postalcode, @"^\d{6}$");
        }

        public bool IsEmail(string str_Email)
        {
            return Regex.IsMatch(str_Email, @"\w{1,}@\w{1,}\.\w{1,}");
        }
    }
}
