using System;
using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Controller;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 服务器返回：好友操作回复(好友邀请通知/添加、删除；为下次扩展其他功能)
    /// </summary>
    public class Handle_CMD_FRIENDS_ANSWER_REPOTR : ProcAbs
    {
        public Handle_CMD_FRIENDS_ANSWER_REPOTR()
        {
        }

        /// <summary>
        /// Handles server pushes about another player's action on us; the red dot is recomputed
        /// whatever the type.
        /// </summary>
        public override void Handle(Demo.Lib.NetPackage np)
        {
            FriendsAnswer fa = (FriendsAnswer)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(FriendsAnswer));
            FriendsCommonStruct currentFriend = fa.Friends;
            
            switch (fa.answerType)
            {
                case (byte)FriendsAnswer.Type.ADD_FRIENDS:
                    // An incoming request is keyed by user id, so repeated requests from one
                    // player count once.
                    MonoSingleton<FriendAndChatModel>.Instance.friendsRequestDic[currentFriend.UserId] = currentFriend;
                    break;
                case (byte)FriendsAnswer.Type.DEL_FRIENDS: //也包括 移除黑名单 操作
                case (byte)FriendsAnswer.Type.MOVE_TO_BLACK: //移除好友操作
                    Dictionary<uint,FriendsCommonStruct> lst = MonoSingleton<FriendAndChatModel>.Instance.friendsListDic;
                    // The ContainsKey checks are redundant with DeleteFriendFromDic, which already
                    // ignores missing ids.
                    if (lst.ContainsKey(currentFriend.UserId))
                        MonoSingleton<FriendAndChatModel>.Instance.DeleteFriendFromDic(currentFriend.UserId, lst);
                    if (MonoSingleton<FriendAndChatModel>.Instance.friendsRequestDic.ContainsKey(currentFriend.UserId))
                        MonoSingleton<FriendAndChatModel>.Instance.DeleteFriendFromDic(currentFriend.UserId, MonoSingleton<FriendAndChatModel>.Instance.friendsRequestDic);
                    // As when we delete a friend: the private chat with him goes too, so the
                    // private chat tab never looks him up in friendsListDic.
                    MonoSingleton<FriendAndChatModel>.Instance.DropPrivateChat(currentFriend.UserId);
                    break;
                case (byte)FriendsAnswer.Type.BE_AGREED: //别人已被我添加为好友
                    MonoSingleton<FriendAndChatModel>.Instance.friendsListDic[currentFriend.UserId] = currentFriend;
                    break;
                case (byte)FriendsAnswer.Type.BE_REFUSED: //另一方拒绝添加好友
                    break;
                case (byte)FriendsAnswer.Type.BE_BLACKLISTED: //另一方 移黑
                    break;
                case (byte)FriendsAnswer.Type.UPDATE_FRIENDS: //好友信息更新
                    MonoSingleton<FriendAndChatModel>.Instance.friendsListDic[currentFriend.UserId] = currentFriend;
                    // Only redraws when the friend list tab is visible; otherwise the new data
                    // shows the next time the tab opens. In a game the hall's window is gone.
                    if (Window_FriendAndChat.GetOne() && Window_FriendAndChat.currentOpenType == OpenType.onlineFriends && Window_OnlineFriends.currentFT == FriendType.FriendListBtn)
                        Window_FriendAndChat.GetOne().onlineFriendsPanel.ShowListContent(MonoSingleton<FriendAndChatModel>.Instance.friendsListDic);
                    break; 
                default:
                    break;
            }
            FriendAndChatModel.FriendRequestTisp();
        }
    }
}
