/*
 * Applies the server's result for a friend action. The reply's target fields are copied into a
 * FriendsCommonStruct, and on success actionType picks which model dictionaries lose or gain that
 * user; deleting or blacklisting also drops the private chat with that user. After a success the
 * friend panel's labels are redrawn and the request flag is recomputed. The server's msg is shown
 * as a toast in every case, so a failure changes no model state but still informs the user.
 */
using System;
using System.Collections.Generic;

using Demo.Lib;
using Demo.Common.Controller;
using DevelopEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 服务器返回：好友删除回复(添加/删除/移黑/解黑 回复)
    /// </summary>
    public class Handle_CMD_FRIENDS_ACTION_REP : ProcAbs
    {
        public Handle_CMD_FRIENDS_ACTION_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            FriendsAction fc = (FriendsAction)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(FriendsAction));

            Dictionary<uint, FriendsCommonStruct> lst = new Dictionary<uint, FriendsCommonStruct>();
            // Built from the reply rather than looked up, so the entry added to friendsListDic or
            // friendBlacklistDic carries the server's current data.
            FriendsCommonStruct currentFriend = new FriendsCommonStruct();
            currentFriend.UserId = fc.targetUserId;
            currentFriend.nick = fc.targetNick;
            currentFriend.headImg = fc.headImg;
            currentFriend.vipLevel = fc.vipLevel;
            currentFriend.titleId = fc.titleId;
            currentFriend.exp = fc.exp;
            currentFriend.onlineStatus = fc.onlineStatus;         

            if (fc.isSuccessed)
            {
                switch (fc.actionType)
                {
                    // A search changes no list here.
                    case 1: //FriendsAction.Type.SEARCH:
                        break;
                    case 2: //FriendsAction.Type.DELETE_FRIENDS:
                        lst = MonoSingleton<FriendAndChatModel>.Instance.friendsListDic;
                        MonoSingleton<FriendAndChatModel>.Instance.DeleteFriendFromDic(fc.targetUserId, lst);
                        // Dropping a deleted friend's private chat keeps sortByIdLst and the
                        // current partner free of someone no longer in friendsListDic, which
                        // AddPrivateChat and SortPrivateFriendsLst index directly.
                        MonoSingleton<FriendAndChatModel>.Instance.DropPrivateChat(fc.targetUserId);
                        break;
                    // Accepting a request moves the user from requests to friends in one step.
                    case 3: //FriendsAction.Type.AGREE_FRIENDS:
                        lst = MonoSingleton<FriendAndChatModel>.Instance.friendsRequestDic;
                        // 删除对应列表中id值
                        MonoSingleton<FriendAndChatModel>.Instance.DeleteFriendFromDic(fc.targetUserId, lst);
                        MonoSingleton<FriendAndChatModel>.Instance.friendsListDic[currentFriend.UserId] = currentFriend;
                        break;
                    // Refusing only removes the request.
                    case 4: //FriendsAction.Type.REFUSE_FRIENDS:
                        lst = MonoSingleton<FriendAndChatModel>.Instance.friendsRequestDic;
                        // 删除对应列表中id值
                        MonoSingleton<FriendAndChatModel>.Instance.DeleteFriendFromDic(fc.targetUserId, lst);
                        break;
                    // Blacklisting takes the user out of friends and adds them to the blacklist,
                    // so their scene chat is dropped from then on, and it ends the private chat
                    // with them.
                    case 5: //FriendsAction.Type.MOVE_TO_BLACKLIST:
                        lst = MonoSingleton<FriendAndChatModel>.Instance.friendsListDic;                 
                        MonoSingleton<FriendAndChatModel>.Instance.DeleteFriendFromDic(fc.targetUserId, lst);
                        MonoSingleton<FriendAndChatModel>.Instance.friendBlacklistDic[currentFriend.UserId] = currentFriend;
                        MonoSingleton<FriendAndChatModel>.Instance.DropPrivateChat(fc.targetUserId);
                        break;
                    // Release only removes the blacklist entry; the user does not return to
                    // friendsListDic.
                    case 6: //FriendsAction.Type.RELEASE_FROM_BLACKLIST:
                        lst = MonoSingleton<FriendAndChatModel>.Instance.friendBlacklistDic;
                        MonoSingleton<FriendAndChatModel>.Instance.DeleteFriendFromDic(fc.targetUserId, lst);
                        break;
                    default:
                        break;
                }

                // GetOne is null before the window's first Show, so the redraw is skipped then;
                // the model is already updated for when the window opens.
                if (Window_FriendAndChat.GetOne())
                {
                    Window_FriendAndChat.GetOne().onlineFriendsPanel.ShowContentLabelByType();
                }                

                // Cases 3 and 4 may have emptied friendsRequestDic, so the flag is recomputed.
                FriendAndChatModel.FriendRequestTisp();
            }

            // Runs on success and failure alike.
            MessageToast.Show(fc.msg, MessageToast.speed.normal, "[73BDEE]");
        }
    }
}
