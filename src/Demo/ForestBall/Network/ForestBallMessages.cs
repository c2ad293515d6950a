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
    /// Draw result (REPORT_SEND_RESULT): colorType 0 red, 1 yellow, 2 green, 3 all colors (big
    /// three); animalType 0 lion, 1 panda, 2 monkey, 3 rabbit, 4 all animals (big four); zxhType
    /// 0 banker, 1 player, 2 tie; isNormal 1 for a plain result, 0 for big three/big four.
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
    /// A bet (BET_REQUEST, BET_RESPONSE, and one per spot in GET_ALL_BET_GOLD_ARRAY_RESPONSE).
    /// An animal spot is colorType 0..2 with animalType 0..3; the banker/player/tie spots are
    /// colorType 9 with animalType = zxhType 0..2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SLWHUserBet
    {
        public int colorType;
        public int animalType;
        public long betGold;
    }

    /// <summary>
    /// One player's settlement (REPROT_COUNT_RESULT, the round's winners first): userGold is the
    /// balance after the round.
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
    /// Trend (GET_GAME_RECORD_RESPONSE, oldest first): one round's result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameResultLog
    {
        public int colorType;
        public int animalType;
        public int zxhType;
    }
}
