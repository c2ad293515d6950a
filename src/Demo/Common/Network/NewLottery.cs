using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// CMD_LOTTERY_NEW body: a new lottery round, with its pool and the seconds until the draw.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewLottery
    {
        public int lotteryId;
        public long poolGold;
        public int remainSec;
    }
}
