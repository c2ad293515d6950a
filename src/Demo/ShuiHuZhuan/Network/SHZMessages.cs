using System.Runtime.InteropServices;

namespace Demo.ShuiHuZhuan.Network
{
    /// <summary>
    /// Slot bet (START_SHZ_REQUEST): the stake of one spin.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserSHZBet
    {
        public long betGold;
    }

    /// <summary>
    /// Double-up bet (SHAIZI_YAZHU_REQUEST): betType is a SzTypeEnum value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserSHAIZIBet
    {
        public int betType;
    }

    /// <summary>
    /// Slot result (START_SHZ_RESPONSE): the symbol 0..9 of each of the 15 cells (row by row, five
    /// per row), NextScene &gt; 0 to go on to the bonus game, and the spin's win.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SHZResult
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public int[] GameIcon;
        public int NextScene;
        public long winGold;
    }

    /// <summary>
    /// A winning line (SHZ_LINE_LIST_RESPONSE, one per winning line): lineNo 0..8 and the cell
    /// indices 0..14 on it, -1 for unused entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SingleLine
    {
        public int lineNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] hightLightIndex;
    }

    /// <summary>
    /// Collected win (GAIN_GOLD_RESPONSE): the balance after the win was paid.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GainGold
    {
        public long userGold;
    }

    /// <summary>
    /// Double-up result (SHAIZI_YAZHU_RESPONSE): the two dice, the outcome as a SzTypeEnum value,
    /// the win (0 on a loss) and the multiple 1, 2, 4 or 6.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserShaiZiResult
    {
        public int shaizi1;
        public int shaizi2;
        public int betType;
        public long winGold;
        public int beishu;
    }

    /// <summary>
    /// One bonus game turn (MALI_RESPONSE): the ring's result icon (8 = exit), the turns left, the
    /// stake, the balance, the four middle icons and the bonus won so far.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserMaLiResult
    {
        public int resultIcon;
        public int leaveCount;
        public long betGold;
        public long userGold;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] roolIcons;
        public long totalWinGold;
    }
}
