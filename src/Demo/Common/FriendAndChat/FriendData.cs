/*
 * Defines three friend list kinds and a fixed-layout friend action record marshalled byte-packed
 * with Unicode strings. FriendsAction has no padding between fields. Its two strings take fixed
 * slots of 20 and 25 UTF-16 units, and each slot includes the terminator, so a nickname longer
 * than 19 characters or a message longer than 24 is truncated when marshalled.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.FriendAndChat
{
    public enum FriendType
    {
        FriendListBtn,
        FriendRequestBtn,
        BlacklistBtn
    }
    
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FriendsAction
    {
        public bool isSuccessed;            // 行为是否成功
        public int actionType;              // 对应操作行为
        public uint targetUserId;           // 操作行为的目标用户
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string targetNick;           // 目标用户的昵称(暂时废弃)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string msg;                  // 错误,提示信息
        public long exp;                    // 用户积分(修改成富甲 VIP 等级)
        public int headImg;                 // 用户头像图片编号
        public int vipLevel;                // 好友的VIP等级
        public int titleId;                 // 好友称号ID
        public int onlineStatus;            // 在线状态 0 离线 1 在线
    }
}
