/*
 * Receives a broadcast scene chat message and files it in the model, which drops blacklisted
 * senders and caps each list at 30. It redraws the online chat panel on its current sub-tab only
 * when the window exists, that tab is open and the sender is not blacklisted.
 */
using DevelopEngine;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 服务器广播：场景聊天消息（不包括私聊）
    /// </summary>
    public class Handle_CMD_CHAT_MSG_BROAD : ProcAbs
    {
        public Handle_CMD_CHAT_MSG_BROAD()
        {
        }

        public override void Handle(NetPackage np)
        {
            SceneChat_Rep sc = (SceneChat_Rep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SceneChat_Rep));
            MonoSingleton<FriendAndChatModel>.Instance.AddItemToChattingLst(sc);

            if (Window_FriendAndChat.GetOne() && Window_FriendAndChat.currentOpenType == OpenType.onlineChat
                && !MonoSingleton<FriendAndChatModel>.Instance.friendBlacklistDic.ContainsKey(sc.startUserId))
                Window_FriendAndChat.GetOne().onlineChatPanel.Show(Window_OnlineChat.currentType);
        }
    }
}
