/*
 * Loads the stored customer service chat history as a list of UserChat_Rep and replaces whatever
 * withServiceChatLst held. It turns the service red dot flag on when at least one message came
 * back; an empty list leaves the flag as it was.
 */
using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 玩家上线同步上次玩家与GM私聊记录
    /// </summary>
    public class Handle_CMD_CUSTOMER_SERVICE_CHATLIST_REP : ProcAbs
    {
        public Handle_CMD_CUSTOMER_SERVICE_CHATLIST_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            List<UserChat_Rep> lstTemp = NetUtil.BytesToStructs<UserChat_Rep>(np.GetContent(), 0, typeof(UserChat_Rep));
            MonoSingleton<FriendAndChatModel>.Instance.withServiceChatLst = lstTemp;
            if(lstTemp.Count > 0)
                FriendAndChatModel.hasNewServiceChat = true;
        }

    }
}
