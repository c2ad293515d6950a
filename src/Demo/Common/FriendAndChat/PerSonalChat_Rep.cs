/*
 * Byte-packed Unicode layout of a chat message between two user ids. Each fixed slot reserves a
 * terminator, so chatMsg keeps 49 characters and reason keeps 29.
 */
using System;
using System.Runtime.InteropServices;

namespace Demo.Common.FriendAndChat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct PerSonalChat_Rep
    {
        public bool isSendOut;
        public long createTime;

        public uint startUserId;

        public uint targetUserId;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public String chatMsg;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String reason;
    }
}
