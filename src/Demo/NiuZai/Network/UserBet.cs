using System.Runtime.InteropServices;

namespace Demo.NiuZai.Network
{
    /// <summary>
    /// 押注 (BET_REQUEST, BET_RESPONSE and, one per area, GET_ALL_BET_GOLD_ARRAY_RESPONSE).
    /// userId carries the bet area 1..8, not a user id: 1 red, 2 tie, 3 blue, 4..8 the hand-type
    /// areas of the winner (高牌/对子, 两对, 三条/顺子/同花, 葫芦, 金刚/同花顺/皇家同花顺).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserBet
    {
        public int userId;          //区域号 1..8
        public long betGold;        //押注金额
    }
}
