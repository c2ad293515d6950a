using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// One row of the big prize reward table (second part of CMD_BIGRACE_BASEINFO): ranks
    /// rankBegin..rankEnd get itemNum of itemId.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BigRaceBaseInfo2
    {
        public int rankBegin;
        public int rankEnd;
        public int itemId;
        public long itemNum;
    }

    /// <summary>
    /// Result of one big prize round (CMD_BIGRACE_FINISHINFO_REP): the score bonuses (percent),
    /// the round's score, the best score, the rank and its reward; endTime is when prizes are paid
    /// ("yyyy-MM-dd HH:mm").
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BigRaceFinishInfo
    {
        public int baseScore;       //Base score
        public int cannonRate;      //Cannon multiple bonus %
        public int vipRate;         //VIP bonus %
        public int resetRate;       //Replay bonus %
        public int finalScore;      //Final score of the round
        public int maxScore;        //Best score
        public int rank;            //Rank
        public int itemId;          //Rank reward
        public int ItemNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string endTime;
    }
}
