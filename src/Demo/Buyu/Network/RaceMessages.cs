using System;
using System.Runtime.InteropServices;

namespace Demo.Buyu.Network
{
    /// <summary>
    /// Race room 4: basic race info.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SManRenRaceInfo
    {
        public long signUpGold;         //entry fee
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string name;             //race name
        public int peopleNum;           //players needed to start
        public int limitBulletCount;    //bullets per player
    }

    /// <summary>
    /// Race room 6 reward list: ranks rankBegin..rankEnd get itemNum of itemId.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRaceReward
    {
        public int rankBegin;
        public int rankEnd;
        public int itemId;
        public long itemNum;
    }

    /// <summary>
    /// Seconds left in the race (race room 21, head-to-head 27).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SLeaveTime
    {
        public int seconds;
    }

    /// <summary>
    /// One ranking row (race room 23, head-to-head 29), sorted by rank.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRaceRank
    {
        public UInt32 userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        public int leaveBulletCount;    //bullets left
        public long raceGold;           //race score
    }

    /// <summary>
    /// Race result (race room 24, head-to-head 30), one per player.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SReportRaceResult
    {
        public int rank;
        public UInt32 userId;
        public long raceGold;
        public int itemId;      //reward item
        public long itemNum;    //reward count
    }

    /// <summary>
    /// Head-to-head 4 race info. startTime/endTime are the day's opening hours "HH:mm".
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RaceInfo
    {
        public int bulletCount;     //bullet count
        public int totalTime;       //race length (seconds)
        public int maxTableId;      //table count
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string startTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string endTime;
    }

    /// <summary>
    /// Head-to-head 6 reward: rank gets itemNum of itemId.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RaceReward
    {
        public int rank;
        public int itemId;
        public long itemNum;
    }

    /// <summary>
    /// Head-to-head: a player seated at a race table (8 list, 11/14 join/leave). status 1 is ready.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct InTableUser
    {
        public UInt32 userId;
        public int tableId;
        public int seatId;
        public int status;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// Head-to-head 23 player ready state, status 1 is ready.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserReadyStatus
    {
        public UInt32 userId;
        public int status;
    }
}
