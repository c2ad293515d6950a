using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// An item id and a count: reward lists, item-use requests and the tower game's task and award
    /// lists.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CommonItemNum
    {
        public int itemId;
        public long itemNum;
    }
}
