/*
 * Receives a private chat message, whichever side sent it, and files it under its partner in the
 * model. It redraws the private chat panel when that tab is showing. When isSendOut is false it
 * shows the server's reason as a toast, and the message is still filed in that case.
 */
using DevelopEngine;
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 私聊消息回复
    /// </summary>
    public class Handle_CMD_CHAT_PERSONAL_REP : ProcAbs
    {
        public Handle_CMD_CHAT_PERSONAL_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            PerSonalChat_Rep perChat = (PerSonalChat_Rep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(PerSonalChat_Rep));
            MonoSingleton<FriendAndChatModel>.Instance.SortPrivateFriendsLst(perChat);
            if (Window_FriendAndChat.GetOne() && Window_FriendAndChat.currentOpenType == OpenType.privateChat)
            {
                Window_FriendAndChat.GetOne().privateChatPanel.Show();
            }
            if (!perChat.isSendOut)
                MessageToast.Show(perChat.reason, MessageToast.speed.normal, "[73BDEE]");
        }
    }
}
