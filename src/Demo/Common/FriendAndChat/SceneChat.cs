using System.Runtime.InteropServices;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 场景聊天请求 (CMD_CHAT_SCENE_REQ). sceneType 0 global, 1 room. Size is 4 + 100 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SceneChat
    {
        public int sceneType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string chatMsg;
    }

    /// <summary>
    /// 私聊请求 (CMD_CHAT_PERSONAL_REQ); the server answers both players with PerSonalChat_Rep.
    /// Size is 4 + 100 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct PerSonalChat
    {
        public uint userId;             // 私聊目标
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string chatMsg;
    }

    /// <summary>
    /// 联系客服消息: sent with CMD_CUSTOMER_SERVICE_CHAT_REQ and received in
    /// CMD_CUSTOMER_SERVICE_CHATLIST_REP / CMD_BACKSTAGE_SERVICE_CHAT_REP. createTime is unix
    /// seconds. Size is 4 + 8 + 100 = 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserChat_Rep
    {
        public uint userid;             // 发送者, 玩家自己或客服
        public long createTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string chatMsg;
    }

    /// <summary>
    /// Scene kinds of SceneChat / SceneChat_Rep.sceneType.
    /// </summary>
    public class ChatScene_Sticky
    {
        public enum Type : byte
        {
            GLOBAL = 0,     // 全服
            ROOM = 1,       // 房间
        }
    }
}
