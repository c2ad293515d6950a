/*
 * Controls the hall screen by choosing which one of its referenced panels is visible. Most Show
 * methods call HideAll and then activate one panel, recording it in currentShowPanel so that
 * HideMainPanel(false) can bring it back. Other code sets the static needShowPanel before the hall
 * loads, for example the in-game arena panel. Awake reads it once to pick the opening panel and
 * then resets it. Which registration panel opens or hides depends on SdkOthers.getCpsID() and
 * SdkOthers.IsDefault().
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SdkConnect;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class HallController : MonoBehaviour
    {
        public GameObject LoginPanel;
        public GameObject GuestPanel;
        public GameObject WindowRegister;//注册面板默认面板
        public GameObject WindowRegisterOnlyUserNick; //注册面板--只有昵称的注册面板
        public GameObject WindowRegister01;
        public GameObject WindowRegister2;
        public GameObject MainPanel;
        public GameObject jingDianPanel;
        public GameObject JingJiChangPanel;
        public GameObject SmallGamePanel;
        public GameObject BaoMingPanel;
        public GameObject BaoMingWaitingPanel;
        public GameObject Pk2DanTouPanel;
        public GameObject DaJiangPanel;
        public GameObject BossZhuanChangPanel;
        public GameObject GameListPanel;
        public GameObject ButtonBack;		//返回按钮
        private UIInput InputUserName;
        private UIInput InputPassword;
        /// <summary>
        /// Assigned in Start, which runs after Awake has already chosen the opening panel, so
        /// GetOne is not yet this object while Awake runs.
        /// </summary>
        public static HallController instance;
        /// <summary>
        /// Set by the Show methods that go through HideAll; HideMainPanel(false) re-activates it.
        /// </summary>
        public GameObject currentShowPanel = null;		//当前显示的窗口


        private static GlobalTaskQueue.DelegateTask lb;
        public static bool pushFirstCharge = false;

        public static HallController GetOne()
        {
            return instance;
        }
        // Use this for initialization
        void Start()
        {
            Cursor.visible = true;
            // Closes the loading window after 0.5 s, the one that GameListPanel.enterGame or
            // ShowLongGongPanel may have opened before the scene change.
            Window_Loading.OnClose(0.5f);
            instance = gameObject.GetComponent<HallController>();
        }

        void Awake()
        {
            // vSync is turned off because Unity ignores Application.targetFrameRate while
            // vSyncCount is non-zero.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 30;
            Main.CreateNodie();
            if (needShowPanel == ShowPanel.ShowPanel_Main)
            {
                ShowMainPanel();
            }
            else if (needShowPanel == ShowPanel.ShowPanel_JingJiChang)
            {
                ShowJingJiChangPanel();
            }
            else if (needShowPanel == ShowPanel.ShowPanel_JJC8Ren)
            {
                ShowJJCTypePanel();
            }
            else if (needShowPanel == ShowPanel.ShowPanel_Pk2DanTou)
            {
                ShowPk2DanTouPanel();
            }
            else if (needShowPanel == ShowPanel.ShowPanel_Login)
            {
                ShowLoginPanel(false);
            }
            else if (needShowPanel == ShowPanel.ShowPanel_DaJiangSai)
            {
                ShowDaJiangPanel();
            }
            else if (needShowPanel == ShowPanel.ShowPanel_JingDian)
            {
                ShowJingDianPanel();
            }
            else if (needShowPanel == ShowPanel.ShowPanel_SmallGame)
            {
                ShowSmallGamePanel();
            }
            else if (needShowPanel == ShowPanel.ShowPanel_LongGong)
            {
                ShowLongGongPanel();
            }
            else
            {
                // ShowPanel_Guest, ShowPanel_None and any value not listed all open the guest
                // panel.
                ShowGuestPanel();
            }
            // The value is reset to None so the next hall load falls through to the guest panel
            // unless some other code sets it again.
            needShowPanel = ShowPanel.ShowPanel_None;
        }
        //------- 隐藏 注册窗口 --------begin-------
        public void HideWindowRegister()
        {
            // CPS ids 136 and 172 use WindowRegister2; other non-default
            // channels use WindowRegister01.
            if (SdkOthers.getCpsID() == 136 || SdkOthers.getCpsID() == 172)
            {
                // Unlike ShowRegisterPanel, CPS id 146 on the default channel is not handled
                // separately here; that case hides WindowRegister.
                if (WindowRegister2 != null)
                {
                    WindowRegister2.SetActive(false);
                }
            }
            else if (!SdkOthers.IsDefault())
            {
                if (WindowRegister01 != null)
                {
                    WindowRegister01.SetActive(false);
                }
            }
            else
            {
                if (WindowRegister != null)
                {
                    WindowRegister.SetActive(false);
                }
            }

            // Uses Unity's object-to-bool conversion, which is false when the field is unassigned
            // or the object has been destroyed. The nick-only panel is therefore hidden whatever
            // the CPS branch was.
            if (WindowRegisterOnlyUserNick)
            {
                WindowRegisterOnlyUserNick.SetActive(false);
            }
        }
        //------- 隐藏 注册窗口 --------end--------

        //------- 隐藏 登录窗口 --------begin-------
        public void HideWindowLogin()
        {
            if (LoginPanel != null)
            {
                LoginPanel.SetActive(false);
            }
        }
        //------- 隐藏 登录窗口 --------end--------
        private GameObject GetNewWindow(ResKey resKey)
        {
            // Loads the prefab through ResManager and instantiates it under this controller with
            // zeroed local position and rotation and unit scale.
            GameObject prefab = ResManager.getOne().Load(resKey) as GameObject;
            GameObject obj = GameObject.Instantiate(prefab) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            return obj;
        }

        /// <summary>
        /// Deactivates fourteen panels with no null checks, so every one of these fields must be
        /// assigned in the scene. BossZhuanChangPanel, GameListPanel and ButtonBack are left as
        /// they are.
        /// </summary>
        private void HideAll()
        {
            LoginPanel.SetActive(false);
            GuestPanel.SetActive(false);
            WindowRegister.SetActive(false);
            WindowRegisterOnlyUserNick.SetActive(false);
            WindowRegister01.SetActive(false);
            WindowRegister2.SetActive(false);
            MainPanel.SetActive(false);
            JingJiChangPanel.SetActive(false);
            SmallGamePanel.SetActive(false);
            BaoMingPanel.SetActive(false);
            BaoMingWaitingPanel.SetActive(false);
            Pk2DanTouPanel.SetActive(false);
            DaJiangPanel.SetActive(false);
            jingDianPanel.SetActive(false);
        }
        public void ShowGuestPanel()
        {
            HideAll();
            GuestPanel.SetActive(true);
            currentShowPanel = GuestPanel;
        }
        public void ShowLoginPanel(bool clearPass = false)
        {
            BGMAudio.stopRaceBaoMing();
            if (clearPass)
            {
                // Turns off Window_Login's autoPassword before the panel is activated.
                LoginPanel.transform.GetComponent<Window_Login>().autoPassword = false;
            }
            HideAll();
            LoginPanel.SetActive(true);
            currentShowPanel = LoginPanel;
        }

        public void ShowRegisterPanel()
        {
            // currentShowPanel is not updated here, so HideMainPanel(false) would restore the
            // panel that was shown before registration.
            HideAll();
            if (SdkOthers.getCpsID() == 136 || SdkOthers.getCpsID() == 172)
            {
                if (WindowRegister2 != null)
                {
                    WindowRegister2.SetActive(true);
                }
            }
            else if (SdkOthers.getCpsID() == 146 && SdkOthers.IsDefault())
            {
                if (WindowRegisterOnlyUserNick)
                {
                    WindowRegisterOnlyUserNick.SetActive(true);
                }
            }
            else if (!SdkOthers.IsDefault())
            {
                // No null check here, unlike the 136/172 branch.
                WindowRegister01.SetActive(true);
            }
            else
            {
                WindowRegister.SetActive(true);
            }
        }

        /// <summary>
        /// 游戏进行完一句完整的显示流程,随之返回大厅
        /// </summary>
        public static ShowPanel needShowPanel = ShowPanel.ShowPanel_Guest;

        public void ShowMainPanel()
        {
            BGMAudio.stopRaceBaoMing();
            HideAll();
            MainPanel.SetActive(true);
            currentShowPanel = MainPanel;
            // pushWindow only waits two seconds and takes no further action.
            StartCoroutine(pushWindow());
        }

        public void ShowJingJiChangPanel()
        {
            BGMAudio.startRaceBaoMing();
            HideAll();

            JingJiChangPanel.SetActive(true);
            currentShowPanel = JingJiChangPanel;
            // Asks the server for its current state and opens a waiting window while the reply is
            // pending.
            PackSender.Send_CMD_GOT_NOW_GS_STATE_REQ();
            Window_Waiting.Show(0.7f, "", 10, true);
        }

        public void ShowJingDianPanel()
        {
            HideAll();
            jingDianPanel.SetActive(true);
            currentShowPanel = jingDianPanel;
        }

        public void ShowSmallGamePanel()
        {
            HideAll();
            SmallGamePanel.SetActive(true);
            currentShowPanel = SmallGamePanel;
        }
        public void ShowLongGongPanel()
        {
            // Random.Range with int arguments returns a value from 20 to 49. No panel is hidden
            // here, because GlobalTaskQueue loads the "SmallGame" scene half a second later.
            Window_Loading.show(UnityEngine.Random.Range(20, 50));
            GlobalTaskQueue.AddTask(() =>
            {
                SceneManager.GetOne().LoadScene("SmallGame");
                return;
            }, 0.5f);

        }
        public void ShowDaJiangPanel()
        {
            HideAll();
            DaJiangPanel.SetActive(true);
            currentShowPanel = DaJiangPanel;
        }

        public void ShowJJCTypePanel()
        {
            // The race music starts 0.5 s later through lateChangeBGM, whereas
            // ShowJingJiChangPanel starts it at once.
            StartCoroutine(lateChangeBGM());
            HideAll();
            // This panel is opened through its own Show method rather than SetActive;
            // Pk2DanTouPanel below is opened the same way.
            BaoMingPanel.GetComponent<BaoMingPanel>().Show();
            currentShowPanel = BaoMingPanel;
        }

        public void ShowPk2DanTouPanel()
        {
            StartCoroutine(lateChangeBGM());
            HideAll();
            Pk2DanTouPanel.GetComponent<Pk2DanTouPanel>().Show();
            currentShowPanel = Pk2DanTouPanel;
        }

        IEnumerator lateChangeBGM()
        {
            yield return new WaitForSeconds(0.5f);
            BGMAudio.startRaceBaoMing();
        }
        public void ShowBaoMingWaitingPanel()
        {
            HideAll();
            BaoMingWaitingPanel.SetActive(true);
            currentShowPanel = BaoMingWaitingPanel;
        }

        IEnumerator pushWindow()
        {
            yield return new WaitForSeconds(2);
        }

        //---隐藏所有窗口，给BAOFULA用--------
        public static void HideMainPanel(bool hide = true)
        {
            // Does nothing when no hall instance exists.
            if (GetOne() != null)
            {
                if (hide)
                {
                    GetOne().HideAll();
                }
                else
                {
                    GetOne().HideAll();
                    // With hide set to false, the panel recorded in currentShowPanel is restored,
                    // so that field must not be null.
                    GetOne().currentShowPanel.SetActive(true);
                }
            }
        }

        public static bool NeedInitMainScript = true;
    }
}
