using System.Runtime.InteropServices;

namespace Demo.NiuZai.Network
{
    /// <summary>
    /// Round result (REPROT_COUNT_RESULT). pokerList holds the nine card ids by slot (0-1 red, 2-6
    /// the board, 7-8 blue); winPokerList the slot indices of the winning five (-1 fills the unused
    /// entries); redType/blueType the hand types 1..10 (PokerType); winner 1 red, 2 tie, 3 blue;
    /// winGold the local player's gain and userGold the balance after the round.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NiuzaiCountResult
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public int[] pokerList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public int[] winPokerList;
        public int redType;
        public int blueType;
        public int winner;
        public long winGold;
        public long userGold;
    }
}
