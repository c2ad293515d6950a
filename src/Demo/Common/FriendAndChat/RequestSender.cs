/*
 * Static wrappers that each send one game request command through NetUtil.SendGameRequest, some
 * with a struct payload. None of them touch FriendAndChatModel; model state changes when the
 * server's replies are handled.
 */
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.FriendAndChat
{
    public class RequestSender
    {
        public RequestSender()
        {
        }

        /// <summary>
        /// 好友列表请求
        /// </summary>
        public static void Send_CMD_FRIENDS_LIST_REQ()
        {
            // Sends only the command id, with no payload, as the other list requests do.
            NetUtil.SendGameRequest(Message_First_CMD.CMD_FRIENDS_LIST_REQ);
        }

        /// <summary>
        /// 好友申请列表请求
        /// </summary>
        public static void Send_CMD_FRIENDS_APPLY_LIST_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_FRIENDS_APPLY_LIST_REQ);
        }

        /// <summary>
        /// 黑名单列表请求
        /// </summary>
        public static void Send_CMD_FRIENDS_BLACK_LIST_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_FRIENDS_BLACK_LIST_REQ);
        }

        /// <summary>
        /// 好友操作请求(包括:添加、同意、拒绝、移黑、解黑、删除)
        /// </summary>
        public static void Send_CMD_FRIENDS_ACTION_REQ(FriendsAction fir)
        {
            // The FriendsAction struct is passed to NetUtil.SendGameRequest as this command's
            // payload.
            NetUtil.SendGameRequest<FriendsAction>(Message_First_CMD.CMD_FRIENDS_ACTION_REQ, fir);
        }

        /// <summary>
        /// 私聊
        /// </summary>
        /// <param name="personChat"></param>
        public static void Send_CMD_CHAT_PERSONAL_REQ(PerSonalChat personChat)
        {
            // The PerSonalChat struct is passed to NetUtil.SendGameRequest as this command's
            // payload.
            NetUtil.SendGameRequest<PerSonalChat>(Message_First_CMD.CMD_CHAT_PERSONAL_REQ, personChat);
        }

        /// <summary>
        /// 场景聊天请求
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_CHAT_SCENE_REQ(SceneChat data)
        {
            NetUtil.SendGameRequest<SceneChat>(Message_First_CMD.CMD_CHAT_SCENE_REQ, data);
        }

        /// <summary>
        /// 联系客服请求
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_CUSTOMER_SERVICE_CHAT_REQ(UserChat_Rep data)
        {
            // The payload is a UserChat_Rep, the same struct that service chat replies decode into
            // and that withServiceChatLst stores.
            NetUtil.SendGameRequest<UserChat_Rep>(Message_First_CMD.CMD_CUSTOMER_SERVICE_CHAT_REQ, data);
        }

        /// <summary>
        /// 联系客服列表请求
        /// </summary>
        public static void Send_CMD_CUSTOMER_SERVICE_CHATLIST_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_CUSTOMER_SERVICE_CHATLIST_REQ);
        }

        /// <summary>
        /// @GM（联系客服）请求
        /// </summary>
        public static void Send_CMD_UPDATE_CUSTOMER_SERVICE_CHAT_REQ()
        {
            // Also free of payload, like the list requests.
            NetUtil.SendGameRequest(Message_First_CMD.CMD_UPDATE_CUSTOMER_SERVICE_CHAT_REQ);
        }
    }
}
