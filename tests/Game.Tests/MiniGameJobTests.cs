using System;
using System.Linq;
using Demo.Common.Model;
using Demo.Common.View;
using GameServerStandIn;
using Xunit;

namespace Game.Tests
{
    // The six mini-games as the start joins them: log in, enter the game from the hall, the
    // "SmallGame" scene shows the game's root, then bet / spin / fire and see the server's result.
    [Collection("engine")]
    public class MiniGameJobTests
    {
        const string Res = "UI Root/Resolution/";

        readonly ServerFixture fixture;

        public MiniGameJobTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            // the timed rounds (NiuNiu, NiuZai, ForestBall) run in real seconds on the server
            MiniGames.BetSeconds = 2;
            MiniGames.ResultSeconds = 3;
            MiniGames.NiuNiuTable.PhaseSeconds = 3;
        }

        /// <summary>Logs a new account (with one of this item in the bag) in and enters the mini-game of this type; waits for its root in "SmallGame".</summary>
        static Account Enter(Client c, GameType type, string root, int item = 0)
        {
            string name = HallJobTests.NewName("mg");
            Account a;
            lock (c.Server.Sync)
            {
                a = c.Server.CreateAccount(name, "pw123456", name);
                if (item > 0) a.AddItem(item, 1);
            }
            HallJobTests.Login(c, name, "pw123456");
            c.Step(30);
            c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[2]");
            Assert.True(c.Until(() => c.Active(Res + "SmallGamePanel"), 10f), "small-game panel not shown");
            Open(c, type, root);
            return a;
        }

        /// <summary>Enters the mini-game of this type from the hall's small-game panel; waits for its root in "SmallGame".</summary>
        static void Open(Client c, GameType type, string root)
        {
            string button = type == GameType.NiuNiu ? "ButtonNiuNiu" : type == GameType.NiuZai ? "ButtonNiuZai"
                : type == GameType.SHZ ? "ButtonShuiHuZhuan" : type == GameType.ForestBall ? "ButtonForestBall" : "ButtonPaTa";
            c.Step(2);   // the panel's Start gives the buttons their handlers
            c.Do("click " + Res + "SmallGamePanel/" + button);
            Assert.True(c.Until(() => c.Active(Res + root), 30f), root + " not shown");
        }

        /// <summary>Runs frames until cond holds or realSeconds of wall time pass (the timed rounds are in real time).</summary>
        static bool Wait(Client c, Func<bool> cond, double realSeconds)
        {
            DateTime end = DateTime.Now.AddSeconds(realSeconds);
            while (DateTime.Now < end)
            {
                if (c.Until(cond, 1f)) return true;
            }
            return cond();
        }

        /// <summary>
        /// Ends the phase of my timed table now if it is the betting (true) or the wait before it
        /// (false): the server's next tick moves the round on as if the phase's seconds had run out.
        /// </summary>
        static void EndPhase(Client c, Account a, bool betting)
        {
            MiniGames.TimedTable t = null;
            Assert.True(c.Until(() =>
            {
                lock (c.Server.Sync) t = c.Server.MiniTables.Values.OfType<MiniGames.TimedTable>().SingleOrDefault(x => x.Players.Any(p => p.Account == a));
                return t != null;
            }, 10f), "not at the table");
            lock (c.Server.Sync) if (t.Betting == betting) t.PhaseEnd = DateTime.Now;
        }

        static long Gold(Client c, Account a)
        {
            lock (c.Server.Sync) return a.Gold;
        }

        static string Label(Client c, string path)
        {
            UnityEngine.GameObject go = c.Find(path);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        // ------------------------------------------------------------ NiuNiu

        [Fact]
        public void NiuNiuBetIsTakenAndTheRoundSettlesToTheServerGold()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.NiuNiu, "NiuNiu");
                string nn = Res + "NiuNiu/";
                EndPhase(c, a, false);
                Assert.True(Wait(c, () => Demo.NiuNiu.View.ChipsPanel.canBet, 10), "betting never opened");
                c.Do("click " + nn + "chipsPanelGO/buttonBets[0]");
                c.Do("click " + nn + "sitePanelGO/sites[1]/betArea");
                Assert.True(c.Until(() => Label(c, nn + "sitePanelGO/sites[1]/labelMyBet") == "100", 10f), "bet not shown");
                Assert.Equal(19900, Gold(c, a));
                Assert.Equal("19900", Label(c, nn + "otherUIPanelGO/myGold"));
                EndPhase(c, a, true);
                // the deal face down; the results come after the client's compare phase
                Assert.True(Wait(c, () => c.Active(nn + "sitePanelGO/sites[0]/pokers[0]"), 10), "no deal");
                Assert.False(c.Active(nn + "sitePanelGO/sites[1]/labelMultiple"));
                Assert.Equal("19900", Label(c, nn + "otherUIPanelGO/myGold"));
                // settlement: win/lose flag of my area, the server's gold
                Assert.True(Wait(c, () => c.Active(nn + "sitePanelGO/sites[1]/labelMultiple"), 10), "no result");
                Assert.True(c.Until(() => UserInfo.Role.Gold == Gold(c, a), 10f));
                Assert.Equal(Gold(c, a).ToString(), Label(c, nn + "otherUIPanelGO/myGold"));
                // area 2 won against the banker exactly when the server paid more than the stake back
                Assert.Equal(Gold(c, a) > 19900, c.Active(nn + "sitePanelGO/sites[1]/winFlag"));
                // the banker's cards turn over (face down first)
                Assert.True(c.Until(() => c.Find(nn + "sitePanelGO/sites[0]/pokers[0]").GetComponent<UISprite>().spriteName != "pai-beimian", 5f));
                // once the coins of the four areas have flown, the round's summary
                Assert.True(c.Until(() => c.Active(nn + "ResultPanelGO"), 20f), "no round summary");
                Assert.Equal("100", Label(c, nn + "ResultPanelGO/labelBetGold"));
                Assert.Equal(Gold(c, a).ToString(), Label(c, nn + "ResultPanelGO/labelMyGold"));
                // the trend from the server's records: this round last, its first mark my area (site 2)
                bool won = c.Active(nn + "sitePanelGO/sites[1]/winFlag");
                c.Do("click " + nn + "functionMenuPanelGO/buttonZouShi");
                Assert.True(c.Active(nn + "ZouShiPanelGO"), "trend not shown");
                var rows = c.Find(nn + "ZouShiPanelGO/itemPrefab").transform.parent.GetComponentsInChildren<UnityEngine.Transform>()
                    .Where(t => t.name == "itemPrefab(Clone)").ToList();
                lock (c.Server.Sync) Assert.Equal(c.Server.MiniTables.Values.OfType<MiniGames.NiuNiuTable>().Single().Records.Count, rows.Count);
                Assert.Equal(won ? "zoushi-sheng" : "zoushi-fu", rows.Last().Find("area1").GetComponent<UISprite>().spriteName);
            }
        }

        /// <summary>Back in the hall's small-game panel with no game chosen; the server's table no longer holds me.</summary>
        static void AssertBackInHall(Client c, Account a)
        {
            Assert.True(c.Until(() => c.Active(Res + "SmallGamePanel"), 30f), "not back in the small-game panel");
            c.Until(() => Demo.Common.Model.Game.GetOne().GetGameType() == GameType.NULL, 5f);
            Assert.Equal(GameType.NULL, Demo.Common.Model.Game.GetOne().GetGameType());
            Assert.Equal(0, Demo.Common.Model.Game.GetOne().GetGameId());
            lock (c.Server.Sync)
            {
                Assert.DoesNotContain(c.Server.MiniTables.Values.SelectMany(t => t.Players), p => p.Account == a);
            }
        }

        [Fact]
        public void NiuNiuExitLeavesTheTableForTheHallSmallGamePanel()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.NiuNiu, "NiuNiu");
                c.Do("click " + Res + "NiuNiu/functionMenuPanelGO/buttonMore");
                c.Do("click " + Res + "NiuNiu/functionMenuPanelGO/buttonExit");
                AssertBackInHall(c, a);
                c.Step(2);
                c.Do("click " + Res + "SmallGamePanel/ButtonBack");
                Assert.True(c.Active(Res + "MainPanel") && !c.Active(Res + "SmallGamePanel"), "the small-game panel's back did not open the main panel");
            }
        }

        // ------------------------------------------------------------ NiuZai

        [Fact]
        public void NiuZaiBetsOnRedAndTheHandTypesArePaidWhereTheAreasLightUp()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.NiuZai, "NiuZai");
                string nz = Res + "NiuZai/";
                EndPhase(c, a, false);
                Assert.True(Wait(c, () => Demo.NiuZai.View.ChipsPanel.canBet, 10), "betting never opened");
                c.Do("click " + nz + "panelChips/buttonBets[0]");
                // red (area 1) and the five hand-type areas (4..8)
                int[] areas = { 0, 3, 4, 5, 6, 7 };
                foreach (int i in areas) c.Do("click " + nz + "panelBet/betAreas[" + i + "]");
                Assert.True(c.Until(() => areas.All(i => Label(c, nz + "panelBet/betAreas[" + i + "]/myBet") == "100"), 10f), "bets not shown");
                Assert.Equal(19400, Gold(c, a));
                Assert.Equal("19400", Label(c, nz + "panelUserInfo/labelGold"));
                EndPhase(c, a, true);
                // the reveal: the red cards face up, one side and one hand type lit
                Assert.True(Wait(c, () => c.Find(nz + "panelPoker/pokers[0]").GetComponent<UISprite>().spriteName != "pai-beimian", 10), "cards not turned");
                Assert.True(c.Until(() => Enumerable.Range(0, 3).Any(i => c.Find(nz + "panelBet/betAreas[" + i + "]/win").activeSelf), 10f), "no winning side lit");
                Func<int, bool> lit = i => c.Find(nz + "panelBet/betAreas[" + i + "]/win").activeSelf;
                Assert.Single(Enumerable.Range(3, 5).Where(lit));
                // the server paid exactly the lit areas I bet on (a tie hands the red bet back)
                long paid = areas.Where(lit).Sum(i => (long)(100 * MiniGames.NiuZaiTable.AreaOdds[i + 1])) + (lit(1) ? 100 : 0);
                Assert.Equal(19400 + paid, Gold(c, a));
                Assert.Equal(Gold(c, a), UserInfo.Role.Gold);
                // the trend's last (rightmost) dot is this round: red, blue, or none for a tie
                string dot = lit(0) ? "niuzai-hongdian" : lit(2) ? "niuzai-landian" : "lanhongdi";
                Assert.True(Wait(c, () => c.Find(nz + "panelTrend/trendGOList[8]").GetComponent<UISprite>().spriteName == dot, 10), "trend not shown");
            }
        }

        [Fact]
        public void NiuZaiExitLeavesTheTableForTheHallSmallGamePanel()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.NiuZai, "NiuZai");
                c.Do("click " + Res + "NiuZai/panelFunctionMenu/buttonMore");
                c.Do("click " + Res + "NiuZai/panelFunctionMenu/buttonExit");
                AssertBackInHall(c, a);
            }
        }

        // ------------------------------------------------------------ ShuiHuZhuan

        const string Shz = Res + "ShuiHuZhuan/";

        /// <summary>
        /// Spins (stake 100) until the spin ends with this panel shown ("PanelRewardScore": a line
        /// win, "PanelDragon": the Mali bonus); other wins are collected or played out on the way.
        /// </summary>
        static void SpinUntil(Client c, Account a, string panel)
        {
            var ctrl = Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance;
            // my info (GET_XYX_USER_INFO) first: it sets the gold the spins are taken from
            Assert.True(c.Until(() => Label(c, Shz + "panelUI/labelNick") == a.Nick, 10f), "user info not shown");
            for (int i = 0; i < 100; i++)
            {
                long before = Gold(c, a);
                c.Do("click " + Shz + "panelUI/buttonStart");
                Assert.True(ctrl.IsAllRunning, "the spin did not start");
                Assert.True(c.Until(() => !ctrl.IsAllRunning, 30f), "the reels never stopped");
                c.Step(2);
                Assert.Equal(before - 100, Gold(c, a));
                if (c.Active(Shz + panel)) return;
                if (c.Active(Shz + "PanelRewardScore"))
                {
                    c.Do("click " + Shz + "PanelRewardScore/buttonGain");
                }
                else if (c.Active(Shz + "PanelDragon"))
                {
                    BonusPlaysOut(c);
                }
                Assert.True(c.Until(() => ctrl.OnceWorkDone && UserInfo.Role.Gold == Gold(c, a), 10f), "spin not settled");
            }
            throw new Exception("no " + panel + " in 100 spins");
        }

        /// <summary>The dragon opens the Mali bonus, which runs its turns and collects by itself.</summary>
        static void BonusPlaysOut(Client c)
        {
            var ctrl = Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance;
            // the dragon waits 2 s (GlobalTaskQueue) before the bonus
            Assert.True(Wait(c, () => c.Active(Shz + "panelBonusGame"), 10), "the bonus never opened");
            Assert.True(Wait(c, () => ctrl.OnceWorkDone && !c.Active(Shz + "panelBonusGame"), 60), "the bonus never ended");
        }

        [Fact]
        public void ShuiHuZhuanSpinShowsTheServerWinAndCollectingPaysIt()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.SHZ, "ShuiHuZhuan");
                SpinUntil(c, a, "PanelRewardScore");
                long win = Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance.winGold;
                long before = Gold(c, a);
                Assert.True(win > 0);
                Assert.Equal(Demo.Lib.NumberUtil.ToWan(win), Label(c, Shz + "PanelRewardScore/labelWinGold"));
                c.Do("click " + Shz + "PanelRewardScore/buttonGain");
                Assert.True(c.Until(() => Gold(c, a) == before + win && UserInfo.Role.Gold == before + win, 10f), "win not paid");
                Assert.Equal(Demo.Lib.NumberUtil.ToWan(before + win), Label(c, Shz + "panelUI/labelGold"));
                Assert.False(c.Active(Shz + "PanelRewardScore"));
            }
        }

        [Fact]
        public void ShuiHuZhuanDiceDoubleUpStakesTheWinOnTheServerDice()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.SHZ, "ShuiHuZhuan");
                SpinUntil(c, a, "PanelRewardScore");
                var ctrl = Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance;
                long win = ctrl.winGold;
                long before = Gold(c, a);
                string dice = Shz + "panelDiceGame/";
                c.Do("click " + Shz + "PanelRewardScore/buttonBiBei");
                Assert.True(c.Active(Shz + "panelDiceGame"), "dice screen not shown");
                var game = Demo.ShuiHuZhuan.View.DiceGame.Instance;
                Assert.Equal(win, game.DiceBetNum);
                Assert.True(c.Until(() => game.canBetState, 10f), "betting never opened");
                c.Do("click " + dice + "panelBet/buttonBetDa");
                Assert.True(c.Until(() => c.Active(dice + "panelResult"), 10f), "no dice result");
                var r = game.resultData;
                // big is 8..12 on two dice; a win pays 2x (4x on a pair)
                bool big = r.shaizi1 + r.shaizi2 > 7;
                Assert.Equal(big ? win * (r.shaizi1 == r.shaizi2 ? 4 : 2) : 0, r.winGold);
                if (big)
                {
                    Assert.Equal("+" + r.winGold, Label(c, dice + "panelResult/labelWin"));
                    c.Step(90);
                    c.Do("click " + dice + "panelMainUI/ButtonGain");
                    Assert.True(c.Until(() => Gold(c, a) == before + r.winGold && UserInfo.Role.Gold == Gold(c, a), 10f), "the doubled win not paid");
                }
                else
                {
                    Assert.Equal("-" + win, Label(c, dice + "panelResult/labelLose"));
                    Assert.True(ctrl.OnceWorkDone);
                    c.Do("click " + Shz + "panelUI/buttonStart");
                    Assert.True(ctrl.IsAllRunning, "no new spin after the lost double-up");
                    Assert.Equal(before - 100, Gold(c, a));
                }
            }
        }

        [Fact]
        public void ShuiHuZhuanBonusPaysTheLineWinAndTheMaliWins()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.SHZ, "ShuiHuZhuan");
                SpinUntil(c, a, "PanelDragon");
                long before = Gold(c, a);
                long line = Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance.winGold;
                BonusPlaysOut(c);
                var mali = Demo.ShuiHuZhuan.View.BonusLightPanel.instance.maliResult;
                Assert.Equal(8, mali.resultIcon);
                Assert.Equal(1, mali.leaveCount);
                Assert.True(c.Until(() => Gold(c, a) == before + line + mali.totalWinGold && UserInfo.Role.Gold == Gold(c, a), 10f), "bonus not paid");
            }
        }

        [Fact]
        public void ShuiHuZhuanDoesNotSpinAgainWhileAWinIsUncollected()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.SHZ, "ShuiHuZhuan");
                SpinUntil(c, a, "PanelRewardScore");
                long win = Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance.winGold;
                long before = Gold(c, a);
                // a new spin now would make the server drop the pending win
                c.Do("click " + Shz + "panelUI/buttonStart");
                Assert.False(Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance.IsAllRunning);
                c.Step(30);
                Assert.Equal(before, Gold(c, a));
                c.Do("click " + Shz + "PanelRewardScore/buttonGain");
                Assert.True(c.Until(() => Gold(c, a) == before + win && UserInfo.Role.Gold == before + win, 10f), "win not paid");
            }
        }

        [Fact]
        public void ShuiHuZhuanAutoModeSpinsOnAfterALosingSpin()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.SHZ, "ShuiHuZhuan");
                var ctrl = Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance;
                Assert.True(c.Until(() => Label(c, Shz + "panelUI/labelNick") == a.Nick, 10f), "user info not shown");
                string spin = Demo.Common.Model.Game.GetOne().GetGameId() + "/200";
                Func<int> spins = () => { lock (c.Server.Sync) return c.Server.PacketLog.Count(l => l == spin); };
                int seen = spins();
                c.Do("click " + Shz + "panelUI/buttonAuto");
                // two spins started by the auto mode after a spin that won nothing
                int afterLoss = 0;
                for (int n = 0; afterLoss < 2; n++)
                {
                    Assert.True(n < 30, "too many winning spins");
                    bool won = false;
                    bool next = Wait(c, () =>
                    {
                        won |= c.Active(Shz + "PanelRewardScore") || c.Active(Shz + "PanelDragon");
                        return spins() > seen + 1 || (spins() > seen && c.Active(Shz + "PanelDragon"));
                    }, 20);
                    Assert.True(next, "the auto mode stopped");
                    if (c.Active(Shz + "PanelDragon"))
                    {
                        // the bonus turns the auto mode off; on again once it has played out
                        BonusPlaysOut(c);
                        Assert.False(ctrl.IsAutoState);
                        c.Do("click " + Shz + "panelUI/buttonAuto");
                        won = true;
                    }
                    if (!won) afterLoss++;
                    seen++;
                }
                c.Do("click " + Shz + "panelUI/buttonAuto");
                Assert.False(ctrl.IsAutoState);
            }
        }

        [Fact]
        public void ShuiHuZhuanExitLeavesTheTableForTheHallSmallGamePanel()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.SHZ, "ShuiHuZhuan");
                c.Step(2);
                c.Do("click " + Shz + "panelUI/buttonExit");
                AssertBackInHall(c, a);
            }
        }

        // ------------------------------------------------------------ ForestBall

        [Fact]
        public void ForestBallBetOnAnAnimalIsTakenAndTheSettlementShowsTheServerResult()
        {
            using (Client c = new Client(fixture))
            {
                // the settlement comes ResultSeconds - 1 after the draw (ForestBallTable): at the next tick
                MiniGames.ResultSeconds = 1;
                Account a = Enter(c, GameType.ForestBall, "ForestBall");
                string fb = Res + "ForestBall/";
                var ctrl = Demo.ForestBall.View.ForestBallController.instance;
                EndPhase(c, a, false);
                Assert.True(Wait(c, () => ctrl.betPanel.canBet, 10), "betting never opened");
                // the stake is the chosen chip (five chips: 100 ... 1000000)
                c.Do("click " + fb + "betPanel/chipButtons[1]");
                c.Do("click " + fb + "betPanel/animalBets[0]");
                Assert.True(c.Until(() => Label(c, fb + "betPanel/animalBets[0]/myBet") == "1000", 10f), "bet not shown");
                Assert.Equal(19000, Gold(c, a));
                Assert.Equal(19000, UserInfo.Role.Gold);
                EndPhase(c, a, true);
                Assert.True(Wait(c, () => c.Active(fb + "resultPanel"), 15), "no settlement shown");
                Assert.Equal("1000", Label(c, fb + "resultPanel/labelMyBet"));
                long win = Gold(c, a) - 19000 - 1000;   // what came back less the stake
                Assert.Equal((win > 0 ? "+" : "") + win, Label(c, fb + "resultPanel/labelMyWin"));
                Assert.Equal(Gold(c, a), UserInfo.Role.Gold);
            }
        }

        [Fact]
        public void ForestBallRebetSendsLastRoundsBetsAgain()
        {
            using (Client c = new Client(fixture))
            {
                // the settlement comes ResultSeconds - 1 after the draw (ForestBallTable): at the next tick
                MiniGames.ResultSeconds = 1;
                Account a = Enter(c, GameType.ForestBall, "ForestBall");
                string fb = Res + "ForestBall/";
                var ctrl = Demo.ForestBall.View.ForestBallController.instance;
                EndPhase(c, a, false);
                Assert.True(Wait(c, () => ctrl.betPanel.canBet, 10), "betting never opened");
                c.Do("click " + fb + "betPanel/chipButtons[0]");
                c.Do("click " + fb + "betPanel/animalBets[5]");
                c.Do("click " + fb + "betPanel/zxhBets[2]");
                Assert.True(c.Until(() => Label(c, fb + "betPanel/zxhBets[2]/myBet") == "100", 10f), "bets not shown");
                EndPhase(c, a, true);
                Assert.True(Wait(c, () => c.Active(fb + "resultPanel"), 15), "no settlement shown");
                long afterRound = Gold(c, a);
                // the next round: re-bet puts the same two bets on again
                Assert.True(Wait(c, () => ctrl.betPanel.canBet, 10), "next round never opened");
                Assert.Equal("", Label(c, fb + "betPanel/animalBets[5]/myBet"));
                c.Do("click " + fb + "betPanel/buttonXuYa");
                Assert.True(c.Until(() => Label(c, fb + "betPanel/animalBets[5]/myBet") == "100" && Label(c, fb + "betPanel/zxhBets[2]/myBet") == "100", 10f), "bets not repeated");
                Assert.Equal(afterRound - 200, Gold(c, a));
            }
        }

        [Fact]
        public void ForestBallExitAfterTheDrawKeepsThePayoutAndLeavesForTheHallSmallGamePanel()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.ForestBall, "ForestBall");
                string fb = Res + "ForestBall/";
                EndPhase(c, a, false);
                Assert.True(Wait(c, () => Demo.ForestBall.View.ForestBallController.instance.betPanel.canBet, 10), "betting never opened");
                // 100 each on banker, player and tie; out right after the draw: the winning bet is paid all the same
                c.Do("click " + fb + "betPanel/chipButtons[0]");
                for (int i = 0; i < 3; i++) c.Do("click " + fb + "betPanel/zxhBets[" + i + "]");
                Assert.True(c.Until(() => Label(c, fb + "betPanel/zxhBets[2]/myBet") == "100", 10f), "bets not shown");
                EndPhase(c, a, true);
                Assert.True(Wait(c, () => Label(c, fb + "labelTips") == "开奖中...", 10), "no draw");
                c.Do("click " + fb + "funcMenuPanel/buttonExit");
                AssertBackInHall(c, a);
                Assert.True(c.Until(() => UserInfo.Role.Gold == 19900 || UserInfo.Role.Gold == 20500, 5f), "gold " + UserInfo.Role.Gold);
            }
        }

        // ------------------------------------------------------------ LongGong

        const string Lg = Res + "LongGong/";

        /// <summary>Logs in with this much gold (and a warhead of this item in the bag), opens the dragon palace from the hall's arena panel and enters the gold room.</summary>
        static Account EnterLongGong(Client c, long gold, int warhead = 0)
        {
            string name = HallJobTests.NewName("lg");
            Account a;
            lock (c.Server.Sync)
            {
                a = c.Server.CreateAccount(name, "pw123456", name);
                a.Gold = gold;
                if (warhead > 0) a.AddItem(warhead, 1);
            }
            HallJobTests.Login(c, name, "pw123456");
            c.Step(30);
            c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[1]");
            c.Do("click " + Res + "JingJiChangPanel/ButtonLongGong");
            Assert.True(c.Until(() => c.Active(Lg + "EnterPanel"), 30f), "room choice not shown");
            c.Step(2);
            c.Do("click " + Lg + "EnterPanel/buttonJinBiChang");
            Assert.True(c.Until(() => c.Active(Lg + "LongGongGamePanel"), 30f), "game panel not shown");
            Assert.True(c.Until(() => Label(c, Lg + "LongGongGamePanel/PaoPanel/userInfo[0]/labelNick") == a.Nick, 10f), "my seat not shown");
            c.Step(2);   // the panel's buttons start the frame after it is shown
            return a;
        }

        [Fact]
        public void LongGongSkillCostsItsPriceAndTheSeatShowsTheServerGold()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterLongGong(c, 1000000);
                Assert.Equal(GameType.LongGong_JinBi, Demo.Common.Model.Game.GetOne().GetGameType());
                string seat = Lg + "LongGongGamePanel/PaoPanel/userInfo[0]/labelGold";
                Assert.Equal("1000000", Label(c, seat));
                c.Do("click " + Lg + "LongGongGamePanel/PaoPanel/skillButton[1]");
                Assert.True(Wait(c, () => UserInfo.Role.Gold == Gold(c, a) && Gold(c, a) != 1000000, 5), "skill not answered");
                // the seat shows the price spent at once (100000, the client's table) and what the
                // skill won once the reward has flown (GlobalTaskQueue: 5.5 s)
                Assert.Equal("900000", Label(c, seat));
                Assert.True(Wait(c, () => Label(c, seat) == Gold(c, a).ToString(), 10), "seat gold not updated");
            }
        }

        [Fact]
        public void LongGongMissileUsesAWarheadFromTheBagAndPaysItsWorth()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterLongGong(c, 1000000, 100);
                // the time-limit warning waits for the last 30 s
                Assert.False(c.Active(Lg + "LongGongGamePanel/GetOutTips/tipPanel"));
                long worth;
                lock (c.Server.Sync) worth = c.Server.Content.items.Single(i => i.ID == 100).WorthGold;
                Assert.True(worth > 0);
                string button = Lg + "LongGongGamePanel/PaoPanel/DanTouButton100";
                Assert.Equal("1", Label(c, button + "/labelNum"));
                c.Do("click " + button);
                Assert.True(c.Until(() => Gold(c, a) == 1000000 + worth, 5f), "missile not answered");
                lock (c.Server.Sync) Assert.Equal(0, a.Items[100]);
                // the seat shows the missile's gold once its coins have flown (4 s)
                string seat = Lg + "LongGongGamePanel/PaoPanel/userInfo[0]/labelGold";
                Assert.True(Wait(c, () => Label(c, seat) == (1000000 + worth).ToString(), 10), "seat gold not updated");
                Assert.Equal("0", Label(c, button + "/labelNum"));
                // its score pops up over the dragon king, and the fishing scene stays out (no tilt)
                Assert.Equal(worth.ToString(), Label(c, Res + "3DGameObject/Water/ScorePanel(Clone)/labelNum"));
                Assert.Equal(0f, c.Find("UI Root/Resolution").transform.localEulerAngles.x);
                // no warhead left: refused, nothing paid
                c.Do("click " + button);
                c.Step(30);
                Assert.Equal(1000000 + worth, Gold(c, a));
            }
        }

        [Fact]
        public void LongGongSkillBeyondTheGoldOpensTheMallAndSendsNothing()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterLongGong(c, 50000);
                int sent;
                lock (c.Server.Sync) sent = c.Server.PacketLog.Count;
                c.Do("click " + Lg + "LongGongGamePanel/PaoPanel/skillButton[1]");
                Assert.True(c.Until(() => c.Active(Res + "MallPanel(Clone)"), 5f), "mall not opened");
                c.Step(30);
                lock (c.Server.Sync) Assert.DoesNotContain(c.Server.PacketLog.Skip(sent), l => l == "45/209");
                Assert.Equal(50000, Gold(c, a));
            }
        }

        [Fact]
        public void LongGongExitAfterConfirmingReturnsToTheHallAndEnteringAgainSeatsMeAlone()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterLongGong(c, 1000000);
                c.Do("click " + Lg + "LongGongGamePanel/ExitButton");
                Assert.True(c.Until(() => c.Active(Res + "MessageBox(Clone)"), 5f), "no confirmation asked");
                c.Step(2);
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                Assert.True(c.Until(() => c.Active(Res + "MainPanel"), 30f), "not back in the hall");
                Assert.True(c.Until(() => Demo.Common.Model.Game.GetOne().GetGameType() == GameType.NULL, 5f));
                lock (c.Server.Sync) Assert.DoesNotContain(c.Server.MiniTables.Values.SelectMany(t => t.Players), p => p.Account == a);
                // the same way in again: one seat, mine, and the skills work
                c.Step(30);
                c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[1]");
                c.Do("click " + Res + "JingJiChangPanel/ButtonLongGong");
                Assert.True(c.Until(() => c.Active(Lg + "EnterPanel"), 30f), "room choice not shown again");
                c.Step(2);
                c.Do("click " + Lg + "EnterPanel/buttonJinBiChang");
                Assert.True(c.Until(() => Label(c, Lg + "LongGongGamePanel/PaoPanel/userInfo[0]/labelNick") == a.Nick, 30f), "my seat not shown again");
                c.Step(2);
                for (int i = 1; i < 4; i++) Assert.False(c.Active(Lg + "LongGongGamePanel/PaoPanel/userInfo[" + i + "]"));
                c.Do("click " + Lg + "LongGongGamePanel/PaoPanel/skillButton[1]");
                Assert.True(Wait(c, () => UserInfo.Role.Gold == Gold(c, a) && Gold(c, a) != 1000000, 5), "skill not answered after entering again");
            }
        }

        // ------------------------------------------------------------ PaTa

        const string Pt = Res + "PaTa/";

        [Fact]
        public void PaTaStartPaysTheFeeAndAClearedFloorDoublesUpItsBoxAndADoorLeadsToTheNextFloor()
        {
            using (Client c = new Client(fixture))
            {
                // a ShuiHuZhuan win collected first: its reply (second command 204) is no time check,
                // and the tower's fish, sent on the client's clock, swim at once
                Account a = Enter(c, GameType.SHZ, "ShuiHuZhuan");
                SpinUntil(c, a, "PanelRewardScore");
                long won = Gold(c, a) + Demo.ShuiHuZhuan.View.ShuiHuZhuanController.Instance.winGold;
                c.Do("click " + Shz + "PanelRewardScore/buttonGain");
                Assert.True(c.Until(() => UserInfo.Role.Gold == won, 10f), "win not paid");
                c.Do("click " + Shz + "panelUI/buttonExit");
                AssertBackInHall(c, a);
                Open(c, GameType.PaTa, "PaTa");
                long gold = Gold(c, a);
                Assert.True(c.Until(() => c.Active(Pt + "panelStart"), 10f));
                c.Step(2);
                c.Do("click " + Pt + "panelStart/ButtonStart");
                var director = Demo.PaTa.View.Director.Instance;
                Assert.True(c.Until(() => director.isBuYuing, 10f), "the floor did not start");
                // the start pays the floor's fee
                Assert.False(c.Active(Pt + "panelStart"));
                Assert.Equal(gold - MiniGames.Table.PaTaCost(1), Gold(c, a));
                Assert.True(c.Until(() => UserInfo.Role.Gold == Gold(c, a), 10f), "gold not taken from the server");
                // my gold on the cannon
                Assert.True(c.Until(() => Label(c, Pt + "Pao/labelCurrGold") == Gold(c, a).ToString(), 5f), "gold not shown");
                // the floor's task as its panel shows it: the fish to catch, and caught/goal
                string target = c.Find(Pt + "panelTask/spriteTargetFish").GetComponent<UISprite>().spriteName;
                Assert.StartsWith("0/", Label(c, Pt + "panelTask/labelProgress"));
                string goal = Label(c, Pt + "panelTask/labelProgress").Substring(2);
                // aim at a task fish and fire (each hit kills at the floor's chance, client-side)
                // until the floor is cleared and its award boxes come. Raising the fire rate only
                // speeds the test: it is kept on the wall clock (MousePos.Fire), which the frames
                // outrun; raised, a shot goes at each of the fire loop's polls (0.05 s of game time)
                int rate = Demo.PaTa.View.MousePos.bulletPerSec;
                Demo.PaTa.View.MousePos.bulletPerSec = 100;
                using (new BuyuJobTests.Restore(() => Demo.PaTa.View.MousePos.bulletPerSec = rate))
                    Assert.True(c.Until(() =>
                    {
                        Demo.Buyu.View.FishBase f = BuyuJobTests.FishOnScreen(x => Demo.Buyu.View.FishBase.FishImg[(FishType)x.GetFishType()] == target);
                        if (f != null)
                        {
                            c.Do(BuyuJobTests.MouseOn(f.GetFishPos()));
                            c.Do("click " + Pt + "MousePos");
                        }
                        return c.Active(Pt + "panelAward/itemPrefab(Clone)/SpriteBox");
                    }, 180f), "no award boxes");
                Assert.Equal(goal + "/" + goal, Label(c, Pt + "panelTask/labelProgress"));
                c.Do("click " + Pt + "panelAward/itemPrefab(Clone)/SpriteBox");
                Assert.True(Wait(c, () => c.Active(Pt + "panelAward/ButtonBiBei"), 10), "box not opened");
                // the opened box shows what it holds: "x" and its number
                long num = long.Parse(Label(c, Pt + "panelAward/itemPrefab(Clone)/icon/num").Substring(1));
                // double-up: the box flies up and the dice open on it
                c.Do("click " + Pt + "panelAward/ButtonBiBei");
                Assert.True(Wait(c, () => c.Active(Pt + "panelBiBei/YaZhuButtons/buttonDa"), 10), "the double-up never opened");
                Assert.Equal("+" + num, Label(c, Pt + "panelBiBei/labelNum"));
                c.Do("click " + Pt + "panelBiBei/YaZhuButtons/buttonDa");
                Assert.False(c.Active(Pt + "panelBiBei/YaZhuButtons"));
                Assert.True(Wait(c, () => c.Active(Pt + "panelMen") || c.Active(Pt + "panelBiBei/buttonGet"), 15), "no double-up result");
                if (c.Active(Pt + "panelBiBei/buttonGet"))
                {
                    // won: the box doubled; collect: it is paid (gold, diamonds or an item) and the doors come
                    Assert.Equal("+" + num * 2, Label(c, Pt + "panelBiBei/labelNum"));
                    Func<long> holdings = () => { lock (c.Server.Sync) return a.Gold + a.Diamond + a.Items.Values.Sum(); };
                    long before = holdings();
                    c.Do("click " + Pt + "panelBiBei/buttonGet");
                    Assert.True(Wait(c, () => c.Active(Pt + "panelMen"), 10), "no doors");
                    Assert.Equal(before + num * 2, holdings());
                }
                // a door: the server's next floor starts
                c.Do("click " + Pt + "panelMen/menArray[1]");
                Assert.True(Wait(c, () => director.isBuYuing, 10), "the next floor did not start");
                Assert.Equal("第2层", Label(c, Pt + "panelTask/labelLevel"));
            }
        }

        [Fact]
        public void PaTaBossFloorOpensWithItsTicket()
        {
            using (Client c = new Client(fixture))
            {
                // floor 19's ticket is item 61 (the start panel's map)
                Account a = Enter(c, GameType.PaTa, "PaTa");
                Assert.True(c.Until(() => c.Active(Pt + "panelStart"), 10f));
                c.Step(2);
                // with no ticket the box offers to buy one: the ticket's goods, for diamonds
                c.Do("click " + Pt + "panelStart/ButtonBossEnter[4]");
                Assert.True(c.Until(() => c.Active(Res + "MessageBoxA(Clone)"), 5f), "no buy offered");
                Assert.Equal("您当前拥有的挑战券不足，是否前往购买？", Label(c, Res + "MessageBoxA(Clone)/labelContent"));
                long diamonds = UserInfo.Role.shell;
                c.Step(2);
                c.Do("click " + Res + "MessageBoxA(Clone)/buttonConfirm");
                Assert.True(c.Until(() => UserItems.GetCountById(61) == 1 && UserInfo.Role.shell < diamonds, 5f), "the ticket not bought");
                Assert.True(c.Until(() => !c.Active(Res + "MessageBoxA(Clone)"), 5f));
                c.Do("click " + Pt + "panelStart/ButtonBossEnter[4]");
                Assert.True(c.Until(() => c.Active(Res + "MessageBoxA(Clone)"), 5f), "no confirmation asked");
                string ticket;
                lock (c.Server.Sync) ticket = c.Server.Content.items.Single(i => i.ID == 61).Name;
                Assert.Equal("确定要消耗一个[FFEE00FF]" + ticket + "[-]进行挑战吗？", Label(c, Res + "MessageBoxA(Clone)/labelContent"));
                c.Step(2);
                c.Do("click " + Res + "MessageBoxA(Clone)/buttonConfirm");
                var director = Demo.PaTa.View.Director.Instance;
                Assert.True(c.Until(() => director.isBuYuing, 10f), "the boss floor did not start");
                Assert.Equal("第19层", Label(c, Pt + "panelTask/labelLevel"));
                Assert.True(c.Until(() => UserItems.GetCountById(61) == 0, 5f), "the ticket still in the bag");
                Assert.Equal(20000, Gold(c, a));
            }
        }

        [Fact]
        public void PaTaStartWithoutTheFeeIsRefusedAndStaysOnTheStartPanel()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Enter(c, GameType.PaTa, "PaTa");
                lock (c.Server.Sync) a.Gold = 1000;
                Assert.True(c.Until(() => c.Active(Pt + "panelStart"), 10f));
                c.Step(2);
                c.Do("click " + Pt + "panelStart/ButtonStart");
                Assert.True(c.Until(() => c.Active(Res + "MessageBoxA(Clone)"), 10f), "no refusal shown");
                Assert.Equal("金币不足", Label(c, Res + "MessageBoxA(Clone)/labelContent"));
                Assert.False(Demo.PaTa.View.Director.Instance.isBuYuing);
                Assert.True(c.Active(Pt + "panelStart"));
                Assert.Equal(1000, Gold(c, a));
            }
        }
    }
}
