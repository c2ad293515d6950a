namespace Demo.Common.Network
{
    /// <summary>
    /// Reply to a 7-day super lotto operation, read field by field from the JSON of
    /// CMD_ACTIVITY_USER_OPERATION_REP. isSuccess arrives as "True"/"False" text here.
    /// </summary>
    public struct ActivitySuperLotto7Day
    {
        public int activityType;
        public int activityId;
        public int operationType;       //1 pick numbers, 2 claim gold, 3 claim diamonds
        public int curDayIndex;
        public string resultNumber;
        public string reward;
        public bool isSuccess;
        public string reason;
    }

    /// <summary>
    /// A player's 7-day super lotto data, read from the JSON of CMD_ACTIVITY_USERINFO_REP.
    /// </summary>
    public struct DaletouUserInfo
    {
        public int activityType;
        public int id;
        public int curDayIndex;
        public string numbers;
        public bool goldRewardGet;
        public bool zuanshiRewardGet;
        public int remainTimes;
    }
}
