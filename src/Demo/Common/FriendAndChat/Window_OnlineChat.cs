/*
 * Drives the chat panel's three tabs. Global and room chat share one message list view, while
 * customer-service chat hands off to a separate Window_ServiceChat view. Tab buttons write the
 * static currentType and currentChatType. SwitchChatType then sets the button highlights and the
 * active view, and ShowChattingMessagesContent rebuilds message rows from the FriendAndChatModel
 * singleton's lists. OnSubmit and OnClearLstBtn branch on the same two fields, so they act on
 * whichever tab was chosen last.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Common;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    public class Window_OnlineChat : MonoBehaviour
    {
        public GameObject clearLstBtn;
        public GameObject roomBtn;
        public GameObject globalBtn;
        public GameObject serviceBtn;
        public GameObject serviceView;
        public GameObject normalView;
        public GameObject messagesGrid;
        public GameObject messageItem;
        public GameObject inputMsg;
        public UILabel needNum_L;
        public GameObject submitBtn;
        [HideInInspector]
        public static int currentType = 0;
        [HideInInspector]
        public static OpenChatType currentChatType;
        /// <summary>
        /// Rows cloned from messageItem for the current list. They are destroyed and the list
        /// emptied before each rebuild and on clear.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        private void Start() 
		{
            // Handlers are attached once in Start and stay wired while the object lives.
            UIEventListener.Get(roomBtn).onClick = OpenRoomChatBtn;
            UIEventListener.Get(globalBtn).onClick = OpenGlobalChatBtn;
            UIEventListener.Get(serviceBtn).onClick = OpenServiceChatBtn;
            UIEventListener.Get(submitBtn).onClick = OnSubmit;
            UIEventListener.Get(clearLstBtn).onClick = OnClearLstBtn;
        }

        private void OnEnable()
        {
            // Refreshed each time the panel is enabled, so the shown global-chat cost follows the
            // current VIP level.
            needNum_L.text = GameCommonConfig.GetGlobalChatNeedZuanShi(UserInfo.Role.viplv).ToString();
        }

        //聊天内容列表
        private void ShowChattingMessagesContent()
        {
            List<SceneChat_Rep> lstChatting = new List<SceneChat_Rep>();
            // Picks the source list. For example, currentType 1 reads roomChattingLst.
            if (currentType == 0)
            {
                lstChatting = MonoSingleton<FriendAndChatModel>.Instance.globalChattingLst;
            }
            else
            {
                lstChatting = MonoSingleton<FriendAndChatModel>.Instance.roomChattingLst;
            }

            // Old rows are destroyed first so repeated calls do not stack duplicates.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i].gameObject);
            }
            cloneGameObject.Clear();
            for(int i=0;i<lstChatting.Count;i++){
                // Only messages whose sceneType equals currentType get a row. A message tagged for
                // another scene is skipped even when it sits in the chosen list.
                if (currentType == lstChatting[i].sceneType)
                {
                    GameObject a = Instantiate(messageItem) as GameObject;
                    a.transform.parent = messageItem.transform.parent;
                    // The row starts far off to the side until the grid reposition below moves it
                    // into place.
                    a.transform.localPosition = new Vector3(4000, 2000, 0);
                    a.transform.localEulerAngles = Vector3.zero;
                    a.transform.localScale = Vector3.one;
                    cloneGameObject.Add(a);
                    a.SetActive(true);
                    a.GetComponent<Window_OnlineChatItem>().SetChatItemData(lstChatting[i]);
                }
            }
            // The template stays hidden and only clones show. repositionNow asks the UIGrid to lay
            // out the new rows.
            messageItem.SetActive(false);
            messagesGrid.GetComponent<UIGrid>().repositionNow = true;
        }


        /// <summary>
        ///  初始化显示
        /// </summary>
        public void Show(int type = 0)
        {
            clearLstBtn.SetActive(true);
            // Sets only currentType. The tab highlight still follows currentChatType.
            currentType = type;
            SwitchChatType();
            ShowChattingMessagesContent();
        }

        private void OpenGlobalChatBtn(GameObject button)
        {           
            // Both fields are set before Show, because Show updates only currentType while
            // SwitchChatType reads currentChatType.
            currentType = 0;
            currentChatType = OpenChatType.globalChat;
            SwitchChatType();
            Show(currentType);
        }

        private void OpenRoomChatBtn(GameObject button)
        {
            currentType = 1;
            currentChatType = OpenChatType.roomChat;
            SwitchChatType();
            Show(currentType);
        }

        private void OpenServiceChatBtn(GameObject button)
        {
            // The service tab leaves currentType unchanged. It redraws the service view and sends
            // an update request for the service chat.
            currentChatType = OpenChatType.serviceChat;
            SwitchChatType();
            serviceView.GetComponent<Window_ServiceChat>().Show();
            RequestSender.Send_CMD_UPDATE_CUSTOMER_SERVICE_CHAT_REQ();
            FriendAndChatModel.NewServiceChatTisp();
        }

        public void OnSubmit(GameObject button)
        {
            string content = inputMsg.GetComponent<UIInput>().value;
            // Whitespace-only input counts as empty. It is rejected with a toast and the typed
            // text is left in place.
            if (content.Trim().Length == 0)
            {
                MessageToast.Show("你还没有输入内容呢~", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            if (currentChatType == OpenChatType.serviceChat)
            {
                // The service message is appended to the model's list right after sending, and the
                // service view is redrawn from that list.
                UserChat_Rep userChat_Rep = new UserChat_Rep();
                userChat_Rep.chatMsg=content;
                userChat_Rep.userid=UserInfo.Role.Id;
                RequestSender.Send_CMD_CUSTOMER_SERVICE_CHAT_REQ(userChat_Rep);
                MonoSingleton<FriendAndChatModel>.Instance.AddWithServiceChatLst(userChat_Rep);
                serviceView.GetComponent<Window_ServiceChat>().Show();
            }
            else
            {

                //先检查钻石是否足够
                if (currentType == 0)
                {
                    // Only global chat checks the diamond balance (shell) against the VIP-based
                    // cost; room chat sends with no cost check. For example, with a cost of 5 and
                    // a shell of 4, nothing is sent and the input is kept.
                    if (UserInfo.Role.shell < GameCommonConfig.GetGlobalChatNeedZuanShi(UserInfo.Role.viplv))
                    {
                        MessageToast.Show("钻石不足", MessageToast.speed.normal, "[73BDEE]");
                        return;
                    }
                }
                SceneChat sendData = new SceneChat();
                sendData.chatMsg = content;
                // sceneType carries currentType, so the request goes to the global (0) or room
                // channel.
                sendData.sceneType = currentType;
                RequestSender.Send_CMD_CHAT_SCENE_REQ(sendData);
            }
            // Reached only after a send; the early returns keep the typed text.
            inputMsg.GetComponent<UIInput>().value = string.Empty;
        }

        //清空聊天内容列表
        private void OnClearLstBtn(GameObject go)
        {
            // The service tab clears only the service list and redraws it. Rows of the normal view
            // are left alone.
            if (currentChatType == OpenChatType.serviceChat)
            {
                MonoSingleton<FriendAndChatModel>.Instance.withServiceChatLst.Clear();
                serviceView.GetComponent<Window_ServiceChat>().Show();
            }
            else
            {
                // Clears the model list itself, not just the rows, so a later Show for this tab
                // starts empty.
                if (currentType == 0)
                {
                    MonoSingleton<FriendAndChatModel>.Instance.globalChattingLst.Clear();
                }
                else
                {
                    MonoSingleton<FriendAndChatModel>.Instance.roomChattingLst.Clear();
                }
                for (int i = 0; i < cloneGameObject.Count; i++)
                {
                    Destroy(cloneGameObject[i].gameObject);
                }
                cloneGameObject.Clear();
            }  
        }

        private void SwitchChatType()
        {
            globalBtn.SetActive(true);
            serviceBtn.SetActive(true);
            // The room tab is hidden by default and shown only while Main.IsLobbyIdel() returns
            // false.
            roomBtn.SetActive(false);
            if (!Main.IsLobbyIdel()) {//在房间里显示房间聊天
                roomBtn.SetActive(true);
            }
            // Every "Current" marker is turned off and both views hidden before the switch turns
            // one back on. An unmatched currentChatType leaves them all off.
            globalBtn.transform.Find("Current").gameObject.SetActive(false);
            serviceBtn.transform.Find("Current").gameObject.SetActive(false);
            roomBtn.transform.Find("Current").gameObject.SetActive(false);
            serviceView.SetActive(false);
            normalView.SetActive(false);
            switch (currentChatType)
            {
                case OpenChatType.globalChat:
                    globalBtn.transform.Find("Current").gameObject.SetActive(true);
                    // Only global chat shows the cost item on the submit button and shifts its
                    // label left beside it. The other tabs put the label back at x 0.
                    submitBtn.transform.Find("CostItem").gameObject.SetActive(true);
                    submitBtn.transform.Find("Label").transform.localPosition = new Vector3(-38.0f, 4f,0f);
                    normalView.SetActive(true);
                    break;
                case OpenChatType.roomChat:
                    roomBtn.transform.Find("Current").gameObject.SetActive(true);
                    submitBtn.transform.Find("CostItem").gameObject.SetActive(false);
                    submitBtn.transform.Find("Label").transform.localPosition = new Vector3(0, 4f, 0f);
                    normalView.SetActive(true);
                    break;
                case OpenChatType.serviceChat:
                    serviceBtn.transform.Find("Current").gameObject.SetActive(true);
                    submitBtn.transform.Find("CostItem").gameObject.SetActive(false);
                    submitBtn.transform.Find("Label").transform.localPosition = new Vector3(0, 4f, 0f);
                    serviceView.SetActive(true);
                    break;
            }
           
        }

        //红点提示
        public void SetServiceRedDot()
        {
            // Reads the static FriendAndChatModel.hasNewServiceChat flag. This must be called
            // again after the flag changes, since nothing here watches it.
            serviceBtn.transform.Find("RedDot").gameObject.SetActive(FriendAndChatModel.hasNewServiceChat);
        }


    }
}
