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
        public uint UserId;                 // user id
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;                 // nickname
        public long exp;                    // user experience
        public int headImg;                 // avatar image number
        public int vipLevel;                // VIP level
        public int titleId;                 // title id
        public int onlineStatus;            // online status: 0 offline, 1 online, 2 in a game
    }

    /// <summary>
    /// Server push: a friend action of another player on me (CMD_FRIENDS_ANSWER_REPOTR).
    /// answerType holds a Type value.
    /// Size is 1 + 68 = 69 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FriendsAnswer
    {
        public enum Type : byte
        {
            ADD_FRIENDS = 1,        // got a friend request
            DEL_FRIENDS = 2,        // removed as a friend (also off the blacklist)
            MOVE_TO_BLACK = 3,      // put on the blacklist, removed from friends
            BE_AGREED = 4,          // the other side accepted my request
            BE_REFUSED = 5,         // the other side refused my request
            BE_BLACKLISTED = 6,     // the other side blacklisted me
            UPDATE_FRIENDS = 7,     // friend info updated
        }

        public byte answerType;
        public FriendsCommonStruct Friends;
    }
}
