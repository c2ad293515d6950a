/*
 * Builds and sends requests scoped to the current game over the shared socket. Each public method
 * picks a fixed secondary command number, fills a message object if the request has one, and
 * passes them to one of two private SendGameRequest overloads. Those overloads take the primary
 * command from the current game's id and build a package head from both commands. They serialize
 * the full packet through NetUtil and push it through GlobalSocket, logging whether the send
 * succeeded.
 */
using System;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
using UnityEngine.SceneManagement;

/*
 * 通用发送请求
 * 
 */
public class GameCommonRequestSender
{
    

    /// <summary>
    /// Overload for requests with a body; msg of type T is serialized after the head into one byte
    /// array.
    /// </summary>
    private static void SendGameRequest<T>(uint secCmd,T msg)
    {
        // Because the active game's id is the primary command, the same secondary number reaches
        // whichever game is current when the call runs.
        int firstCmd = Demo.Common.Model.Game.GetOne().GetGameId();

        PackageHead packageHead = NetUtil.GetPackageHead(
         (uint)firstCmd, secCmd);

       byte[]  sedbyte = NetUtil.GetFullPackageMsgBytes<T>(packageHead, msg);
        // The bool from sendBytes is only logged, so callers never learn whether the send failed.
        bool is_send=GlobalSocket.GetInstance(false).sendBytes(sedbyte);

        DebugLog.Info(" first cmd "+firstCmd);
        DebugLog.Info(" common sender with data " + secCmd + " " + is_send);
    }

    /// <summary>
    /// Overload for commands that carry only the head and no body.
    /// </summary>
    private static void SendGameRequest(uint secCmd)
    {
        int firstCmd = Demo.Common.Model.Game.GetOne().GetGameId();

        PackageHead packageHead = NetUtil.GetPackageHead(
         (uint)firstCmd, secCmd);

        byte[] sedbyte = NetUtil.GetFullPackageMsgBytes(packageHead);
        bool is_send = GlobalSocket.GetInstance(false).sendBytes(sedbyte);

        DebugLog.Info(" first cmd " + firstCmd);
        DebugLog.Info(" common sender  " + secCmd + " " + is_send);
    }

     /**
        通用离开游戏
    */
	public static void SendLeaveGameRequest()
	{
        uint secCmd = 1u;
        SendGameRequest(secCmd);
	}
    /**
        通过uid 获取用户信息
    */
    public static void SendSELECT_USER_TABLE_ALLUSERS_ARRAY(uint uid)
    {
        uint secCmd = 110u;
        // The uid alone is the whole body, serialized as UInt32.
        SendGameRequest<UInt32>(secCmd, uid); 
    }

    /**
       踢默认场
   */
    public static void SendGM_KICK_ENTER_GAME_REQUEST(KickEnterUser data)
    {
        uint secCmd = 112u;
        SendGameRequest<KickEnterUser>(secCmd, data);
    }

    /*
     * 请求获取该游戏的桌子信息列表
     */
    public static void Request_GET_TABLE_INFO_ARRAY_REQUEST()
    {
        uint secCmd = 3u;
        SendGameRequest(secCmd);
    }

    /*
     * 请求进入牌桌
     */
    public static void Request_ENTER_GAME_TABLE_REQUEST(int tableId)
    {
        GameTableRequest request = new GameTableRequest();
        request.tableId = tableId;
        request.seatId = -1;    // 没有座位
        uint secCmd = 5u;
        SendGameRequest<GameTableRequest>(secCmd, request);
    }

    /*
      * 请求离开牌桌
      */
    public static void Request_LEAVE_GAME_TABLE_REQUEST()
    {
        uint secCmd = 8u;
        SendGameRequest(secCmd);
    }

    /// <summary>
    /// Sends secondary command 6, while the general leave-table request sends 8.
    /// </summary>
    public static void Request_DaJiang_LEAVE_GAME_TABLE_REQUEST()
    {
        uint secCmd = 6u;
        SendGameRequest(secCmd);
    }

    /*
      * 请求获取该游戏的桌子密码状态列表
      */
    public static void Request_GET_TABLE_LOCK_STATE_ARRAY_REQUEST()
    {
        uint secCmd = 12u;
        SendGameRequest(secCmd);
    }

     /*
      * 开启关闭牌桌锁状态请求
      */
    public static void Request_SEND_TABLE_START_LOCK_REQUEST(int tableId, int status)
    {
        TableLockState request = new TableLockState();
        request.tableId = tableId;
        request.state = status;
        uint secCmd = 15u;
        SendGameRequest<TableLockState>(secCmd, request);
    }

    /*
     * 配置牌桌密码
     */
    public static void Request_CREATE_TABLE_PASSWORD_REQUEST(int tableId, string pwd)
    {
        // This method and the next build the same TableLockPassword shape; only the command
        // number, 17 here and 19 below, tells setting a password apart from entering with one.
        TableLockPassword request = new TableLockPassword();
        request.tableId = tableId;
        request.password = pwd;
        uint secCmd = 17u;
        SendGameRequest<TableLockPassword>(secCmd, request);
    }
    /*
     * 请求使用密码进入牌桌
     */
    public static void Request_ENTER_GAME_TABLE_WITH_PASS_REQUEST(int tableId, string pwd)
    {
        TableLockPassword request = new TableLockPassword();
        request.tableId = tableId;
        request.password = pwd;
        uint secCmd = 19u;
        SendGameRequest<TableLockPassword>(secCmd, request);
    }
}
