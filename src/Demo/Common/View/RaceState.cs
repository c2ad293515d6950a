namespace Demo.Common.View
{
    /// <summary>
    /// 比赛场 (对抗赛) 一局的状态.
    /// </summary>
    public enum RaceState
    {
        normal = 0,     //比赛中
        finished = 1,   //已结束
    }

    /// <summary>
    /// 大奖赛一局的状态.
    /// </summary>
    public enum DaJiangState
    {
        normal = 0,
        finished = 1,
    }

    /// <summary>
    /// 对抗场 (弹头赛) 一局的状态.
    /// </summary>
    public enum Pk2DanTouState
    {
        normal = 0,
        finished = 1,
    }
}
