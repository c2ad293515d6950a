namespace Demo.Common.View
{
    /// <summary>
    /// Which page Window_ActivitiesBoardPanel opens on. none opens the first page.
    /// </summary>
    public enum ActivityType
    {
        none = 0,
        bindPhone = 1,
    }
}
