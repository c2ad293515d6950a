namespace Demo.Buyu.Model
{
    /// <summary>
    /// 屏幕格子: 4 列 x 2 行, 每格 480x540, 号码 = 行*4 + 列 + 1 (FishBase.CalcQuYu).
    /// 0 是不用的占位.
    /// </summary>
    public enum QuYuScreen
    {
        None = 0,
        QuYu1 = 1,
        QuYu2 = 2,
        QuYu3 = 3,
        QuYu4 = 4,
        QuYu5 = 5,
        QuYu6 = 6,
        QuYu7 = 7,
        QuYu8 = 8,
    }
}
