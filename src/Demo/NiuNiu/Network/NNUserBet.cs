using System.Runtime.InteropServices;

namespace Demo.NiuNiu.Network
{
    /// <summary>
    /// A bet (BET_REQUEST / BET_RESPONSE). userId carries the bet area (site 2..5), not a user id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NNUserBet
    {
        public int userId;          //seat 2..5
        public long betGold;        //bet amount
    }

    /// <summary>
    /// A seat's bet total (GET_ALL_BET_GOLD_ARRAY_RESPONSE, one per area). userId is the site 2..5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SysUserBet
    {
        public int userId;          //seat 2..5
        public long betGold;        //all players' bets on the seat
    }

    /// <summary>
    /// A seat's five cards and hand type (REPORT_SEND_POKER_ARRAY, one per site). userId is the
    /// site: 1 the banker, 2..5 the four bet areas. pokerType is the hand type 1..14 (NiuNiuData).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SysUserPokers
    {
        public int userId;          //seat: 1 banker, 2..5 areas
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] pokers;        //card values (sprite names)
        public int pokerType;       //hand type 1..14
    }

    /// <summary>
    /// Each area's result after the deal (REPORT_SELF_POKER_RESULT_ARRAY, exactly one per area
    /// 2..5). isWinLost 0 = the banker wins the area, 1 = the area wins; winGold is the local
    /// player's gain (negative for a loss) on that area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SelfBetResult
    {
        public int betUserId;       //seat 2..5
        public int isWinLost;       //0 banker wins, 1 area wins
        public int multiple;        //multiple
        public long winGold;        //my win or loss on the seat
    }

    /// <summary>
    /// Round result (REPROT_COUNT_RESULT). myGold is the local player's balance after the round.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameWinLostResult
    {
        public long myBetGold;      //my stake this round
        public long myWinGold;      //my win or loss this round
        public long myGold;         //gold after settlement
    }

    /// <summary>
    /// A round's trend (GET_GAME_RECORD_RESPONSE, one per round, oldest first): for the four areas
    /// 2..5, 1 if the area beat the banker, else 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameWinLostRecord
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] isWinLost;
    }
}
