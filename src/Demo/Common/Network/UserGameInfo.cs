using System;
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 桌上一个玩家的游戏数据 (捕鱼 200/201, 龙宫 同样的消息). seatId 0..3, -1 表示没有座位.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserGameInfo
    {
        public UInt32 userId;   //玩家ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;     //玩家昵称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string title;    //玩家称号
        public int titleId;     //称号ID
        public UInt32 headImg;  //头像ID
        public long gold;       //金币
        public long Diamond;    //钻石
        public long score;      //积分
        public int seatId;      //座位ID
        public int vipLevel;    //VIP等级
    }

    /// <summary>
    /// 502 玩家的实时金币和钻石 (也可能是别人的).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserRunTimeInfo
    {
        public UInt32 userId;
        public long gold;
        public long zuanShi;
    }

    /// <summary>
    /// 桌子的密码锁状态, state 1 为上锁.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableLockState
    {
        public int tableId;
        public int state;
    }

    /// <summary>
    /// 设置桌子密码 (17) / 凭密码进桌 (19).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableLockPassword
    {
        public int tableId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string password;
    }
}
