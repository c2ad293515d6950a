/*
 * ActivitiesType numbers activity kinds from None = 0 upward in declaration order, so MagicStore
 * is 4 and TimeLimitedGiftBag is 19; inserting a member shifts every later value. LuckyZhuanInfo
 * and LuckyTaskInfo hold plain data rows.
 */
namespace Demo.Common.Activity
{
    public enum ActivitiesType
    {
        None=0,
        KillFish,
        TotalRecharge,
        LoginReward,
        MagicStore,               //魔法商店
        UseSKill,
        Exchange,
        DailyRecharge,  //每日充值
        XiuXiu,  //限时兑换
        SmallGame,  //小游戏
        VipLogin,  //VIP登陆
        Lottery,  //抽奖
        SuperLotto7DayPanel,  //超级抽奖7天乐
        RushDaJiang,  //冲大奖 
        baiJinXunBao,   //百金寻宝
        duiHuanMa,  //兑换码
        v6ZhiSheng,  //v6至尚
        huoDongYugGao, //活动预告
        GrowthCapital,        //成长基金
        TimeLimitedGiftBag, //限时礼包
        
    }

    public struct LuckyZhuanInfo
    {
        public int id;
        public int itemId;
        public int itemNum;
    }

    public struct LuckyTaskInfo
    {
        public int taskId;
        public string taskDescription;
        public int requirNum;
        /// <summary>
        /// Held as one string rather than a collection, so any list inside it is encoded as text.
        /// </summary>
        public string rewardList;
        public int targetNum;
        public bool rewardGetStatus;
    }
}
