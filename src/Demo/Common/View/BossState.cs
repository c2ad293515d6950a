namespace Demo.Common.View
{
    /// <summary>
    /// States of the mechanical boss, in order (JiXieBossPanel compares them): no boss, cannot be
    /// attacked, can be attacked, gone.
    /// </summary>
    public enum BossState
    {
        bossNotFound = 0,
        bossCannotAttack = 1,
        bossNormal = 2,
        bossDisappear = 3,
    }
}
