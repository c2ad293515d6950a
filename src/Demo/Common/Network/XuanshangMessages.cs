using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// CMD_XUANSHANG_MULTI_START (game sec 268): a bounty for the table. Requir lists the fish to
    /// catch as "fishType:num|..."; LimitSec is the time allowed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XuanshangConfigStart
    {
        public int XuanshangId;
        public int LimitSec;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string Requir;
    }

    /// <summary>
    /// CMD_XUANSHANG_MULTI_UPDATE (game sec 270): the progress of userId ("fishType:num|..." in
    /// detail) and the table's top four (user id 0 = empty place) with their fish counts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XuanshangUpdate
    {
        public uint userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string detail;
        public uint userId_1;
        public int fishNum_1;
        public uint userId_2;
        public int fishNum_2;
        public uint userId_3;
        public int fishNum_3;
        public uint userId_4;
        public int fishNum_4;
    }

    /// <summary>
    /// CMD_XUANSHANG_MULTI_END (game sec 269): userId finished the bounty and won itemNum of
    /// itemId.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XuanshangEnd
    {
        public uint userId;
        public int itemId;
        public long itemNum;
    }
}
