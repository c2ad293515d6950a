using System;
using System.Runtime.InteropServices;

namespace Demo.ForestBall.Network
{
    /// <summary>
    /// One value of the round's data (GET_INIT_GAMEDATE_REP, REPORT_STRAT_BET), stored by dateType
    /// in ForestBallController.dicGameData. The dateType numbers are the GAMEDATA_* constants of
    /// ForestBallController: the phase, the seconds left in it, and the odds of every bet spot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameData
    {
        public int dateType;
        public long data;
    }

    /// <summary>
    /// 开奖结果 (REPORT_SEND_RESULT): colorType 0 red, 1 yellow, 2 green, 3 all colors (大三元);
    /// animalType 0 lion, 1 panda, 2 monkey, 3 rabbit, 4 all animals (大四喜); zxhType 0 庄,
    /// 1 闲, 2 和; isNormal 1 for a plain result, 0 for 大三元/大四喜.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameResult
    {
        public int colorType;
        public int animalType;
        public int zxhType;
        public int isNormal;
    }

    /// <summary>
    /// 押注 (BET_REQUEST, BET_RESPONSE, and one per spot in GET_ALL_BET_GOLD_ARRAY_RESPONSE).
    /// An animal spot is colorType 0..2 with animalType 0..3; the 庄/闲/和 spots are colorType 9
    /// with animalType = zxhType 0..2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SLWHUserBet
    {
        public int colorType;
        public int animalType;
        public long betGold;
    }

    /// <summary>
    /// 一个玩家的结算 (REPROT_COUNT_RESULT, the round's winners first): userGold is the balance
    /// after the round.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameUserResult
    {
        public uint userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String nick;
        public long betGold;
        public long winGold;
        public long userGold;
    }

    /// <summary>
    /// 走势 (GET_GAME_RECORD_RESPONSE, oldest first): one round's result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameResultLog
    {
        public int colorType;
        public int animalType;
        public int zxhType;
    }
}
