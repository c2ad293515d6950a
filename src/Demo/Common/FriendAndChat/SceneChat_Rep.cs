/*
 * Byte-packed Unicode scene chat line with the sender's id, VIP level, head image and nickname.
 * The nick keeps 19 characters and the message keeps 49.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.FriendAndChat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SceneChat_Rep
    {
        public int sceneType;

        public uint startUserId;

        public int startVipLevel;

        public int startHeadImg;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string startNick;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string chatMsg;
    }
}
