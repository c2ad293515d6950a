/*
 * Shows one row of the friends panel with the actions allowed for its tab. Friends get an
 * expandable menu for private chat, gifts and delete; requests get accept and reject; blacklisted
 * players get remove. SetFriendItemData stores the entry, fills a FriendsAction with the player's
 * id and nick, and redraws the row. Each action later sends that object with its own actionType.
 * Only one friend menu is open at a time, tracked through the parent panel's lastIsExpandItem.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;
using DevelopEngine;

namespace Demo.Common.FriendAndChat
{
    public class Window_OnlineFriendsItem : MonoBehaviour
    {
        [HideInInspector]
        public FriendType currentType;//item属性：是好友/请求/黑名单
        [HideInInspector]
        public FriendsCommonStruct friendData = new FriendsCommonStruct();//好友数据

        public GameObject friendHeadImg;
        public UILabel friendBuyuLv;
        public UISprite friendVipLv;
        public UISprite friendTitle;
        public UILabel friendNick;
        public UILabel friendGameStatus;

        //好友可操作按钮
        public GameObject operateFriendBtn;
        public GameObject privateChatBtn;
        public GameObject givaAwayBtn;
        public GameObject deleteFriendBtn;

        //好友请求可操作按钮
        public GameObject requestFriendBtn;
        public GameObject yesBtn;
        public GameObject noBtn;

        //黑名单可操作按钮
        public GameObject removeFriendBtn;

        /// <summary>
        /// Must be assigned for the friend menu, which reads and writes the panel's
        /// lastIsExpandItem.
        /// </summary>
        public Window_OnlineFriends fatherPanel;

        FriendsAction fa = new FriendsAction();

        //Update data
        public void SetFriendItemData(FriendsCommonStruct data, FriendType ft)
        {
            friendData = data;
            currentType = ft;
            fa.targetUserId = friendData.UserId;
            fa.targetNick = friendData.nick;
            ShowFriendItem();           
        }

        //Update ui        
        private void ShowFriendItem()
        {
            friendHeadImg.GetComponent<UISprite>().spriteName = friendData.headImg.ToString();

            // The shown level is derived from the friend's experience through UserInfo's level
            // lookup.
            friendBuyuLv.text = UserInfo.GetExpLevelConfigByExp(friendData.exp).lvl.ToString();

            friendVipLv.spriteName = "vip" + friendData.vipLevel;
            friendTitle.spriteName = "userTitle_" + friendData.titleId;

            friendNick.text = friendData.nick;

            //在线状态
            SetFriendItemGameStatus();
            //展示打开后的内容
            ShowFriendWhichBtn();
        }

        //好友/请求/黑名单：不可点击的 ---- 显示在线离线内容
        public void SetFriendItemGameStatus()
        {
            // Statuses 0, 1 and 2 map to offline, online and in-game text and colors. Any other
            // value leaves the label's previous text and color.
            if (friendData.onlineStatus == 0)
            {
                friendGameStatus.text = "离线";
                friendGameStatus.color = ColorUtil.GetColorByString("956d01");
            }
            else if (friendData.onlineStatus == 1)
            {
                friendGameStatus.text = "在线";
                friendGameStatus.color = ColorUtil.GetColorByString("01951a");
            }
            else if (friendData.onlineStatus == 2)
            {
                friendGameStatus.text = "游戏中";
                friendGameStatus.color = ColorUtil.GetColorByString("cf9700");
            }
        }
        //显示打开后操作菜单：展示出来哪些操作按钮
        private void ShowFriendWhichBtn()
        {
            // Only one button group is active. Handlers for the shown group are set here, and each
            // call overwrites them.
            if (currentType == FriendType.FriendListBtn)
            {
                operateFriendBtn.SetActive(true);
                requestFriendBtn.SetActive(false);
                removeFriendBtn.SetActive(false);
                
                UIEventListener.Get(operateFriendBtn).onClick = OnOperateBtn;
            }
            else if (currentType == FriendType.FriendRequestBtn)
            {
                operateFriendBtn.SetActive(false);
                requestFriendBtn.SetActive(true);
                removeFriendBtn.SetActive(false);

                UIEventListener.Get(yesBtn).onClick = OnYesBtn;
                UIEventListener.Get(noBtn).onClick = OnNoBtn;
            }
            else if (currentType == FriendType.BlacklistBtn)
            {
                operateFriendBtn.SetActive(false);
                requestFriendBtn.SetActive(false);
                removeFriendBtn.SetActive(true);

                UIEventListener.Get(removeFriendBtn).onClick = OnRemoveFriendBtn;
            }
        }

        #region 好友item的操作
        //好友操作按钮
        private void OnOperateBtn(GameObject btn)
        {
            // Accordion logic. With nothing open, this row opens; clicking the open row closes it;
            // otherwise the other row closes first and then this one opens.
            if (fatherPanel.lastIsExpandItem == null)
            {
                gameObject.GetComponent<Window_OnlineFriendsItem>().ExpandOpt();
            }
            else
            {
                if (fatherPanel.lastIsExpandItem == gameObject)
                {
                    gameObject.GetComponent<Window_OnlineFriendsItem>().HideOpt();
                }
                else
                {
                    if (fatherPanel.lastIsExpandItem != null)
                    {                      
                        fatherPanel.lastIsExpandItem.GetComponent<Window_OnlineFriendsItem>().HideOpt();
                    }
                    gameObject.GetComponent<Window_OnlineFriendsItem>().ExpandOpt();
                }
            }
        }

        //打开好友操作item
        private void ExpandOpt()
        {
            // Records this row as the open one before wiring the menu's three buttons.
            fatherPanel.lastIsExpandItem = gameObject;
            // The arrow sits at 0 degrees when open and 180 when closed.
            operateFriendBtn.transform.Find("ExpandSp").transform.localEulerAngles = Vector3.zero;
            operateFriendBtn.transform.Find("BtnsBg").gameObject.SetActive(true);
            UIEventListener.Get(privateChatBtn).onClick = OnPrivateChatBtn;
            UIEventListener.Get(givaAwayBtn).onClick = OnGiveAwayBtn;
            UIEventListener.Get(deleteFriendBtn).onClick = OnDeleteFriendBtn;
        }
        //关闭好友操作item
        public void HideOpt()
        {
            // Clears the panel's record without checking that it pointed at this row.
            fatherPanel.lastIsExpandItem = null;
            operateFriendBtn.transform.Find("ExpandSp").transform.localEulerAngles = new Vector3(0, 0, 180);
            operateFriendBtn.transform.Find("BtnsBg").gameObject.SetActive(false);
        }

        //私聊
        private void OnPrivateChatBtn(GameObject go)
        {
            // Private chat is allowed only for a status other than 0. The model registers the chat
            // first, then the window opens on the private-chat tab.
            if (friendData.onlineStatus != 0)
            {
                MonoSingleton<FriendAndChatModel>.Instance.AddPrivateChat(friendData.UserId);
                Window_FriendAndChat.Show(OpenType.privateChat, true);
            }
            else
            {
                MessageToast.Show("该玩家不在线，无法发送消息", MessageToast.speed.normal, "[73BDEE]");
            }
            
        }

        //赠送
        private void OnGiveAwayBtn(GameObject btu)
        {
            Window_giveThing.show(friendData.nick);
        }
        //删除
        private void OnDeleteFriendBtn(GameObject btu)
        {
            // The first button is cancel with no callback; only the second button, confirm, runs
            // DeleteFriend.
            MessageBox.Show("提示", "删除该好友的话，您也会从对方的好友列表里消失，确认删除？", 4, "取消", null, btu, "确定", DeleteFriend); 
        }       
        private void DeleteFriend(GameObject btu)
        {
            //删除某好友
            fa.actionType = 2;                
            // Sends action type 2 with the target set in SetFriendItemData; no local list is
            // changed here.
            RequestSender.Send_CMD_FRIENDS_ACTION_REQ(fa);
        }
        #endregion 
        #region 好友请求操作；黑名单操作

        //同意好友请求
        private void OnYesBtn(GameObject btu)
        {
            // Accept and reject send action types 3 and 4 for the player set in SetFriendItemData.
            fa.actionType = 3;
            RequestSender.Send_CMD_FRIENDS_ACTION_REQ(fa);
        }

        //拒绝好友请求
        private void OnNoBtn(GameObject btu)
        {
            fa.actionType = 4;
            RequestSender.Send_CMD_FRIENDS_ACTION_REQ(fa);
        }

        //黑名单移除
        private void OnRemoveFriendBtn(GameObject btu)
        {
            // Removal asks for confirmation first, and ConfirmRemove then sends action type 6.
            MessageBox.Show("提示", "您确定要将该玩家从黑名单移除？", 3, "确定", ConfirmRemove, btu, "返回");
        }
        private void ConfirmRemove(GameObject btu)
        {
            fa.actionType = 6;
            RequestSender.Send_CMD_FRIENDS_ACTION_REQ(fa);
        }
        #endregion 

    }
}
