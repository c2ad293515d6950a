using System;
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Game data of one player at a table (fishing 200/201, the same messages in Dragon Palace).
    /// seatId 0..3, -1 for no seat.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserGameInfo
    {
        public UInt32 userId;   //Player id
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;     //Player nickname
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string title;    //Player title
        public int titleId;     //Title id
        public UInt32 headImg;  //Avatar id
        public long gold;       //Gold
        public long Diamond;    //Diamonds
        public long score;      //Points
        public int seatId;      //Seat id
        public int vipLevel;    //VIP level
    }

    /// <summary>
    /// 502: a player's live gold and diamonds (may be another player's).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserRunTimeInfo
    {
        public UInt32 userId;
        public long gold;
        public long zuanShi;
    }

    /// <summary>
    /// A table's password lock state, state 1 for locked.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableLockState
    {
        public int tableId;
        public int state;
    }

    /// <summary>
    /// Set a table password (17) / enter a table with its password (19).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableLockPassword
    {
        public int tableId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string password;
    }
}
