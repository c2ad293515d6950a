namespace Demo.Common.Model
{
    /// <summary>
    /// Which arena a player is signed up in (UserInfo.jingJiChangType).
    /// </summary>
    public enum JingJiChangType
    {
        None = 0,
        DuiKang,
        DuiKangLiQuan,
        DaJiang,
        Pk2DanTou
    }
}
