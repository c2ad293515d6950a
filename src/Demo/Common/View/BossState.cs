namespace Demo.Common.View
{
    /// <summary>
    /// 机械boss的状态, 按先后排列 (JiXieBossPanel 用大小比较): 没有boss, 不能攻击, 可以攻击, 消失.
    /// </summary>
    public enum BossState
    {
        bossNotFound = 0,
        bossCannotAttack = 1,
        bossNormal = 2,
        bossDisappear = 3,
    }
}
