using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// One tier of the bonus-fish (jackpot) draw: it can be drawn after catching needCaijinFishNum
    /// bonus fish.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinConfig
    {
        public int caijinType;          //Tier
        public int needCaijinFishNum;   //Bonus fish needed
        public long needCaijinGold;     //Bonus gold needed
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string name;             //Tier name
    }

    /// <summary>
    /// One prize of the draw.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinDetail
    {
        public int prizeId;     //Prize id
        public int caijinType;  //Its tier
        public int itemId;      //Item id
        public long itemNum;    //Item count
    }

    /// <summary>
    /// A player's bonus-fish progress: bonus fish caught, the number needed and the bonus gold
    /// saved up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinUserInfo
    {
        public long CaijinFishGold;
        public int curCaijinFishNum;
        public int needCaijinFishNum;
    }
}
