namespace Demo.Common.View
{
    /// <summary>
    /// State of one race room match.
    /// </summary>
    public enum RaceState
    {
        normal = 0,     //racing
        finished = 1,   //finished
    }

    /// <summary>
    /// State of one big prize match.
    /// </summary>
    public enum DaJiangState
    {
        normal = 0,
        finished = 1,
    }

    /// <summary>
    /// State of one head-to-head match.
    /// </summary>
    public enum Pk2DanTouState
    {
        normal = 0,
        finished = 1,
    }
}
