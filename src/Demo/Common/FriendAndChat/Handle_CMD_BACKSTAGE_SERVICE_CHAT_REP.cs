/*
 * Receives one customer service (GM) chat message and appends it to the model's service list. It
 * redraws the service chat view when the friend and chat window exists, then lets
 * NewServiceChatTisp decide whether the red dot flag goes on.
 */
using DevelopEngine;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// @GM(管理员)说话  的消息回复
    /// </summary>
    public class Handle_CMD_BACKSTAGE_SERVICE_CHAT_REP : ProcAbs
    {
        public Handle_CMD_BACKSTAGE_SERVICE_CHAT_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            UserChat_Rep perChat = (UserChat_Rep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(UserChat_Rep));
            MonoSingleton<FriendAndChatModel>.Instance.AddWithServiceChatLst(perChat);
            if (Window_FriendAndChat.GetOne())
            {
                Window_FriendAndChat.GetOne().onlineChatPanel.serviceView.GetComponent<Window_ServiceChat>().Show();
            }
            FriendAndChatModel.NewServiceChatTisp();
        }

    }
}
