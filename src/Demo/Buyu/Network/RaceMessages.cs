using System;
using System.Runtime.InteropServices;

namespace Demo.Buyu.Network
{
    /// <summary>
    /// 比赛场(对抗赛) 4 比赛基本信息.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SManRenRaceInfo
    {
        public long signUpGold;         //报名费
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string name;             //比赛名称
        public int peopleNum;           //满多少人开赛
        public int limitBulletCount;    //每人子弹数
    }

    /// <summary>
    /// 比赛场 6 奖励列表, 名次 rankBegin..rankEnd 得 itemNum 个 itemId.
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
    /// 比赛剩余秒数 (比赛场 21, 对抗场 27).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SLeaveTime
    {
        public int seconds;
    }

    /// <summary>
    /// 排行榜一行 (比赛场 23, 对抗场 29), 按名次排好.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRaceRank
    {
        public UInt32 userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        public int leaveBulletCount;    //剩余子弹
        public long raceGold;           //比赛得分
    }

    /// <summary>
    /// 比赛结果 (比赛场 24, 对抗场 30), 一人一条.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SReportRaceResult
    {
        public int rank;
        public UInt32 userId;
        public long raceGold;
        public int itemId;      //奖励物品
        public long itemNum;    //奖励数量
    }

    /// <summary>
    /// 对抗场 4 比赛信息. startTime/endTime 是当天开放时间 "HH:mm".
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RaceInfo
    {
        public int bulletCount;     //子弹数
        public int totalTime;       //比赛时长(秒)
        public int maxTableId;      //桌子数
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string startTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string endTime;
    }

    /// <summary>
    /// 对抗场 6 奖励: 名次 rank 得 itemNum 个 itemId.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RaceReward
    {
        public int rank;
        public int itemId;
        public long itemNum;
    }

    /// <summary>
    /// 对抗场 坐在比赛桌上的玩家 (8 列表, 11/14 进出). status 1 为已准备.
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
    /// 对抗场 23 玩家准备状态, status 1 为已准备.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserReadyStatus
    {
        public UInt32 userId;
        public int status;
    }
}
