using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 大奖赛奖励表的一行 (CMD_BIGRACE_BASEINFO 的第二部分): 名次 rankBegin..rankEnd 得 itemNum 个 itemId.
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
    /// 大奖赛一局的结算 (CMD_BIGRACE_FINISHINFO_REP): 得分的各项加成 (百分比), 本局得分, 最高分,
    /// 名次和名次奖励; endTime 是发奖时间 ("yyyy-MM-dd HH:mm").
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BigRaceFinishInfo
    {
        public int baseScore;       //基础得分
        public int cannonRate;      //炮倍加成 %
        public int vipRate;         //VIP 加成 %
        public int resetRate;       //重赛加成 %
        public int finalScore;      //本局最终得分
        public int maxScore;        //最高分
        public int rank;            //名次
        public int itemId;          //名次奖励
        public int ItemNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string endTime;
    }
}
