/*
 * Builds and sends the tower game's requests through NetUtil.SendGameRequest, casting each
 * MessageType to its uint command number. Two private helpers cover requests with a message body
 * and without one. Replies come back through Proc.Handle.
 */
using Demo.Lib;
using Demo.Common.Network;
using UnityEngine;

namespace Demo.PaTa.Network
{
    /// <summary>
    /// 通讯包发送工具类
    /// </summary>
    public class RequestSender : Singleton<RequestSender>
    {
        public RequestSender()
        {

        }

        //===============私有=================

        /// <summary>
        /// 发送游戏内请求，带消息体，不带用户ID
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="secCmd"></param>
        /// <param name="msg"></param>
        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest((uint)secCmd, msg);
        }

        /// <summary>
        /// 发送游戏内请求，不带消息体，不带用户ID
        /// </summary>
        /// <param name="secCmd"></param>
        private static void SendGameRequest(MessageType secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }

        //===============公共操作=================

        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest account = new GameTableRequest();

            account.seatId = -1;
            account.tableId = -1;
            // A success reply makes Proc load the SmallGame scene.
            SendGameRequest<GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, account);
        }

        /// <summary>
        /// 请求退出桌游子
        /// </summary>
        public void Send_LEAVE_GAME_TABLE_REQUEST()
        {
            Debug.LogError(" leaveGameFieldReq ");
            // A successful reply clears the game models and returns to the main scene in
            // Proc_LEAVE_GAME_TABLE_RESPONSE.
            SendGameRequest(MessageType.LEAVE_GAME_TABLE_REQUEST);
        }

        public void Send_LEAVE_GAME_SERVER_REQUEST()
        {
            Debug.LogError(" Send_LEAVE_GAME_SERVER_REQUEST leave table就可以， 这个包不用发了");
        }

        public void Send_GET_USER_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_USER_INFO_REQUEST);
        }

        //===============个性化操作=================

        public void Send_GET_PATA_CONFIG_ARRAY_REQUEST()
        {
            SendGameRequest( MessageType.GET_PATA_CONFIG_ARRAY_REQUEST );
        }

        public void Send_START_PATA_REQUEST(int level)
        {
            // The level number is the whole body; a refused start makes Proc roll the level back.
            SendGameRequest<int>(MessageType.START_PATA_REQUEST, level);
        }

        public void Send_SELECT_AWARD_REQUEST()
        {
            // The chosen award arrives in Proc_SELECT_AWARD_RESPONSE and is stored as the current
            // award.
            SendGameRequest(MessageType.SELECT_AWARD_REQUEST);
        }

        public void Send_GET_AWARD_REQUEST()
        {
            SendGameRequest(MessageType.GET_AWARD_REQUEST);
        }

        
        /// <summary>
        /// 比倍
        /// </summary>
        public void Send_BIBEI_REQUEST(int type)
        {
            // type is sent as the body, and the BetResponse reply goes straight to BiBeiPanel.
            SendGameRequest<int>(MessageType.BIBEI_REQUEST,type);
        }

        public void Send_SELECT_DOOR_REQUST()
        {
            // On success the reply's reasonCode is the level that Director moves up to.
            SendGameRequest(MessageType.SELECT_DOOR_REQUST);
        }

        public void Send_USE_ITEM_REQUEST(int itemId)
        {
            SendGameRequest<int>(MessageType.USE_ITEM_REQUEST,itemId);
        }
    }
}
