using System.Runtime.InteropServices;

namespace Demo.NiuNiu.Network
{
    /// <summary>
    /// 押注 (BET_REQUEST / BET_RESPONSE). userId carries the bet area (site 2..5), not a user id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NNUserBet
    {
        public int userId;          //座位号 2..5
        public long betGold;        //押注金额
    }

    /// <summary>
    /// 某座位的押注总额 (GET_ALL_BET_GOLD_ARRAY_RESPONSE, one per area). userId is the site 2..5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SysUserBet
    {
        public int userId;          //座位号 2..5
        public long betGold;        //该座位所有玩家押注总额
    }

    /// <summary>
    /// 一个座位的五张牌和牌型 (REPORT_SEND_POKER_ARRAY, one per site). userId is the site: 1 the
    /// banker, 2..5 the four bet areas. pokerType is the hand type 1..14 (NiuNiuData).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SysUserPokers
    {
        public int userId;          //座位号 1庄家 2..5闲家
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] pokers;        //牌值(精灵名)
        public int pokerType;       //牌型 1..14
    }

    /// <summary>
    /// 发牌后每个闲家座位的胜负 (REPORT_SELF_POKER_RESULT_ARRAY, exactly one per area 2..5).
    /// isWinLost 0 = the banker wins the area, 1 = the area wins; winGold is the local player's
    /// gain (negative for a loss) on that area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SelfBetResult
    {
        public int betUserId;       //座位号 2..5
        public int isWinLost;       //0庄赢 1闲赢
        public int multiple;        //倍数
        public long winGold;        //我在该座位的输赢
    }

    /// <summary>
    /// 本局结算 (REPROT_COUNT_RESULT). myGold is the local player's balance after the round.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameWinLostResult
    {
        public long myBetGold;      //本局押注
        public long myWinGold;      //本局输赢
        public long myGold;         //结算后金币
    }

    /// <summary>
    /// 一局的走势 (GET_GAME_RECORD_RESPONSE, one per round, oldest first): for the four areas
    /// 2..5, 1 if the area beat the banker, else 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameWinLostRecord
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] isWinLost;
    }
}
