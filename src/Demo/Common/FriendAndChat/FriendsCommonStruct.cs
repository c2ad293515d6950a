using System.Runtime.InteropServices;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// One friend, request or blacklist entry (CMD_FRIENDS_LIST_REP, CMD_FRIENDS_APPLY_LIST_REP and
    /// CMD_FRIENDS_BLACK_LIST_REP send arrays of it). Field order and Pack = 1 fix the layout shared
    /// with the server. Size is 4 + 40 + 8 + 4×4 = 68 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FriendsCommonStruct
    {
        public uint UserId;                 // 用户ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;                 // 昵称
        public long exp;                    // 用户经验
        public int headImg;                 // 头像图片编号
        public int vipLevel;                // VIP等级
        public int titleId;                 // 称号ID
        public int onlineStatus;            // 在线状态 0 离线 1 在线 2 游戏中
    }

    /// <summary>
    /// 服务器推送：另一方对我的好友操作 (CMD_FRIENDS_ANSWER_REPOTR). answerType holds a Type value.
    /// Size is 1 + 68 = 69 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FriendsAnswer
    {
        public enum Type : byte
        {
            ADD_FRIENDS = 1,        // 收到好友申请
            DEL_FRIENDS = 2,        // 被删除好友(也包括移除黑名单)
            MOVE_TO_BLACK = 3,      // 被移入黑名单，从好友中移除
            BE_AGREED = 4,          // 对方同意了我的申请
            BE_REFUSED = 5,         // 对方拒绝了我的申请
            BE_BLACKLISTED = 6,     // 对方把我移黑
            UPDATE_FRIENDS = 7,     // 好友信息更新
        }

        public byte answerType;
        public FriendsCommonStruct Friends;
    }
}
