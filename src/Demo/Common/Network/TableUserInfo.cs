using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// One user at a table (SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE, second command 111, one per
    /// seated user).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableUserInfo
    {
        public uint userId;
        public int tableId;
        public int seatId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        public int vipLevel;
    }
}
