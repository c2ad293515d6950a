namespace Demo.Common.View
{
    /// <summary>
    /// The hall panel HallController opens when the hall scene starts (HallController.needShowPanel).
    /// </summary>
    public enum ShowPanel
    {
        ShowPanel_None = 0,
        ShowPanel_Guest,
        ShowPanel_Login,
        ShowPanel_Main,
        ShowPanel_JingDian,
        ShowPanel_JingJiChang,
        ShowPanel_JJC8Ren,
        ShowPanel_Pk2DanTou,
        ShowPanel_DaJiangSai,
        ShowPanel_SmallGame,
        ShowPanel_LongGong
    }
}
