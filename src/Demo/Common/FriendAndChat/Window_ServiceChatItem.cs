/*
 * Draws one message in the service chat. SetChatItemData stores the message, and Show fills both
 * bubbles: the self bubble with the local role's nick, avatar, vip sprite and text, and the
 * service bubble with the text and the converted timestamp. Show then activates only the bubble
 * matching the sender. ShowItemContent sizes the labels and backgrounds in the same way as the
 * private chat items.
 */
using UnityEngine;
using DevelopEngine;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    public class Window_ServiceChatItem : MonoBehaviour
    {
       [HideInInspector] public UserChat_Rep itemChatData;//聊天列表数据
        //客服聊天内容
        public GameObject serviceChatItem;//客服聊天内容item
        public UILabel serviceMsgLabel;//客服聊天内容
        public UILabel serviceMsgTime;//客服聊天内容发送时间
        public UISprite serviceMsgBg;//客服气泡背景图片
        //玩家自己聊天的内容情况
        public GameObject mySelfChatItem;//自己聊天内容的item
        public UISprite mySelfHeadImg;//自己的头像
        public UISprite mySelfVip;//自己的VIP等级
        public UILabel mySelfNickLabel;//自己的昵称
        public UILabel mySelfMsgLabel;//自己聊天内容
        public UISprite mySelfMsgBg;//自己的气泡背景图片


        //计算高度
        public UILabel referenceLabel;
       
        //设置聊天的内容
        public void SetChatItemData(UserChat_Rep data)
        {
            itemChatData = data;
           
            Show();
        }
      
        //1自动判断显示那个方向
        void Show()
        {
            serviceChatItem.SetActive(false);
            mySelfChatItem.SetActive(false);
            mySelfNickLabel.GetComponent<UILabel>().text = Common.Model.UserInfo.Role.NickName;
            mySelfHeadImg.GetComponent<UISprite>().spriteName = Common.Model.UserInfo.Role.Avatar.ToString();
            mySelfVip.GetComponent<UISprite>().spriteName = "vip" + Common.Model.UserInfo.Role.viplv;
            mySelfMsgLabel.GetComponent<UILabel>().text = itemChatData.chatMsg;

            // createTime goes through TimeUtil.Timestamp2Datetime, and the result is shown with
            // the default DateTime ToString format.
            serviceMsgTime.GetComponent<UILabel>().text = TimeUtil.Timestamp2Datetime(itemChatData.createTime).ToString();
            serviceMsgLabel.GetComponent<UILabel>().text = itemChatData.chatMsg;
            // A message whose userid matches the local role is shown on the right; any other
            // sender is shown as the service.
            if (itemChatData.userid == Common.Model.UserInfo.Role.Id)//是自己发的，靠右
            {
                mySelfChatItem.SetActive(true);
                ShowItemContent();//显示内容
            }
            else//靠左
            {
               
                serviceChatItem.SetActive(true);
                ShowItemContent();//显示内容
            }
        }
      //显示聊天内容
        //2显示内容
        void ShowItemContent()
        {

            referenceLabel.text = itemChatData.chatMsg;
            int height = referenceLabel.height;
            // At a measured height of 34 or less, both labels size freely. Above that, they take
            // referenceLabel's width and grow downwards.
            if (height <= 34)
            {
                serviceMsgLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
                mySelfMsgLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            }
            else
            {
                serviceMsgLabel.width = referenceLabel.width;
                mySelfMsgLabel.width = referenceLabel.width;
                serviceMsgLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                mySelfMsgLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
            }
            serviceMsgLabel.text = itemChatData.chatMsg;
            mySelfMsgLabel.text = itemChatData.chatMsg;
            //以下设置背景图片宽高
            serviceMsgBg.width = 52 + serviceMsgLabel.width;//左右两个小图片加上文字宽度
            mySelfMsgBg.width = 52 + mySelfMsgLabel.width;
            // The padding matches the private chat bubble: a 300x60 label gives a 352x96
            // background.
            serviceMsgBg.height = 36 + serviceMsgLabel.height;
            mySelfMsgBg.height = 36 + mySelfMsgLabel.height;
        }
    }
}
