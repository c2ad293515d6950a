/*
 * Draws one private chat bubble after SetChatItemData stores the message. It goes on the right
 * when startUserId is the local role and on the left for the partner. Both bubble variants are
 * sized by the same steps: referenceLabel is filled with the text to measure it, then the labels
 * and backgrounds are sized from that measurement.
 */
using UnityEngine;
using DevelopEngine;

namespace Demo.Common.FriendAndChat
{
    public class Window_PrivateChatMessageItem : MonoBehaviour
    {
        [HideInInspector]
        public PerSonalChat_Rep itemPrivateChatData;//私聊聊天列表数据
        bool isSelfChat = false;//是否是自己发的聊天的消息
        //对方好友聊天的情况
        public GameObject friendChatItem;//好友谈人内容item
        public UILabel friendMsgLabel;//朋友聊天内容
        public UISprite friendMsgBg;//好友气泡背景图片
        public UISprite friendHeadPhoto;//好友头像
        //自己的聊天情况
        public GameObject mySelfChatItem;//自己聊天内容的item
        public UILabel mySelfMsgLabel;//自己聊天内容
        public UISprite mySelfMsgBg;//自己的气泡背景图片
        public UISprite mySelfHeadPhoto;//自己的头像
        //计算高度
        public UILabel referenceLabel;
        //设置聊天的内容
        public void SetChatItemData(PerSonalChat_Rep data)
        {
            itemPrivateChatData = data;
            ShowWhichDirection();
        }
        //1自动判断显示那个方向
        void ShowWhichDirection()
        {
            // The sender is compared with the local role's id to choose the side.
            if (itemPrivateChatData.startUserId == Common.Model.UserInfo.Role.Id)//是自己发的，靠右
            {

                isSelfChat = true;
            }
            mySelfChatItem.SetActive(false);
            friendChatItem.SetActive(false);
            if (isSelfChat)//自己发的
            {

                mySelfHeadPhoto.spriteName = Demo.Common.Model.UserInfo.Role.Avatar.ToString();
                mySelfChatItem.SetActive(true);
                ShowItemContent();//显示内容
            }
            else//靠左
            {

                // The partner's avatar comes from friendsListDic keyed by the sender id, so the
                // sender must be in that dictionary.
                friendHeadPhoto.spriteName = FriendAndChatModel.Instance.friendsListDic[itemPrivateChatData.startUserId].headImg.ToString();
                friendChatItem.SetActive(true);
                ShowItemContent();//显示内容
            }
        }
        //2显示内容
        void ShowItemContent()
        {

            referenceLabel.text = itemPrivateChatData.chatMsg;
            int height = referenceLabel.height;
            // At a measured height of 34 or less, both labels size freely to the text. Above that,
            // they take referenceLabel's width and grow downwards.
            if (height <= 34)
            {
                friendMsgLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
                mySelfMsgLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            }
            else
            {
                friendMsgLabel.width = referenceLabel.width;
                mySelfMsgLabel.width = referenceLabel.width;
                friendMsgLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                mySelfMsgLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            }
            // Both labels get the text even though only one of them is active.
            friendMsgLabel.text = itemPrivateChatData.chatMsg;
            mySelfMsgLabel.text = itemPrivateChatData.chatMsg;
            //以下设置背景图片宽高
            friendMsgBg.width = 52 + friendMsgLabel.width;//左右两个小图片加上文字宽度
            mySelfMsgBg.width = 52 + mySelfMsgLabel.width;
            // The backgrounds add 52 to the width and 36 to the height of the label. For example,
            // a 200x34 label gives a 252x70 bubble.
            friendMsgBg.height = 36 + friendMsgLabel.height;
            mySelfMsgBg.height = 36 + mySelfMsgLabel.height;
        }

    }
}
