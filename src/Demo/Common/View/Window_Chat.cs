/*
 * Shows a chat window with two channels, type 0 and type 1, and keeps every chat message received
 * from the server in a static list that outlives any window. show builds the window once from a
 * prefab, raises its panel depth, marks the chosen channel and rebuilds the visible log from that
 * list. chatBroad appends each broadcast message and calls show again to refresh the log when the
 * open window shows that channel. Seat and global chat bubbles go out through ChatSiteMsg whether
 * or not the window is open.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.Common.View 
{
    /// <summary>
    /// At most one window exists at a time: the static instance field holds its GameObject from the
    /// first show until OnClose.
    /// </summary>
    public class Window_Chat : Window_Abs
    {

        public GameObject buttonClose;
        public GameObject buttonSubmit;
        public GameObject InputMsg;

        public GameObject LogsScrollView;
        public GameObject LogsGrid;
        public GameObject LogsItem;

        public UILabel labelNeedZuanShi;

        public GameObject roomButton;
        public GameObject GlobalButton;

        /// <summary>
        /// Clones of LogsItem made by showChatLog, kept so the next rebuild can destroy them before
        /// creating new ones.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();

        private static GameObject instance = null;
        /// <summary>
        /// Every broadcast message of both channels in arrival order; nothing here removes entries,
        /// and closing the window does not clear it.
        /// </summary>
        private static List<CMDChat> msgs = new List<CMDChat>();
        /// <summary>
        /// Channel shown now, 0 for GlobalButton and 1 for roomButton; static so chatBroad can
        /// compare an incoming type even when no window exists.
        /// </summary>
        private static int currentType = 1;

        public static DateTime comingTime;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonSubmit).onClick = this.OnSubmit;
            UIEventListener.Get(roomButton).onClick = openRoomButton;
            UIEventListener.Get(GlobalButton).onClick = openGlobalButton;

            InputMsg.GetComponent<UIInput>().isSelected = true;
            // Filled once at Start from the role's viplv.
            labelNeedZuanShi.text = Demo.Common.Model.GameCommonConfig.GetGlobalChatNeedZuanShi(Demo.Common.Model.UserInfo.Role.viplv).ToString();
        }
        /// <summary>
        /// Returns the Window_Chat component of the live window, or null before the first show and
        /// after OnClose.
        /// </summary>
        public static Window_Chat getOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_Chat>();
            }
            return null;
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="type">聊天类型</param>
        public static void show(int type)
        {
            // The window opens only once MyCurrentMaxPaoBeishu reaches 20; below that a toast is
            // shown and nothing else changes, including currentType.
            if (UserInfo.MyCurrentMaxPaoBeishu < 20)
            {
                MessageToast.Show("请先解锁20倍炮", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // The prefab is loaded and parented under UI Root/Resolution only on the first call;
            // later calls reuse the window and only repeat the steps below.
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_ChatBox, string.Empty) as GameObject;
                instance = GameObject.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty,true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }

            // Every call takes a new depth from PanelDepth for the window panel and for the nested
            // scroll view panel.
            instance.GetComponent<UIPanel>().depth =  PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            getOne().LogsScrollView.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            getOne().LogsScrollView.GetComponent<UIPanel>().sortingOrder = 400;
            // Order matters: setTypeButtonStatus stores currentType, which showChatLog then uses
            // as its filter.
            getOne().setTypeButtonStatus(type);
            getOne().showChatLog();
        }

        private void showChatLog()
        {
            // Full rebuild: all earlier clones are destroyed first, so repeated calls never
            // duplicate rows.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            for (int i = 0; i < msgs.Count; i++)
            {
                // Example: with msgs holding types 0, 1, 0 and currentType 0, two rows are
                // created, in arrival order.
                if (currentType == msgs[i].type)
                {
                    GameObject gm = GameObject.Instantiate(LogsItem) as GameObject;
                    gm.transform.parent = LogsItem.transform.parent;
                    // Placed far off screen until the UIGrid reposition below moves it into its
                    // slot.
                    gm.transform.localPosition = new Vector3(4000, 2000, 0);
                    gm.transform.localEulerAngles = Vector3.zero;
                    gm.transform.localScale = Vector3.one;
                    cloneGameObject.Add(gm);
                    // Clones copy the template's active state, and the template is deactivated
                    // after a rebuild, so each clone is switched on explicitly.
                    gm.SetActive(true);
                    gm.GetComponent<ChatLog>().nick.GetComponent<UILabel>().text = "[" + msgs[i].nick + "]";
                    gm.GetComponent<ChatLog>().msg.GetComponent<UILabel>().text = msgs[i].context;

                    QQzuan.setSprite(msgs[i].userId,gm.GetComponent<ChatLog>().qqZuan.GetComponent<UISprite>());
                }
            }
            // Hides the template so it never appears as an empty row in the grid.
            LogsItem.SetActive(false);
            LogsGrid.GetComponent<UIGrid>().repositionNow = true;
        }

        private void openRoomButton(GameObject button)
        {
            show(1);
        }
        private void openGlobalButton(GameObject button)
        {
            show(0);
        }

        private void setTypeButtonStatus(int type)
        {
            currentType = type;
            roomButton.transform.Find("current").gameObject.SetActive(false);
            GlobalButton.transform.Find("current").gameObject.SetActive(false);

            // Type 0 shows the cost marker on the submit button and shifts its label left to make
            // room; type 1 hides the marker and centres the label. Any other value clears both tab
            // markers and leaves the submit button unchanged.
            if (type == 0)
            {
                GlobalButton.transform.Find("current").gameObject.SetActive(true);


                buttonSubmit.transform.Find("cost").gameObject.SetActive(true);
                buttonSubmit.transform.Find("Label").transform.localPosition = new Vector3(-58, 6, 0);
            }
            if (type == 1)
            {
                roomButton.transform.Find("current").gameObject.SetActive(true);

                buttonSubmit.transform.Find("cost").gameObject.SetActive(false);
                buttonSubmit.transform.Find("Label").transform.localPosition = new Vector3(0, 6, 0);
            }
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        public static void OnSubmit() 
        {
            // Does nothing when no window is open.
            if(instance != null)
            {
                getOne().OnSubmit(null);
            }
        }

        public void OnClose(GameObject button)
        {
            // Clearing instance before Destroy makes the next show build a new window instead of
            // reusing the destroyed one.
            instance = null;
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Blank or whitespace-only input shows a toast and keeps the text; any other input is
        /// cleared from the field.
        /// </summary>
        private void OnSubmit(GameObject button)
        {
            string inputMsg = InputMsg.GetComponent<UIInput>().value;
            if (inputMsg.Trim().Length == 0)
            {
                MessageToast.Show("你还没有输入内容呢~", MessageToast.speed.normal, "[73BDEE]");
                return;
            }

            InputMsg.GetComponent<UIInput>().value = string.Empty;
        }


        public static void chatSendResult(ResultResponse data)
        {
            // On success the user info is requested again; on failure the server's reason is shown
            // as a toast.
            if (data.isSuccessed)
            {
                PackSender.GetUserInfo(true);
            }
            else
            {
                MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }

        public static void chatBroad(FriendAndChat.SceneChat_Rep chatRep)
        {
            CMDChat cmd;
            cmd = new CMDChat();
            cmd.context = chatRep.chatMsg;
            cmd.nick = chatRep.startNick;
            cmd.type = chatRep.sceneType;
            cmd.userId = chatRep.startUserId;
            // Stored even while the window is closed, so opening it later shows this message.
            msgs.Add(cmd);

            // The refresh goes through show, so it repeats the MyCurrentMaxPaoBeishu check and
            // takes a new panel depth.
            if (instance != null && currentType == cmd.type)
            {
                show(currentType);
            }

            // A seat bubble is possible only when the sender is a locally known User; pitLoc is -1
            // otherwise.
            if (Buyu.Model.User.GetInstance(cmd.userId, false) != null)
            {
                int pitLoc = Buyu.Model.User.GetInstance(cmd.userId, false)!=null?Buyu.Model.User.GetInstance(cmd.userId, false).Pit:-1;
                // Example: Pit 2 shows for any sender, Pit 0 only when the sender is the local
                // role, and -1 never shows.
                if (pitLoc > 0 || (pitLoc == 0 && cmd.userId == Demo.Common.Model.UserInfo.Role.Id))
                {
                    ChatSiteMsg.showSiteChat(pitLoc, cmd.context);
                }
            }

            // Type 0 messages also go to the global chat display.
            if (cmd.type == 0)
            {
                ChatSiteMsg.showGlobalChat(cmd.userId, cmd.nick, cmd.context);
            }

        }
    }


}
