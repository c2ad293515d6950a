/*
 * Drives the tabbed friend and chat window. One instance, created when first shown, holds the
 * online chat, friend list and private chat panels. Show picks the tab through the static
 * currentOpenType, which the network handlers also read before they redraw. Closing moves the
 * window far off screen instead of destroying it, so GetOne keeps returning it. Update polls the
 * model's static has... flags each frame and touches the red dots only when a flag changes.
 */
using UnityEngine;
using DevelopEngine;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 聊天与好友界面
    /// </summary>
    public class Window_FriendAndChat : Window_Abs
    {
        /// <summary>
        /// Created on the first Show and never cleared here, so once made it outlives closing.
        /// </summary>
        static GameObject instance = null;
        
        public GameObject zhezhao;
        public GameObject closeBtn;
        public TweenPosition bodyTP;
        public GameObject chatBtn;
        public GameObject friendsBtn;
        public GameObject privateBtn;
        public Window_OnlineChat onlineChatPanel;
        public Window_OnlineFriends onlineFriendsPanel;
        public Window_PrivateChat privateChatPanel;

        Vector3 hidePos = new Vector3(-828, 0f, 0f);
        /// <summary>
        /// The tab last chosen by Show; it is static so handlers can read it without the instance.
        /// It keeps its value after OnClose, so the handlers' open-tab checks still pass while the
        /// window is off screen.
        /// </summary>
        public static OpenType currentOpenType;
        bool isOpen;

        /// <summary>
        /// Wires the five clickable objects to their handlers once, when Unity starts the
        /// component.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(closeBtn).onClick = OnClose;
            UIEventListener.Get(chatBtn).onClick = OnChat;
            UIEventListener.Get(friendsBtn).onClick = OnFriend;
            UIEventListener.Get(privateBtn).onClick = OnPrivateChat;
            UIEventListener.Get(zhezhao).onClick = OnHideExpand;
        }

        /// <summary>
        /// Only the friends tab reacts to a click on the mask.
        /// </summary>
        void OnHideExpand(GameObject go)
        {
            if (currentOpenType == OpenType.onlineFriends)
            {
                onlineFriendsPanel.OnHideExpand();
            }
        }

        /// <summary>
        /// Returns null before the first Show; the component is fetched again on each call.
        /// </summary>
        public static Window_FriendAndChat GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_FriendAndChat>();
            }
            return null;
        }

        public static void Show(OpenType type = OpenType.onlineChat)
        {
            Show(type, false);
        }

        /// <summary>
        /// Builds the window on first use. On every call it moves the window back to the origin and
        /// gives the root and each nested UIPanel its own PanelDepth.getDepth() value, parents
        /// before children, with sortingOrder 400. Finally it records the tab and rebuilds the tab
        /// buttons and panels.
        /// </summary>
        public static void Show(OpenType type, bool showBig)
        {
            if (instance == null)
            {
                // Parents the prefab under UI Root/Resolution and resets its local transform so it
                // takes the root's scale and rotation.
                instance = GameObject.Instantiate(Resources.Load<GameObject>("FriendAndChat/Window_FriendAndChatPanel")) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }

            // Needed on every call because OnClose parks the window at 10000 on each axis.
            instance.transform.localPosition = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel/LeftList").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel/LeftList").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel/ScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel/Window_ServiceChatPanel").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_OnlineChatPanel/Window_ServiceChatPanel").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_OnlineFriendsPanel").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_OnlineFriendsPanel").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_OnlineFriendsPanel/ScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_OnlineFriendsPanel/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_PrivateChatPanel").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_PrivateChatPanel").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_PrivateChatPanel/List_Left/ListItemsScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_PrivateChatPanel/List_Left/ListItemsScrollView").GetComponent<UIPanel>().sortingOrder = 400;

            instance.transform.Find("Body/BottomContent/Window_PrivateChatPanel/List_Right/ChattingContentScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/BottomContent/Window_PrivateChatPanel/List_Right/ChattingContentScrollView").GetComponent<UIPanel>().sortingOrder = 400;

            // currentOpenType must be set before ShowCurrentBtnPanel, which reads it.
            currentOpenType = type;
            GetOne().ShowCurrentBtnPanel();
        }

        void OnChat(GameObject button)
        {
            Show(OpenType.onlineChat, true);
        }

        void OnFriend(GameObject button)
        {
            Show(OpenType.onlineFriends, true);
        }

        void OnPrivateChat(GameObject button)
        {
            Show(OpenType.privateChat, true);
        }

        /// <summary>
        /// Hides every tab marker and panel, then shows only the one for currentOpenType and calls
        /// its Show, so switching tabs always redraws from the model. The chat tab always reopens
        /// on global chat, and its clear button shows only on that tab.
        /// </summary>
        void ShowCurrentBtnPanel()
        {
            chatBtn.transform.Find("Current").gameObject.SetActive(false);
            friendsBtn.transform.Find("Current").gameObject.SetActive(false);
            privateBtn.transform.Find("Current").gameObject.SetActive(false);

            onlineChatPanel.gameObject.SetActive(false);
            onlineFriendsPanel.gameObject.SetActive(false);
            privateChatPanel.gameObject.SetActive(false);

            onlineChatPanel.clearLstBtn.SetActive(false);
            switch (currentOpenType)
            {
                case OpenType.onlineChat:
                    chatBtn.transform.Find("Current").gameObject.SetActive(true);
                    onlineChatPanel.Show((int)OpenChatType.globalChat);
                    onlineChatPanel.clearLstBtn.SetActive(true);
                    onlineChatPanel.gameObject.SetActive(true);
                    break;
                case OpenType.onlineFriends:
                    friendsBtn.transform.Find("Current").gameObject.SetActive(true);
                    onlineFriendsPanel.Show(FriendType.FriendListBtn);
                    onlineFriendsPanel.gameObject.SetActive(true);
                    break;
                case OpenType.privateChat:
                    privateBtn.transform.Find("Current").gameObject.SetActive(true);
                    privateChatPanel.Show();
                    privateChatPanel.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Hides by moving the window off screen, not by deactivating it, so the instance and its
        /// panels stay alive and keep taking handler redraws. It also flips isOpen, matches the
        /// mask to it and puts the hot key state back to normal.
        /// </summary>
        void OnClose(GameObject button)
        {
            isOpen = !isOpen;
            zhezhao.SetActive(isOpen);
            HotKeyController.state = HotKeyState.normal;
            base.transform.localPosition = Vector3.one * 10000;
        }

        /// <summary>
        /// Enter submits the active tab's input with a null sender; the friends tab ignores it.
        /// </summary>
        public void OnEnter()
        {
            if(currentOpenType == OpenType.onlineChat)
            {
                onlineChatPanel.OnSubmit(null);
            }
            else if(currentOpenType == OpenType.privateChat)
            {
                privateChatPanel.OnUserInputSendBtn(null);
            }
        }

        /// <summary>
        /// The last flag values applied to the red dots. Because they start false, a flag that is
        /// already true when the window is built lights its dot on the first Update.
        /// </summary>
        bool alertPrivateChat = false;
        bool alertNewFriendRequest = false;
        bool alertNewServiceChat = false;

        /// <summary>
        /// Compares each model flag with the last applied value, so the transform lookups in the
        /// Set...RedDot methods run only when a flag flips. For example, hasNewPrivateChat going
        /// from false to true lights the private tab dot once.
        /// </summary>
        void Update()
        {
            if (FriendAndChatModel.hasNewPrivateChat != alertPrivateChat)
            {
                alertPrivateChat = FriendAndChatModel.hasNewPrivateChat;
                SetPrivateChatRedDot();
            }
            if (FriendAndChatModel.hasNewFriendRequest != alertNewFriendRequest)
            {
                alertNewFriendRequest = FriendAndChatModel.hasNewFriendRequest;
                SetFriendRequestRedDot();
            }
            if (FriendAndChatModel.hasNewServiceChat != alertNewServiceChat)
            {
                alertNewServiceChat = FriendAndChatModel.hasNewServiceChat;
                SetServiceChatRedDot();
            }
        }

        /// <summary>
        /// Marks both the friends tab button and the request sub-button inside the friend panel.
        /// </summary>
        public void SetFriendRequestRedDot()
        {
            friendsBtn.transform.Find("RedDot").gameObject.SetActive(FriendAndChatModel.hasNewFriendRequest);
            onlineFriendsPanel.SetRequestRedDot();
        }

        public void SetPrivateChatRedDot()
        {
            privateBtn.transform.Find("RedDot").gameObject.SetActive(FriendAndChatModel.hasNewPrivateChat);
        }

        /// <summary>
        /// The service chat view sits inside the online chat panel, so its dot shows on the chat
        /// tab button as well as in that panel.
        /// </summary>
        public void SetServiceChatRedDot()
        {
            chatBtn.transform.Find("RedDot").gameObject.SetActive(FriendAndChatModel.hasNewServiceChat);
            onlineChatPanel.SetServiceRedDot();
        }
    }
}
