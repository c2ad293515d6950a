namespace Demo.Common.Network
{
    /// <summary>
    /// 七日大乐透操作回复, read field by field from the JSON of CMD_ACTIVITY_USER_OPERATION_REP
    /// (SuperLotto7DayModel.GetSuperLotto7DayConfig). isSuccess arrives as "True"/"False" text here.
    /// </summary>
    public struct ActivitySuperLotto7Day
    {
        public int activityType;
        public int activityId;
        public int operationType;       //1 选号, 2 领取金币奖励, 3 领取钻石奖励
        public int curDayIndex;
        public string resultNumber;
        public string reward;
        public bool isSuccess;
        public string reason;
    }

    /// <summary>
    /// 七日大乐透玩家数据, read from the JSON of CMD_ACTIVITY_USERINFO_REP
    /// (SuperLotto7DayModel.SetInfo7DayConfig).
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
