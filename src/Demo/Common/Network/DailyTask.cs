using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Daily task reward claim: sent with only taskId (CMD_DAILYTASK_GETREWARD_REQ) and answered in
    /// the same form (CMD_DAILYTASK_GETREWARD_REP). On success reason holds the reward string
    /// "itemId:num|…" for the gift dialog, on failure the text to show. Size is 4 + 4 + 100 = 108
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskGetRewardRep
    {
        public int taskId;              //Task id
        public bool isSuccess;          //Succeeded or not
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //Reward config or failure reason
    }

    /// <summary>
    /// Daily task activity box claim: sent as CMD_DAILYTASK_HUOYUE_GETREWARD_REQ with the box's
    /// type and its activity points (the box id), answered in the same form. Size is 3×4 + 100 =
    /// 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskGetHuoyueReward
    {
        public int huoyueType;          //Activity type, 1 daily 2 weekly
        public int huoyueduNum;         //Activity points the box needs, i.e. the box id
        public bool isSuccess;          //Succeeded or not
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //Reward config or failure reason
    }

    /// <summary>
    /// Activity box config (CMD_DAILYTASK_HUOYUE_LIST_REP sends an array). requirNum is the box id;
    /// curNum is the player's current points of this type. Size is 4×4 + 100 = 116 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskHuoyueConfig
    {
        public int huoyueType;          //Activity type, 1 daily 2 weekly
        public int requirNum;           //Activity points needed
        public int curNum;              //Current activity points
        public bool alreadyGet;         //Already claimed
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //Reward config "itemId:num|…"
    }

    /// <summary>
    /// Daily task progress push (CMD_DAILYTASK_COMPLETE). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskNewComplete
    {
        public int taskId;              //Task id
        public int completeNum;         //Count done
    }

    /// <summary>
    /// Newbie 7-day task (CMD_TASK_7DAYS_CONFIG_REP sends one per day). status is true once the
    /// day's reward is claimed; taskDate is unix seconds. Size is 5×4 + 100 + 100 + 4 + 8 = 232
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Task7days
    {
        public int taskType;            //Task type
        public int days;                //Day number
        public int daysFromReg;         //Day since registering
        public int requirNum;           //Count required
        public int completeNum;         //Count done
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string description;      //Task description
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string rewardList;       //Reward config "itemId:num|…"
        public bool status;             //Already claimed
        public long taskDate;           //Task date
    }

    /// <summary>
    /// Newbie bounty task (CMD_NEWPLAYERTASK_GETNEXT_REP). taskId 0 means no further task;
    /// limitTime is in seconds, 0 for none. Size is 5×4 + 100 + 100 = 220 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewPlayerTaskConfig2
    {
        public int taskId;              //Task id
        public int taskType;            //Task type
        public int requirNum;           //Count required
        public int needBullet;          //Shows up after this many shots
        public int limitTime;           //Time limit in seconds
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string taskName;         //Task name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //Reward config "itemId:num|…"
    }

    /// <summary>
    /// Task reward claim reply (CMD_TASK_REWARD_DAILY_REP / CMD_TASK_REWARD_NEWPLAYER_REP). Size is
    /// 4 + 4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewPlayerTaskReward
    {
        public int taskId;              //Task id
        public bool result;             //Succeeded or not
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //Message to show
    }
}
