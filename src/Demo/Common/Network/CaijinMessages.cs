using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 奖金鱼 (彩金) 抽奖的一档: 打够 needCaijinFishNum 条奖金鱼后可以抽这一档.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinConfig
    {
        public int caijinType;          //档次
        public int needCaijinFishNum;   //需要的奖金鱼数
        public long needCaijinGold;     //需要的奖金
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string name;             //档次名称
    }

    /// <summary>
    /// 抽奖的一个奖品.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinDetail
    {
        public int prizeId;     //奖品ID
        public int caijinType;  //所属档次
        public int itemId;      //道具ID
        public long itemNum;    //道具数量
    }

    /// <summary>
    /// 玩家的奖金鱼进度: 已打的奖金鱼数、需要的数和累计的奖金.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinUserInfo
    {
        public long CaijinFishGold;
        public int curCaijinFishNum;
        public int needCaijinFishNum;
    }
}
