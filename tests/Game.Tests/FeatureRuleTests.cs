/*
 * Checks that each hall activity type turns listing JSON into the right model and then reports
 * reward states, red dots and parsed lists from that model. Listed sends one listing object
 * through ActivityBaseModel.SetCommonData and takes the new model back out of activityModelMap by
 * its id. Each case then feeds player state through SetUserData, SetProgressData or
 * SetInfo7DayConfig and asserts on the results. The ActivityBaseModel singleton is shared by all
 * cases, so the constructor clears it first. The "engine" collection keeps these cases from
 * running in parallel with other tests that use the same singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Common.Activity;
using Demo.Common.Network;
using Demo.Lib;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Hall activities: the listing JSON (ActivityBaseModel.SetCommonData) makes the per-type model, whose
    // SetData reads the config and SetUserData the player's state; one case per JSON shape.
    [Collection("engine")]
    public class FeatureRuleTests
    {
        /// <summary>
        /// Static, so the count survives the fresh instance xUnit makes for each case; every listed
        /// activity gets an id that no earlier case in this run used, so lookups in the shared map
        /// never hit a stale model.
        /// </summary>
        static int s_NextId = 9000;

        /// <summary>
        /// Runs before every case, because xUnit constructs the class anew for each test.
        /// </summary>
        public FeatureRuleTests()
        {
            Engine.Reset();
            // The singleton outlives the test instance, so models listed by an earlier case are
            // dropped here.
            Singleton<ActivityBaseModel>.Instance.ClearAll();
            // A forced close left over from another test would otherwise leak into these models.
            Singleton<ActivityBaseModel>.Instance.isForceClosed = false;
        }

        // one AVAILABLE_LIST_REP object for an activity running now
        static dynamic Listed(ActivitiesType type, string config)
        {
            int id = s_NextId++;
            // The window runs from one day back to seven days ahead, so the activity is running at
            // test time; config goes in as a JSON string value, the way the listing carries it.
            JObject jo = new JObject
            {
                ["id"] = id, ["festivalName"] = "节日", ["title"] = "标题", ["description"] = "说明",
                ["startTime"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"),
                ["endTime"] = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss"),
                ["activityType"] = (int)type, ["config"] = config, ["isEnabled"] = true, ["dayReset"] = false,
                ["hotType"] = 1, ["sort"] = 2, ["isEnableCps"] = false,
            };
            Singleton<ActivityBaseModel>.Instance.SetCommonData(jo.ToString());
            // Returned as dynamic, so callers can pass the model to AssertTiers or assign it to
            // its concrete type without a cast.
            return Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        static string User(int targetNum, string status)
        {
            // targetNum is the player's progress; rewardGetStatus lists the claimed tiers, and an
            // empty string means nothing has been claimed yet.
            return new JObject { ["targetNum"] = targetNum, ["rewardGetStatus"] = status }.ToString();
        }

        /// <summary>
        /// Two tiers, at 100 and at 500; rewardList holds "item:count" pairs split by '|'.
        /// </summary>
        const string Tiers = "[{\"requirNum\":100,\"rewardList\":\"1:5000|3:20\",\"description\":\"满100\"},"
                           + "{\"requirNum\":500,\"rewardList\":\"3:200\",\"description\":\"满500\"}]";

        // a reached tier is claimable (red dot) until the user data lists it as claimed
        static void AssertTiers(dynamic m)
        {
            // With progress 300, tier 100 is reached (finish) and tier 500 is not (tasking); one
            // reached but unclaimed tier is enough to light the red dot.
            m.SetUserData(User(300, ""));
            Assert.Equal(RewardState.finish, (RewardState)m.GetTaskState(100));
            Assert.Equal(RewardState.tasking, (RewardState)m.GetTaskState(500));
            Assert.True((bool)m.canShowRedDot);
            Assert.Equal("满500", (string)m.GetTaskName(500));
            List<CommonItemNum> reward = m.GetTaskRewardList(100);
            // "1:5000|3:20" parses into two items, item 1 × 5000 and item 3 × 20, kept in config
            // order.
            Assert.Equal(new[] { "1:5000", "3:20" }, reward.Select(i => i.itemId + ":" + i.itemNum));
            // Same progress, but "100" is now listed as claimed: that tier turns to getted, and
            // with no claimable tier left the red dot goes off.
            m.SetUserData(User(300, "100"));
            Assert.Equal(RewardState.getted, (RewardState)m.GetTaskState(100));
            Assert.False((bool)m.canShowRedDot);
        }

        [Fact]
        public void TierArrayConfig()
        {
            // Both activity types read the same bare tier-array config, so the same assertions
            // apply to each.
            AssertTiers(Assert.IsType<TotalRechargeModel>(Listed(ActivitiesType.TotalRecharge, Tiers)));
            AssertTiers(Assert.IsType<RushDaJiangModel>(Listed(ActivitiesType.RushDaJiang, Tiers)));
        }

        [Fact]
        public void TierListInsideAnObjectConfig()
        {
            // Here the tiers sit under "config" inside an object; targetFishId "3|17" splits on
            // '|' into the ints 3 and 17.
            KillFishModel kill = Assert.IsType<KillFishModel>(Listed(ActivitiesType.KillFish, "{\"targetFishId\":\"3|17\",\"config\":" + Tiers + "}"));
            Assert.Equal(new List<int> { 3, 17 }, kill.GetFishIdList());
            AssertTiers(kill);
            // The UseSKill activity type yields a TreasureGiftModel that reads the same wrapped
            // shape.
            AssertTiers(Assert.IsType<TreasureGiftModel>(Listed(ActivitiesType.UseSKill, "{\"config\":" + Tiers + "}")));
        }

        [Fact]
        public void LoginRewardDaysOnlyTodayIsClaimable()
        {
            LoginRewardModel m = Assert.IsType<LoginRewardModel>(Listed(ActivitiesType.LoginReward,
                "[{\"requirDay\":1,\"rewardList\":\"1:100\",\"description\":\"第1天\"},{\"requirDay\":2,\"rewardList\":\"1:200\",\"description\":\"第2天\"},"
                + "{\"requirDay\":3,\"rewardList\":\"3:5\",\"description\":\"第3天\"}]"));
            // Day state is keyed by requirDay against curDay 2: day 1 is past and unclaimed
            // (notGet), day 2 is today (finish) and day 3 lies ahead (tasking).
            m.SetUserData("{\"curDay\":2,\"rewardGetStatus\":\"\"}");
            Assert.Equal(new[] { RewardState.notGet, RewardState.finish, RewardState.tasking }, new[] { 1, 2, 3 }.Select(d => m.GetTaskState(d)));
            Assert.True(m.canShowRedDot);
            // Claiming today's day 2 leaves only the missed day 1 unclaimed, and that day does not
            // light the red dot.
            m.SetUserData("{\"curDay\":2,\"rewardGetStatus\":\"2\"}");
            Assert.Equal(RewardState.getted, m.GetTaskState(2));
            Assert.False(m.canShowRedDot);
        }

        [Fact]
        public void GiftBagsKeyedByIdWithTheirPrice()
        {
            TimeLimitedGiftBagModel m = Assert.IsType<TimeLimitedGiftBagModel>(Listed(ActivitiesType.TimeLimitedGiftBag,
                "[{\"id\":1,\"rewardList\":\"1:10000\",\"description\":\"小\",\"requirNum\":6,\"requirItem\":5},"
                + "{\"id\":2,\"rewardList\":\"3:50\",\"description\":\"大\",\"requirNum\":30,\"requirItem\":3}]"));
            // Lookups go by bag id and not by list position: bag 2 costs requirNum 30 of
            // requirItem 3, and its reward "3:50" gives itemNum 50.
            Assert.Equal(30, m.GetItemrequirNum(2));
            Assert.Equal(3, m.GetItemrequirItem(2));
            Assert.Equal(50, m.GetTaskRewardList(2)[0].itemNum);
            // rewardGetStatus "2" marks only bag 2 as bought; bag 1 stays not bought.
            m.SetUserData("{\"rewardGetStatus\":\"2\"}");
            Assert.True(m.GetRewardGetted(2));
            Assert.False(m.GetRewardGetted(1));
        }

        [Fact]
        public void GrowthCapitalDaysCountOnlyOnceBought()
        {
            const string config = "{\"costYuanBaoNum\":980,\"returnConfig\":[{\"returnDay\":1,\"returnItems\":\"5:100\",\"description\":\"第1天\"},"
                                + "{\"returnDay\":2,\"returnItems\":\"5:200\",\"description\":\"第2天\"}]}";
            GrowthCapitalModel m = Assert.IsType<GrowthCapitalModel>(Listed(ActivitiesType.GrowthCapital, config));
            // costYuanBaoNum from the config lands in costYBNum.
            Assert.Equal(980, m.costYBNum);
            // Bought, on day 2, with day 1 claimed: day 1 is getted, day 2 is finish, and the
            // unclaimed day 2 shows the red dot.
            m.SetUserData("{\"alreadyBuy\":true,\"buyDate\":\"2026-12-01T10:00:00\",\"curDay\":2,\"rewardGetStatus\":\"1\"}");
            Assert.Equal(RewardState.getted, m.GetTaskState(1));
            Assert.Equal(RewardState.finish, m.GetTaskState(2));
            Assert.True(m.canShowRedDot);
            GrowthCapitalModel notBought = Listed(ActivitiesType.GrowthCapital, config);
            notBought.SetUserData("{\"alreadyBuy\":false,\"buyDate\":\"2026-12-01T10:00:00\",\"curDay\":2,\"rewardGetStatus\":\"\"}");
            // With alreadyBuy false, day 2 stays tasking even though curDay is 2, so nothing is
            // claimable and no red dot shows.
            Assert.Equal(RewardState.tasking, notBought.GetTaskState(2));
            Assert.False(notBought.canShowRedDot);
        }

        [Fact]
        public void LotteryWheelCostAndTasks()
        {
            LotteryModel m = Assert.IsType<LotteryModel>(Listed(ActivitiesType.Lottery,
                "{\"zhuanpan\":[{\"Id\":1,\"itemId\":1,\"Num\":5000},{\"Id\":2,\"itemId\":3,\"Num\":10}],\"costItemId\":3,\"costItemNum\":20,"
                + "\"task\":[{\"taskId\":7,\"taskDescription\":\"打鱼\",\"requirNum\":10,\"rewardList\":\"32:1\"}]}"));
            // Each wheel slot maps Id, itemId and Num to id, itemId and itemNum, in config order.
            Assert.Equal(new[] { "1:1:5000", "2:3:10" }, m.GetZhuanInfo().Select(z => z.id + ":" + z.itemId + ":" + z.itemNum));
            Assert.Equal(20, m.GetCJNums());
            // The user data carries only progress; requirNum 10 still comes from the config task
            // with the same taskId 7.
            m.SetUserData("{\"config\":[{\"taskId\":7,\"targetNum\":4,\"rewardGetStatus\":false}]}");
            Assert.Equal(4, m.GetDicTaskInfo()[7].targetNum);
            Assert.Equal(10, m.GetDicTaskInfo()[7].requirNum);
            // A single progress push replaces task 7's state and leaves its configured rewardList
            // in place.
            m.SetProgressData("{\"taskId\":7,\"targetNum\":10,\"rewardGetStatus\":true}");
            Assert.True(m.GetDicTaskInfo()[7].rewardGetStatus);
            Assert.Equal("32:1", m.GetDicTaskInfo()[7].rewardList);
        }

        [Fact]
        public void MagicStoreGoodsAndWhatIsBought()
        {
            // The store takes nothing from the config: goods come from the user data's QuanBu
            // list, and Ygm lists the goodsID values already bought.
            MagicStoreModel m = Assert.IsType<MagicStoreModel>(Listed(ActivitiesType.MagicStore, "{}"));
            m.SetUserData("{\"QuanBu\":[{\"itemName\":\"炮皮肤\",\"itemID\":84,\"goodsId\":7,\"getNum\":72,\"costJinbi\":90000},"
                          + "{\"itemName\":\"钻石\",\"itemID\":3,\"goodsId\":8,\"getNum\":5,\"costJinbi\":2000}],\"Ygm\":[{\"goodsID\":8}]}");
            List<UserBuyedInfo> goods = m.GetBuyedInfoList();
            Assert.Equal(3, goods[0].getNum);            // skins come in hours: 72 h is 3 days
            Assert.False(goods[0].isBuyed);
            // Goods 8 appears in Ygm, so it is bought; goods 7 does not, so it is not.
            Assert.True(goods[1].isBuyed);
            // The cost lookup goes by goodsId (8), not by itemID (3).
            Assert.Equal(2000, m.GetCostJinbi(8));
        }

        [Fact]
        public void SuperLottoDayFiveOrSevenRewardShowsRedDot()
        {
            SuperLotto7DayModel m = Assert.IsType<SuperLotto7DayModel>(Listed(ActivitiesType.SuperLotto7DayPanel, "{}"));
            // GOLD is replaced below with false or true, so both calls differ only in
            // goldRewardGet.
            string user = "{\"activityType\":12,\"id\":1,\"curDayIndex\":5,\"numbers\":\"3|8|12\",\"goldRewardGet\":GOLD,\"zuanshiRewardGet\":false,\"remainTimes\":2}";
            // On day index 5 with the gold reward not yet taken, the model shows the red dot.
            m.SetInfo7DayConfig(user.Replace("GOLD", "false"));
            Assert.Equal(5, m.curDayIndex);
            Assert.Equal("3|8|12", m.resultNumber);
            Assert.True(m.canShowRedDot);
            // Once the gold reward is marked taken, the red dot goes off even though
            // zuanshiRewardGet is still false.
            m.SetInfo7DayConfig(user.Replace("GOLD", "true"));
            Assert.False(m.canShowRedDot);
        }
    }
}
