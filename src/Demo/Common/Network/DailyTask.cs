using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 每日任务领取奖励: sent with only taskId (CMD_DAILYTASK_GETREWARD_REQ) and answered in the same
    /// form (CMD_DAILYTASK_GETREWARD_REP). On success reason holds the reward string
    /// "itemId:num|…" for the gift dialog, on failure the text to show. Size is 4 + 4 + 100 = 108
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskGetRewardRep
    {
        public int taskId;              //任务ID
        public bool isSuccess;          //是否成功
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //奖励配置或失败原因
    }

    /// <summary>
    /// 每日任务领取活跃宝箱: sent as CMD_DAILYTASK_HUOYUE_GETREWARD_REQ with the box's type and its
    /// activity points (the box id), answered in the same form. Size is 3×4 + 100 = 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskGetHuoyueReward
    {
        public int huoyueType;          //活跃类型 1 每日 2 每周
        public int huoyueduNum;         //宝箱所需活跃度, 即宝箱ID
        public bool isSuccess;          //是否成功
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //奖励配置或失败原因
    }

    /// <summary>
    /// 活跃宝箱配置 (CMD_DAILYTASK_HUOYUE_LIST_REP sends an array). requirNum is the box id; curNum
    /// is the player's current points of this type. Size is 4×4 + 100 = 116 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskHuoyueConfig
    {
        public int huoyueType;          //活跃类型 1 每日 2 每周
        public int requirNum;           //所需活跃度
        public int curNum;              //当前活跃度
        public bool alreadyGet;         //是否已领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //奖励配置 "itemId:num|…"
    }

    /// <summary>
    /// 每日任务进度推送 (CMD_DAILYTASK_COMPLETE). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskNewComplete
    {
        public int taskId;              //任务ID
        public int completeNum;         //完成数量
    }

    /// <summary>
    /// 新手七日任务 (CMD_TASK_7DAYS_CONFIG_REP sends one per day). status is true once the day's
    /// reward is claimed; taskDate is unix seconds. Size is 5×4 + 100 + 100 + 4 + 8 = 232 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Task7days
    {
        public int taskType;            //任务类型
        public int days;                //第几天
        public int daysFromReg;         //注册第几天
        public int requirNum;           //需求数量
        public int completeNum;         //完成数量
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string description;      //任务描述
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string rewardList;       //奖励配置 "itemId:num|…"
        public bool status;             //是否已领取
        public long taskDate;           //任务日期
    }

    /// <summary>
    /// 新手悬赏任务 (CMD_NEWPLAYERTASK_GETNEXT_REP). taskId 0 means no further task; limitTime is in
    /// seconds, 0 for none. Size is 5×4 + 100 + 100 = 220 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewPlayerTaskConfig2
    {
        public int taskId;              //任务ID
        public int taskType;            //任务类型
        public int requirNum;           //需求数量
        public int needBullet;          //开炮多少次后出现
        public int limitTime;           //限时秒数
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string taskName;         //任务名称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //奖励配置 "itemId:num|…"
    }

    /// <summary>
    /// 任务领取奖励回复 (CMD_TASK_REWARD_DAILY_REP / CMD_TASK_REWARD_NEWPLAYER_REP). Size is 4 + 4 +
    /// 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewPlayerTaskReward
    {
        public int taskId;              //任务ID
        public bool result;             //是否成功
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //提示信息
    }
}
