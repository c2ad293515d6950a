using System.Runtime.InteropServices;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// Scene chat request (CMD_CHAT_SCENE_REQ). sceneType 0 global, 1 room. Size is 4 + 100 = 104
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SceneChat
    {
        public int sceneType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string chatMsg;
    }

    /// <summary>
    /// Private chat request (CMD_CHAT_PERSONAL_REQ); the server answers both players with
    /// PerSonalChat_Rep. Size is 4 + 100 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct PerSonalChat
    {
        public uint userId;             // private chat target
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string chatMsg;
    }

    /// <summary>
    /// Customer service message: sent with CMD_CUSTOMER_SERVICE_CHAT_REQ and received in
    /// CMD_CUSTOMER_SERVICE_CHATLIST_REP / CMD_BACKSTAGE_SERVICE_CHAT_REP. createTime is unix
    /// seconds. Size is 4 + 8 + 100 = 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserChat_Rep
    {
        public uint userid;             // sender, the player or customer service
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
            GLOBAL = 0,     // whole server
            ROOM = 1,       // room
        }
    }
}
