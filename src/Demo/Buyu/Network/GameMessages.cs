using System;
using System.Runtime.InteropServices;

namespace Demo.Buyu.Network
{
    /// <summary>
    /// 207 服务器推送一条鱼. time 是服务器时钟(100ns tick)上鱼出发的时刻, pathId 是客户端轨迹文件中的轨迹号.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSSendFish
    {
        public int id;              //鱼ID
        public int type;            //鱼类型
        public long time;           //出鱼时间
        public int pathId;          //轨迹ID
        public float pathOffsetX;   //轨迹偏移
        public float pathOffsetY;
        public float pathOffsetZ;
        public float pathDelay;     //延时(秒)
        public int item;            //携带道具
        public int pathType;        //轨迹类型
    }

    /// <summary>
    /// 214 客户端开火请求. rotation 是服务器坐标系的弧度.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDCFire
    {
        public float rotation;  //角度(弧度)
        public long time;       //开火时间
        public int bulletId;    //子弹ID
    }

    /// <summary>
    /// 271 客户端报告自己的子弹打中了一条鱼; 服务器决定是否捕获 (捕获时推 219).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDCFishCollision
    {
        public int bulletId;    //子弹ID (开火请求里的ID)
        public int fishId;      //鱼ID
    }

    /// <summary>
    /// 216 服务器广播玩家开火.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSSendBullet
    {
        public UInt32 userId;       //玩家ID
        public int id;              //子弹ID
        public int bulletType;      //炮弹类型(倍数下标)
        public float rotation;      //角度(弧度)
        public long time;           //开火时间
        public long userScore;      //玩家金币
        public long userJifen;      //玩家积分
        public int leaveBulletCount;//剩余子弹
    }

    /// <summary>
    /// 捕获一条鱼时的掉落.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CatchFishDrop
    {
        public int dropId;      //掉落物品ID
        public int dropCount;   //掉落数量
    }

    /// <summary>
    /// 捕获的一条鱼, 最多 MaxDrops 个掉落 (dropId 0 表示空位).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CatchFish
    {
        public const int MaxDrops = 5;

        public int fishId;      //鱼ID
        public int fishType;    //鱼类型
        public long catchGold;  //获得金币
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxDrops)]
        public CatchFishDrop[] drops;
    }

    /// <summary>
    /// 219 服务器推送一次捕获. 只有前 count 条 fishes 有效.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSCatchFishGroup
    {
        public const int MaxFishes = 30;

        public UInt32 userId;       //玩家ID
        public int count;           //鱼数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxFishes)]
        public CatchFish[] fishes;
        public long userScore;      //玩家金币
        public long userDiamond;    //玩家钻石
    }

    /// <summary>
    /// 213 服务器推送玩家炮弹类型(倍数下标). isLock 表示该倍数尚未解锁.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSChangeCannonBullet
    {
        public UInt32 userId;
        public int bulletType;
        public bool isLock;
    }

    /// <summary>
    /// 261/262/263/266 玩家炮台皮肤.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserSkin
    {
        public UInt32 userId;
        public int skinId;
    }

    /// <summary>
    /// 222/224 锁定鱼. fishId -1 表示没有可锁定的鱼; lockType 103/104 为狂暴锁定.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LockFish
    {
        public UInt32 userId;
        public int fishId;
        public int lockType;
    }

    /// <summary>
    /// 247 请求 / 246 推送 弹头打鱼.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DanTouCatchFish
    {
        public UInt32 userId;
        public int fishId;
        public int dantouType;
    }

    /// <summary>
    /// 239 技能捕鱼: type 1 炸弹, 2/3 闪电链, 4 弹头. catchFishes 的空位填 -1 (客户端遍历整个数组).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SkillCatchFishList
    {
        public const int MaxFishes = 30;

        public int type;
        public int fishId;          //主鱼
        public long totalGold;      //总金币
        public int dantouMul;       //弹头倍数
        public int count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxFishes)]
        public int[] catchFishes;
    }

    /// <summary>
    /// 226 全屏冰冻 / 解冻.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSLockScreen
    {
        public bool isLock;
    }

    /// <summary>
    /// 只带玩家ID的消息 (离桌 10/8/19/20, 召唤 238/257).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserMessage
    {
        public UInt32 userId;
    }

    /// <summary>
    /// 220 能量炮开关, energyCannon 1 为开.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReportChangeEnergyCannon
    {
        public UInt32 userId;
        public int energyCannon;
    }

    /// <summary>
    /// 250 改变一条鱼 (机械boss的小怪变大), lostGold 为玩家失去的金币.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChangeFish
    {
        public UInt32 userId;
        public int fishId;
        public long lostGold;
    }

    /// <summary>
    /// 251 金虱妖补助, 一人一条.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FishAddGold
    {
        public UInt32 userId;
        public long gold;
    }

    /// <summary>
    /// 225 鱼出现公告, fishMsg 为 "名字|倍数|奖励".
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FishAppear
    {
        public int fishType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string fishMsg;
    }

    /// <summary>
    /// 260 其他玩家彩金抽奖结果.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinChoujiang_OtherUser
    {
        public UInt32 userId;
        public int prizeId;
        public int delaySeconds;
    }

    /// <summary>
    /// 202 进入房间配置: 各炮弹类型的倍数表, 场次底分, 距上次浪潮的秒数 (小于0 表示不出浪潮).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct EnterGameConfig
    {
        public const int MaxCannons = 30;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxCannons)]
        public int[] cannons;
        public int baseGold;
        public float wavePastTime;
    }
}
