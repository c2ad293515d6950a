/*
 * Fills one row of the private chat partner list. SetPrivateChatFriendItemData stores the data in
 * friendData, which Window_PrivateChat reads back on click, and sets the nick, the head sprite
 * (headImg as text) and the title sprite "userTitle_" + titleId.
 */
using UnityEngine;
using DevelopEngine;

namespace Demo.Common.FriendAndChat
{//用于在私聊列表中生成item
    public class Window_PrivateChatFriendsItem : MonoBehaviour
    {
        public UILabel userNick_L;//昵称
        public UISprite userHeadImg_S;//头像
        public UISprite userTitle_S;//称号/vip
        [HideInInspector]
        public FriendsCommonStruct friendData;//好友数据
        //从父物体获得数据
        public void SetPrivateChatFriendItemData(FriendsCommonStruct data)
        {
            friendData = data;
            ShowFriendsList();
        }
        //显示
        void ShowFriendsList()
        {
            userNick_L.text = friendData.nick;//昵称
            userHeadImg_S.spriteName = friendData.headImg.ToString();//头像
            userTitle_S.spriteName = "userTitle_" + friendData.titleId;//头衔
        }
    }
}
