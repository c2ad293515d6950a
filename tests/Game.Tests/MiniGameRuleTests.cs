/*
 * Checks client-side game rules by driving real view and controller components on bare GameObjects
 * and asserting on the fields they set. NiuNiu chip values and limits come from the role's gold
 * and the bet already placed on a site. NiuZai winning areas are read back after each count
 * result. PaTa double-up replies go through the network handler and the global task queue before
 * the panel is checked. PaTa's award is read and written through its model singleton by
 * reflection. Every test depends on the static engine, task queue and role state that the
 * constructor resets.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
using Xunit;
using NiuNiuChips = Demo.NiuNiu.View.ChipsPanel;
using NiuNiuChip = Demo.NiuNiu.View.ChipsButton;

namespace Game.Tests
{
    // Mini-game rules the client computes: NiuNiu chip values and limits (ChipsPanel), NiuZai winning
    // areas from the hand types (NiuZaiController.ReportCountResult), PaTa double-up (BiBeiPanel.SetResult
    // through the BIBEI reply).
    [Collection("engine")]
    public class MiniGameRuleTests
    {
        public MiniGameRuleTests()
        {
            // Runs before every test, so no queued task, gold value or instance left by an earlier
            // test can leak into the next one.
            Engine.Reset();
            Engine.SimulatedDeltaTime = 0.02f;
            GlobalTaskQueue.RemoveAllTask();
            UserInfo.Role = new UserInfo(1);
        }

        static GameObject Placeholder(string name) { return new GameObject(name) { isPlaceholder = true }; }

        // the table with myBet already on a bet area, and the four chip buttons
        static NiuNiuChips NiuNiuTable(long gold, long myBet)
        {
            UserInfo.Role.Gold = gold;
            // selectedBetNum is static, so it is set to -1 first to show that the value the test
            // reads comes from this table's setBtnBetStatus call.
            NiuNiuChips.selectedBetNum = -1;
            Demo.NiuNiu.View.NiuNiuController ctl = Placeholder("NiuNiu").GetComponent<Demo.NiuNiu.View.NiuNiuController>();
            // Chip code reaches the table through this static instance, so it must be set before
            // any chip method runs.
            Demo.NiuNiu.View.NiuNiuController.instance = ctl;
            ctl.sitePanelGO.sites = new GameObject[5];
            for (int i = 0; i < 5; i++) ctl.sitePanelGO.sites[i] = Placeholder("site" + i);
            // Only site 2 holds a bet, so the chip limit sees exactly myBet as the total already
            // bet.
            ctl.sitePanelGO.sites[2].GetComponent<Demo.NiuNiu.View.siteItem>().myBetvalue = myBet;
            NiuNiuChips chips = Placeholder("chips").GetComponent<NiuNiuChips>();
            chips.buttonBets = new GameObject[] { Placeholder("b0"), Placeholder("b1"), Placeholder("b2"), Placeholder("b3") };
            return chips;
        }

        static long[] ChipValues(NiuNiuChips chips)
        {
            // Returns the button values in button order, lowest chip first in the expected arrays.
            return Array.ConvertAll(chips.buttonBets, b => b.GetComponent<NiuNiuChip>().value);
        }

        [Fact]
        public void NiuNiuChipValuesFollowTheGoldBand()
        {
            // 499999 is the highest gold in the lowest band, and 500000 is the lowest gold in the
            // next band, so the first two calls test the boundary from both sides.
            NiuNiuChips chips = NiuNiuTable(499999, 0);
            chips.setBtnGoldNum();
            Assert.Equal(new long[] { 100, 1000, 5000, 10000 }, ChipValues(chips));
            UserInfo.Role.Gold = 500000;
            chips.setBtnGoldNum();
            Assert.Equal(new long[] { 1000, 5000, 10000, 50000 }, ChipValues(chips));
            UserInfo.Role.Gold = 60000000;
            chips.setBtnGoldNum();
            Assert.Equal(new long[] { 100000, 500000, 1000000, 5000000 }, ChipValues(chips));
        }

        [Fact]
        public void NiuNiuChipIsOnlyWhileFiveTimesAllMyBetsFitGoldPlusBets()
        {
            // Gold 60000 is below 500000, so the chips are 100, 1000, 5000 and 10000.
            // (10000+100)*5 is 50500 and (10000+1000)*5 is 55000, both within 70000, while 5000
            // gives 75000, so only the first two fit.
            NiuNiuChips chips = NiuNiuTable(60000, 10000);    // (10000 + chip) * 5 <= 70000: chip <= 4000
            chips.setBtnGoldNum();
            chips.setBtnBetStatus(true);
            Assert.Equal(new[] { true, true, false, false }, Array.ConvertAll(chips.buttonBets, b => b.GetComponent<NiuNiuChip>().canBet));
            Assert.Equal(1000, NiuNiuChips.selectedBetNum);   // the largest chip still allowed
            UserInfo.Role.Gold = 400;                        // 100 * 5 > 400: nothing left
            chips.setBtnGoldNum();
            chips.setBtnBetStatus(true);
            // When no chip fits, selectedBetNum falls to 0 instead of keeping the 1000 from
            // before.
            Assert.Equal(0, NiuNiuChips.selectedBetNum);
        }

        [Fact]
        public void NiuZaiWinnerSideAndItsHandTypeGiveTheWinningAreas()
        {
            Demo.NiuZai.View.NiuZaiController ctl = Placeholder("NiuZai").GetComponent<Demo.NiuZai.View.NiuZaiController>();
            // winner (1 red, 3 blue), red type, blue type -> side area, hand-type area
            int[][] rounds =
            {
                new[] { 1, 1, 9, 0, 3 }, new[] { 1, 3, 9, 0, 4 }, new[] { 3, 9, 5, 2, 5 },
                new[] { 3, 2, 7, 2, 6 }, new[] { 1, 10, 1, 0, 7 },
            };
            // One controller takes every round, so each report must overwrite both winSite1 and
            // winSite2. With winner 1, red type 3 gives areas 0 and 4. With winner 3, blue type 7
            // gives areas 2 and 6.
            foreach (int[] r in rounds)
            {
                ctl.ReportCountResult(new Demo.NiuZai.Network.NiuzaiCountResult
                {
                    pokerList = new int[9], winPokerList = new int[9], winner = r[0], redType = r[1], blueType = r[2], userGold = 1000,
                });
                Assert.Equal(r[3], ctl.winSite1);
                Assert.Equal(r[4], ctl.winSite2);
            }
        }

        // the queue's tasks in time order, without waiting for their time (as GlobalTaskQueue.Update runs them)
        static void RunQueuedTasks()
        {
            // The 50 limit stops the loop if tasks keep queueing new tasks. Each id is removed
            // before its task runs, so a task that queues more work does not see itself again.
            for (int n = 0; n < 50 && GlobalTaskQueue.TaskIdList.Count > 0; n++)
            {
                long id = GlobalTaskQueue.TaskIdList[0];
                GlobalTaskQueue.TaskIdList.RemoveAt(0);
                GlobalTaskQueue.DelegateTask task;
                // An id with no task is skipped. A task that throws is logged, and the remaining
                // tasks still run.
                if (!GlobalTaskQueue.TaskQueue.TryGetValue(id, out task)) continue;
                GlobalTaskQueue.TaskQueue.Remove(id);
                try { task(); } catch (Exception e) { Debug.LogError(e.Message); }
            }
        }

        static void BiBeiReply(int d1, int d2, int multi)
        {
            Demo.PaTa.Network.BetResponse r = new Demo.PaTa.Network.BetResponse { shaizi1 = d1, shaizi2 = d2, curMulti = multi };
            // The handler is initialised on every call before it handles the package, so each
            // reply is processed the same way no matter how many replies came before.
            Demo.PaTa.Controller.Proc.GetOne().Init();
            Demo.PaTa.Controller.Proc.GetOne().Handle(new NetPackage(
                NetUtil.GetFullPackageMsgBytes(NetUtil.GetPackageHead(0, (uint)Demo.PaTa.Network.MessageType.BIBEI_RESPONSE), r)));
            // The panel is checked only after the queued tasks have run, so the reply's visible
            // effects are expected to come from those tasks.
            RunQueuedTasks();
        }

        [Fact]
        public void PaTaDoubleUpMultipliesTheAwardOrLosesIt()
        {
            Demo.PaTa.View.BiBeiPanel panel = Placeholder("BiBei").GetComponent<Demo.PaTa.View.BiBeiPanel>();
            Demo.PaTa.View.BiBeiPanel.Instance = panel;
            Placeholder("SoundList");                                   // the scene's sound objects
            // The double-up starts from an award of 50 of item 5.
            SetPaTaAward(new Demo.PaTa.Network.AwardItem { itemId = 5, itemNum = 50 });
            BiBeiReply(4, 5, 2);
            Assert.Equal("4", panel.spriteShaiZi1.spriteName);
            // 50 times the multiple 2 gives 100, shown with a plus sign.
            Assert.Equal("+100", panel.labelNum.text);
            Assert.True(panel.buttonBiBei.activeSelf);                 // won: collect or gamble again
            BiBeiReply(3, 4, 4);                                       // the round's multiple applies to the award won so far
            Assert.Equal("+400", panel.labelNum.text);
            // A multiple of 0 is the losing reply. It sets the award to 0 and closes the panel.
            BiBeiReply(3, 3, 0);
            Assert.Contains("猜错了", panel.labelTips.text);
            Assert.False(panel.gameObject.activeSelf);                 // lost: the panel closes
            Assert.Equal(0, GetPaTaAward().itemNum);
        }

        // PaTaGameModel is internal to the game assembly: its current award is reached by reflection
        static object PaTaModel()
        {
            Type model = typeof(Demo.PaTa.View.BiBeiPanel).Assembly.GetType("Demo.PaTa.Model.PaTaGameModel");
            // Instance is a static property, so it is read with a null target.
            return typeof(Singleton<>).MakeGenericType(model).GetProperty("Instance").GetValue(null);
        }

        static void SetPaTaAward(Demo.PaTa.Network.AwardItem award)
        {
            object m = PaTaModel();
            m.GetType().GetMethod("SetCurrAward").Invoke(m, new object[] { award });
        }

        static Demo.PaTa.Network.AwardItem GetPaTaAward()
        {
            object m = PaTaModel();
            return (Demo.PaTa.Network.AwardItem)m.GetType().GetMethod("GetCurrAward").Invoke(m, null);
        }
    }
}
