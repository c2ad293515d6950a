using System.Runtime.InteropServices;

namespace Demo.LongGong.Network
{
    /// <summary>
    /// An item and its count: the body of USE_SKILL_REQUEST / USE_DAODAN_REQUEST, and one reward
    /// entry of UseSkillMsg. itemId 1 gold, 2 pearls, 3 diamonds, 99..102 missiles, else an item.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LongGongItemInfo
    {
        public int itemId;
        public long itemCount;
    }

    /// <summary>
    /// Skill use broadcast (REPORT_USER_USE_ITEM): who used skill itemId 1..4, the rewards (the
    /// first entry's count decides hit or miss; zero counts are unused entries) and the user's
    /// gold and diamonds after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UseSkillMsg
    {
        public uint userId;
        public int itemId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public LongGongItemInfo[] itemInfo;
        public long gold;
        public long zuanshi;
    }

    /// <summary>
    /// Missile use broadcast (REPORT_USER_USE_DAODAN): who fired missile itemId (95 and up) and
    /// the gold it won.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UseDaoDanMsg
    {
        public uint userId;
        public int itemId;
        public long gold;
    }

    /// <summary>
    /// Skill prices (REPORT_SKILL_PRICE): the gold price of skills 1..4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SkillPrice
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public long[] price;
    }
}
