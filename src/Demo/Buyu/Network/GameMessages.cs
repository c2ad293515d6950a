using System;
using System.Runtime.InteropServices;

namespace Demo.Buyu.Network
{
    /// <summary>
    /// 207 server pushes one fish. time is when the fish starts on the server clock (100ns ticks),
    /// pathId is the path id in the client's path table.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSSendFish
    {
        public int id;              //fish ID
        public int type;            //fish type
        public long time;           //spawn time
        public int pathId;          //path ID
        public float pathOffsetX;   //path offset
        public float pathOffsetY;
        public float pathOffsetZ;
        public float pathDelay;     //delay (seconds)
        public int item;            //item carried
        public int pathType;        //path type
    }

    /// <summary>
    /// 214 client fire request. rotation is in radians in server coordinates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDCFire
    {
        public float rotation;  //angle (radians)
        public long time;       //fire time
        public int bulletId;    //bullet ID
    }

    /// <summary>
    /// 271 client reports its bullet hit a fish; the server decides on a catch (pushing 219 if so).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDCFishCollision
    {
        public int bulletId;    //bullet ID (the ID in the fire request)
        public int fishId;      //fish ID
    }

    /// <summary>
    /// 216 server broadcasts a player's shot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSSendBullet
    {
        public UInt32 userId;       //player ID
        public int id;              //bullet ID
        public int bulletType;      //bullet type (multiple index)
        public float rotation;      //angle (radians)
        public long time;           //fire time
        public long userScore;      //player coins
        public long userJifen;      //player points
        public int leaveBulletCount;//bullets left
    }

    /// <summary>
    /// A drop from catching a fish.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CatchFishDrop
    {
        public int dropId;      //dropped item ID
        public int dropCount;   //drop count
    }

    /// <summary>
    /// One caught fish, with up to MaxDrops drops (dropId 0 is an empty slot).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CatchFish
    {
        public const int MaxDrops = 5;

        public int fishId;      //fish ID
        public int fishType;    //fish type
        public long catchGold;  //coins won
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxDrops)]
        public CatchFishDrop[] drops;
    }

    /// <summary>
    /// 219 server pushes a catch. Only the first count entries of fishes are valid.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSCatchFishGroup
    {
        public const int MaxFishes = 30;

        public UInt32 userId;       //player ID
        public int count;           //fish count
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxFishes)]
        public CatchFish[] fishes;
        public long userScore;      //player coins
        public long userDiamond;    //player diamonds
    }

    /// <summary>
    /// 213 server pushes a player's bullet type (multiple index). isLock means that multiple is
    /// not unlocked yet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSChangeCannonBullet
    {
        public UInt32 userId;
        public int bulletType;
        public bool isLock;
    }

    /// <summary>
    /// 261/262/263/266 player cannon skin.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserSkin
    {
        public UInt32 userId;
        public int skinId;
    }

    /// <summary>
    /// 222/224 lock a fish. fishId -1 means no fish to lock; lockType 103/104 is a frenzy lock.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LockFish
    {
        public UInt32 userId;
        public int fishId;
        public int lockType;
    }

    /// <summary>
    /// 247 request / 246 push: a warhead hits a fish.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DanTouCatchFish
    {
        public UInt32 userId;
        public int fishId;
        public int dantouType;
    }

    /// <summary>
    /// 239 skill catch: type 1 bomb, 2/3 chain lightning, 4 warhead. Empty slots in catchFishes
    /// hold -1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SkillCatchFishList
    {
        public const int MaxFishes = 30;

        public int type;
        public int fishId;          //main fish
        public long totalGold;      //total coins
        public int dantouMul;       //warhead multiple
        public int count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxFishes)]
        public int[] catchFishes;
    }

    /// <summary>
    /// 226 full-screen freeze / unfreeze.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSLockScreen
    {
        public bool isLock;
    }

    /// <summary>
    /// A message with only a player ID (leave table 10/8/19/20, summon 238/257).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserMessage
    {
        public UInt32 userId;
    }

    /// <summary>
    /// 220 energy cannon on/off, energyCannon 1 is on.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReportChangeEnergyCannon
    {
        public UInt32 userId;
        public int energyCannon;
    }

    /// <summary>
    /// 250 change a fish (a mechanical boss minion grows), lostGold is the coins the player lost.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChangeFish
    {
        public UInt32 userId;
        public int fishId;
        public long lostGold;
    }

    /// <summary>
    /// 251 golden piranha bonus, one per player.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FishAddGold
    {
        public UInt32 userId;
        public long gold;
    }

    /// <summary>
    /// 225 fish appearance notice, fishMsg is "name|multiple|reward".
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FishAppear
    {
        public int fishType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string fishMsg;
    }

    /// <summary>
    /// 260 another player's bonus-fish draw result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinChoujiang_OtherUser
    {
        public UInt32 userId;
        public int prizeId;
        public int delaySeconds;
    }

    /// <summary>
    /// 202 room entry settings: multiple of each bullet type, room base score, seconds since the
    /// last wave (below 0 means no wave).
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
