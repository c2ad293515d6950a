/*
 * Renders one chat message row, choosing either the own-message or the other-player layout. It
 * also offers add-friend and block actions on the sender. SetChatItemData stores the message and
 * copies the sender's id and nick into a FriendsAction, which both buttons send with different
 * actionType values. Bubbles are sized by first measuring the text on a separate reference label.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.View;
using DevelopEngine;
using Demo.Common;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    public class Window_OnlineChatItem : MonoBehaviour
    {
        [HideInInspector]
        public SceneChat_Rep itemSceneChatData;

        /// <summary>
        /// Set to true in ShowWhichDirection when the sender id matches the role id; that method
        /// only ever sets it to true.
        /// </summary>
        private bool isSelfChat = false;

        //好友聊天
        public GameObject friendChatItem;
        public UISprite friendHeadImg;
        public UISprite friendVip;
        public UILabel friendNickLabel;
        public UILabel friendMsgLabel;
        public UISprite friendMsgBg;

        //自己聊天
        public GameObject mySelfChatItem;
        public UISprite mySelfHeadImg;
        public UISprite mySelfVip;
        public UILabel mySelfNickLabel;
        public UILabel mySelfMsgLabel;
        public UISprite mySelfMsgBg;

        public UILabel referenceLabel;

        //添加好友和屏蔽聊天操作
        public GameObject addFriendBtn;
        public GameObject shieldFriendBtn;

        /// <summary>
        /// Reused request object. Its target fields come from SetChatItemData, so the buttons rely
        /// on that call having run.
        /// </summary>
        FriendsAction fa = new FriendsAction();

        private void Start()
        {
            UIEventListener.Get(addFriendBtn).onClick = OnAddFriendBtn;
            UIEventListener.Get(shieldFriendBtn).onClick = OnShieldFriendBtn;
        }

        // 添加好友   其实是请求添加好友
        private void OnAddFriendBtn(GameObject go)
        {
            // Checks friendship by the message's sender id. An existing friend gets a toast and no
            // request is sent.
            if (MonoSingleton<FriendAndChatModel>.Instance.friendsListDic.ContainsKey(itemSceneChatData.startUserId))
            {
                MessageToast.Show("该玩家已是您的好友！", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            //发送好友请求
            fa.actionType = 1;
            RequestSender.Send_CMD_FRIENDS_ACTION_REQ(fa);
        }

        //屏蔽玩家
        private void OnShieldFriendBtn(GameObject go)
        {
            // For a friend, a confirm box is shown whose confirm button runs SendShieldFriend.
            // Anyone else is blocked at once with action type 5.
            if (MonoSingleton<FriendAndChatModel>.Instance.friendsListDic.ContainsKey(fa.targetUserId))
            {
                MessageBox.Show("提示", "该玩家为您的好友，确认屏蔽该玩家么？", 3, "确定", SendShieldFriend, go, "返回");
            }
            else
            {
                SendShieldFriend(go);
            }          
        }


        private void SendShieldFriend(GameObject go)
        {
            fa.actionType = 5;
            RequestSender.Send_CMD_FRIENDS_ACTION_REQ(fa);
        }


        //刷新此条聊天的内容
        public void SetChatItemData(SceneChat_Rep data)
        {
            itemSceneChatData = data;

            fa.targetUserId = data.startUserId;
            fa.targetNick = data.startNick;

            ShowWhichDirection();
        }

        //显示是发送的内容还是接收的内容
        private void ShowWhichDirection()
        {
            if (itemSceneChatData.startUserId == UserInfo.Role.Id)
            {
                isSelfChat = true;
            }
            mySelfChatItem.SetActive(false);
            friendChatItem.SetActive(false);

            if (isSelfChat)
            {
                // Own rows use the local role's avatar, while other players' rows use the head
                // image carried in the message.
                mySelfHeadImg.spriteName = UserInfo.Role.Avatar.ToString();
                mySelfVip.spriteName = "vip" + itemSceneChatData.startVipLevel;
                mySelfChatItem.SetActive(true);
                ShowItemContent();
            }
            else
            {
                friendHeadImg.spriteName = itemSceneChatData.startHeadImg.ToString();
                friendVip.spriteName = "vip" + itemSceneChatData.startVipLevel;
                friendChatItem.SetActive(true);
                ShowItemContent();
            }

            // Both nick labels are set, but only the active layout is visible.
            friendNickLabel.text = itemSceneChatData.startNick;
            mySelfNickLabel.text = itemSceneChatData.startNick;
        }

        //对聊天内容栏进行处理
        private void ShowItemContent()
        {

            referenceLabel.text = itemSceneChatData.chatMsg;

            // The reference label's height with this text decides the layout. A height of 34 or
            // less is treated as fitting without wrapping.
            var height = referenceLabel.height;

            if (height <= 34)
            {
                // Short text lets both labels grow freely to the text's natural size.
                friendMsgLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
                mySelfMsgLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            }
            else
            {
                // Long text copies the reference width so the labels wrap and grow only in height.
                friendMsgLabel.width = referenceLabel.width;
                mySelfMsgLabel.width = referenceLabel.width;
                friendMsgLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                mySelfMsgLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            }

            friendMsgLabel.text = itemSceneChatData.chatMsg;
            mySelfMsgLabel.text = itemSceneChatData.chatMsg;

            // The bubble adds fixed padding: a 200 by 34 label gives a 254 by 70 background.
            friendMsgBg.width = 54 + friendMsgLabel.width;
            mySelfMsgBg.width = 54 + mySelfMsgLabel.width;
            friendMsgBg.height = 36 + friendMsgLabel.height;
            mySelfMsgBg.height = 36 + mySelfMsgLabel.height;
        }

    }
}
