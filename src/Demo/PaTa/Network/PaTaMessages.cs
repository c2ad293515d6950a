using System.Runtime.InteropServices;

namespace Demo.PaTa.Network
{
    /// <summary>
    /// One level's config (GET_PATA_CONFIG_ARRAY_RESPONSE, one per level 1..20). fishTask and
    /// award are item lists in the text form ArrayUtil.GetItemList reads: fishTask's first entry
    /// is the task fish (itemId = fish type, -1 for any fish) and the number to catch; award lists
    /// the boxes' rewards.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct PaTaConfigArray
    {
        public int levelId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string fishTask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string award;
    }

    /// <summary>
    /// The picked award (SELECT_AWARD_RESPONSE). A struct: BiBeiPanel.init takes `new AwardItem()`
    /// as a default parameter value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct AwardItem
    {
        public int itemId;
        public int itemNum;
    }

    /// <summary>
    /// Double-up result (BIBEI_RESPONSE): the two dice and the multiple the award is multiplied by
    /// (0 when the guess was wrong).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BetResponse
    {
        public int shaizi1;
        public int shaizi2;
        public int curMulti;
    }
}
