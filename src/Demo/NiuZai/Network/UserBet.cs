using System.Runtime.InteropServices;

namespace Demo.NiuZai.Network
{
    /// <summary>
    /// A bet (BET_REQUEST, BET_RESPONSE and, one per area, GET_ALL_BET_GOLD_ARRAY_RESPONSE).
    /// userId carries the bet area 1..8, not a user id: 1 red, 2 tie, 3 blue, 4..8 the hand-type
    /// areas of the winner (high card/pair, two pairs, three of a kind/straight/flush, full house,
    /// four of a kind/straight flush/royal flush).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserBet
    {
        public int userId;          //area 1..8
        public long betGold;        //bet amount
    }
}
