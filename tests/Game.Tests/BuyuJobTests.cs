using System;
using System.Linq;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.View;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The fishing game's jobs, driven as the start joins them: hall -> classic room list -> "Buyu"
    // scene, then the aim area, the cannon's buttons, the item buttons and the menu.
    [Collection("engine")]
    public class BuyuJobTests
    {
        /// <summary>
        /// Path prefix of the room's 2D UI: the seats under Scene, the item and skill panels, and
        /// MousePos, the object whose click fires or taps at the current mouse point.
        /// </summary>
        const string Ui = "UI Root/Resolution/2DUI";
        /// <summary>
        /// The server fixture is shared by every test in the "engine" collection. Accounts, rooms
        /// and content changes outlive a test, which is why each test makes its own account with a
        /// fresh name and restores any content value it edits.
        /// </summary>
        readonly ServerFixture fixture;

        /// <summary>
        /// xUnit builds a new instance for every test, so the static reset below runs before each
        /// test, whichever room the previous one ended in.
        /// </summary>
        public BuyuJobTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            // a room's firing switches (statics), reset when the program leaves a room
            // (Director.CollectAll); a test may end in a room
            MousePos.autoFire = false;
            MousePos.lockAutoFire = false;
        }

        // Asserts cond; on failure the message is what the screen shows and the server's last packets.
        static void Sure(Client c, bool cond)
        {
            // Returns at once on success, so the UI tree dump and the packet list are only built
            // when the assertion is about to fail.
            if (cond) return;
            string packets;
            // The last 20 log entries at most, read under the lock because the server appends to
            // the log concurrently. With 7 entries, Math.Max(0, 7 - 20) gives 0 and all 7 are
            // shown.
            lock (c.Server.Sync) { packets = string.Join(" ", c.Server.PacketLog.Skip(Math.Max(0, c.Server.PacketLog.Count - 20))); }
            // cond is false here, so this always fails, carrying the console's dump of the UI Root
            // tree and the recent packets as its message.
            Assert.True(cond, c.Console.Execute("tree UI Root") + "packets: " + packets);
        }

        // An account past the newbie room (multiple 100; setUp may change it first) logged in
        // through the login panel.
        static Account LoginNewAccount(Client c, string prefix, Action<Account> setUp = null)
        {
            // The account is created and adjusted under the server lock before the login starts.
            // MaxMultiple is set to 100 first, so a setUp can still override it (the poor-lock
            // test raises it to 900). The login itself runs outside the lock, since it needs the
            // server to answer.
            string name = HallJobTests.NewName(prefix);
            Account a;
            lock (c.Server.Sync)
            {
                a = c.Server.CreateAccount(name, "pw123456", name + "n");
                a.MaxMultiple = 100;
                if (setUp != null) setUp(a);
            }
            HallJobTests.Login(c, name, "pw123456");
            return a;
        }

        // Hall -> classic rooms -> the first room shown (multiple 100 hides the newbie room,
        // JingDianPanel.OnEnable) -> seated in "Buyu".
        static Account EnterRoom(Client c, string prefix, Action<Account> setUp = null)
        {
            // Login first: the hall's room list can only be judged once the account's multiple has
            // reached the client, which the next line waits for.
            Account a = LoginNewAccount(c, prefix, setUp);
            // the cannon multiple the hall checks rooms against comes after the login
            Sure(c, c.Until(() => UserInfo.MyCurrentMaxPaoBeishu == a.MaxMultiple, 10f));
            // Game list entry 0 opens the classic room panel; ButtonChuJi is the room button it
            // then presses.
            c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[0]");
            c.Do("click UI Root/Resolution/jingDianPanel/Game1Transform/ButtonChuJi");
            // Seated means: the own cannon exists and is active, the role is this account, and the
            // seat's gold label shows exactly the server's purse. That last part proves the purse
            // came from the server, not from a client default.
            Sure(c, c.Until(() => RolePao() != null && RolePao().gameObject.activeInHierarchy && User.Role.Id == a.Id
                && Label(RolePao().gameObject, "labelCurrGold") == a.Gold.ToString(), 30f));
            c.Step(10);   // the seat's Start (its buttons) runs on the frame after it shows
            return a;
        }

        // Taps a fish on screen until the lock request for it (221) goes out.
        static void TapAFishToLock(Client c, int mark)
        {
            // Each pass takes whichever fish is on screen now, points the mouse at it and taps.
            // Repeating matters because fish swim off and an early tap may miss, so the loop goes
            // on for up to 8 s until at least one 221 appears in the log after mark.
            Sure(c, Wait(c, () =>
            {
                FishBase fish = FishOnScreen();
                if (fish == null) return false;
                c.Do(MouseOn(fish.GetFishPos()));
                c.Do("click " + Ui + "/MousePos");
                return Count(c, mark, Packet(221)) > 0;
            }, 8000));
        }

        /// <summary>
        /// Null while no role has been set (before a seat is taken); callers check this before
        /// touching the cannon.
        /// </summary>
        static Pao RolePao()
        {
            return User.Role == null ? null : Pao.GetRolePao();
        }

        static string Seat()
        {
            // The own seat's UI path, built from the seat object's name under Scene, so button
            // paths follow whichever seat the server gave.
            return Ui + "/Scene/" + RolePao().gameObject.name;
        }

        static string Label(GameObject root, string child)
        {
            // Null when the child is missing. A child that exists is assumed to carry a UILabel.
            Transform t = root.transform.Find(child);
            return t == null ? null : t.GetComponent<UILabel>().text;
        }

        // The log's length now: Count counts from here (the log holds every test's packets).
        static int Mark(Client c)
        {
            // Taken under the lock so the index matches one consistent log length.
            lock (c.Server.Sync) { return c.Server.PacketLog.Count; }
        }

        static int Count(Client c, int mark, string packet)
        {
            // Exact string matches only, so the packet must be built with Packet for the current
            // game.
            lock (c.Server.Sync) { return c.Server.PacketLog.Skip(mark).Count(p => p == packet); }
        }

        static string Packet(int sec)
        {
            // Log entries have the form "<gameId>/<second command>"; for example game 2001 and a
            // shot give "2001/214". The game id comes from the client's current game, so this is
            // only meaningful once a game has been chosen.
            return Demo.Common.Model.Game.GetOne().GetGameId() + "/" + sec;
        }

        // fires at the middle of the water until a shot (214) goes out
        static void ShootOnce(Client c, int mark)
        {
            // A point in the middle of the water in screen pixels, clear of the seat's buttons.
            c.Do("mouse 960 700");
            // Clicks every frame until a 214 shows up, so more than one shot may go out before the
            // check sees it. Callers therefore multiply by Count rather than assume a single shot.
            Sure(c, Wait(c, () =>
            {
                c.Do("click " + Ui + "/MousePos");
                return Count(c, mark, Packet(214)) > 0;
            }, 3000));
        }

        // Runs frames with a little real time in each, for what the server does on its own clock.
        static bool Wait(Client c, Func<bool> cond, int ms)
        {
            // The deadline is wall-clock time, not frames. Each pass runs one frame and sleeps 5
            // ms so the server's timers can advance. The final cond() after the loop gives the
            // condition one last look once time is up.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (cond()) return true;
                c.Step(1);
                System.Threading.Thread.Sleep(5);
            }
            return cond();
        }

        // The mouse on a point of the table: the console's mouse is in screen pixels, the fish in the
        // 1920x1080 design space (the loading scene sets the window to 1600x900; PositionUtil.RealPos2Default).
        internal static string MouseOn(Vector3 p)
        {
            // Design coordinates are scaled to the window. For example, a fish at design (960,
            // 540) with DefaultWidth 1920, DefaultHeight 1080 and a 1600x900 screen gives "mouse
            // 800 450". The casts truncate toward zero.
            return "mouse " + (int)(p.x * Screen.width / Demo.Lib.PositionUtil.DefaultWidth) + " " + (int)(p.y * Screen.height / Demo.Lib.PositionUtil.DefaultHeight);
        }

        // A live fish (of those kept by which) well inside the screen, or null.
        internal static FishBase FishOnScreen(Func<FishBase, bool> which = null)
        {
            // The first qualifying fish in the map's iteration order wins. Null entries and fish
            // already marked dead are skipped.
            foreach (FishBase f in FishBase.fishMap.Values)
            {
                if (f == null || f.m_dead || which != null && !which(f)) continue;
                Vector3 p = f.GetFishPos();
                // The bounds keep a margin from every edge of the 1920x1080 design space, so the
                // fish is still on screen when the tap lands a frame or more later.
                if (p.x > 300 && p.x < 1620 && p.y > 300 && p.y < 900) return f;
            }
            return null;
        }

        /// <summary>
        /// Checks the seat against the server account (nick, worn title, diamonds, cannon multiple)
        /// and that the server's fish appear and move.
        /// </summary>
        [Fact]
        public void EnteringAClassicRoomSeatsThePlayerWithTheServersPurseAndMultiple()
        {
            using (Client c = new Client(fixture))
            {
                // TitleId 1 is set before login, so the seat must show the sprite "userTitle_1".
                Account a = EnterRoom(c, "byin", x => x.TitleId = 1);
                Session s;
                lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                Assert.NotNull(s.Room);
                Assert.Equal("Buyu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                GameObject seat = RolePao().gameObject;
                Assert.Equal(a.Nick, RolePao().labelNick.text);
                Assert.Equal("userTitle_1", RolePao().spriteTitle.spriteName);   // the title worn
                Assert.Equal(a.Diamond.ToString(), Label(seat, "labelCurrZuan"));
                // The expected multiple is the server content's entry at the seat's bullet type,
                // for example cannonMultiples[2] when BulletType is 2.
                int multiple = c.Server.Content.cannonMultiples[s.Seat.BulletType];
                Sure(c, c.Until(() => Label(seat, "paoTypeScore") == multiple.ToString(), 5f));
                // the room's fish swim in the water, under the server's ids, along their paths
                FishBase fish = null;
                Sure(c, Wait(c, () => (fish = FishOnScreen()) != null, 5000));
                // The client's fish id must be a key in the server room's fish, proving the fish
                // came from the server under the same id.
                lock (c.Server.Sync) { Assert.True(s.Room.Fish.ContainsKey(fish.id)); }
                Vector3 from = fish.GetFishPos();
                // Ten frames are enough for a swimming fish to change position; an equal position
                // would mean it is not following a path.
                c.Step(10);
                Assert.NotEqual(from, fish.GetFishPos());
            }
        }

        /// <summary>
        /// CatchScale 0 means no hit pays anything, so the gold only falls by what the shots cost.
        /// </summary>
        [Fact]
        public void AShotCostsTheMultipleTheLabelShowsTheServersGoldAndMinusLowersTheCost()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))   // a stray hit pays nothing
            {
                Account a = EnterRoom(c, "byfire");
                int[] m = c.Server.Content.cannonMultiples;
                // The room's current multiple is found in the server's list. The second round uses
                // index - 1, so this test needs that multiple not to be the first entry.
                int index = Array.IndexOf(m, GameCommonMultiple());
                // a shot at the room's multiple, then, after the minus button, one at the lower one
                for (int step = 0; step < 2; step++)
                {
                    if (step == 1)
                    {
                        // After the minus press, the test waits until the seat's label shows the
                        // next lower multiple before it fires again.
                        c.Do("click " + Seat() + "/buttonDecCannonBullet");
                        Sure(c, c.Until(() => Label(RolePao().gameObject, "paoTypeScore") == m[index - 1].ToString(), 5f));
                    }
                    int mark = Mark(c);
                    long before = a.Gold;
                    ShootOnce(c, mark);
                    // Waits for the server to debit at least once; a.Gold is the server's own
                    // account.
                    Sure(c, Wait(c, () => a.Gold < before, 2000));
                    // Expected purse: the multiple in use times every 214 logged since mark. For
                    // example, before 10000, multiple 100 and 2 logged shots give 9800.
                    long after = before - m[index - step] * Count(c, mark, Packet(214));
                    Assert.Equal(after, a.Gold);
                    Sure(c, c.Until(() => Label(RolePao().gameObject, "labelCurrGold") == after.ToString(), 5f));
                }
            }
        }

        /// <summary>
        /// Every hit catches here. The test checks the collision report, the payout on the seat
        /// label, the notice marquee and the lucky wheel's first task.
        /// </summary>
        [Fact]
        public void ABulletThatHitsAFishCatchesItAndTheLabelShowsThePayout()
        {
            using (Client c = new Client(fixture))
            {
                // one catch short of the lucky wheel's first task
                Account a = EnterRoom(c, "bycatch", x => x.CatchCount = 49);
                int mark = Mark(c);
                // The threshold is lowered only for this block. The Restore below puts it back
                // when the block ends, including when an assertion throws.
                long big = c.Server.Content.noticeMinGold;
                c.Server.Content.noticeMinGold = 1;   // any catch is big enough for the notice marquee
                using (new Restore(() => c.Server.Content.noticeMinGold = big))
                using (Catching(c, 1e9))   // every reported hit catches
                {
                    // aim at a fish on screen and shoot until a bullet of ours hits one
                    Sure(c, Wait(c, () =>
                    {
                        FishBase f = FishOnScreen();
                        if (f != null)
                        {
                            Vector3 p = f.GetFishPos();
                            c.Do(MouseOn(p));
                            c.Do("click " + Ui + "/MousePos");
                        }
                        return a.Caught.Count > 0;
                    }, 15000));
                    // the catch runs on the notice marquee
                    Sure(c, c.Until(() => c.Active("UI Root/Resolution/NoticePanel(Clone)")
                        && c.Do("tree UI Root/Resolution/NoticePanel(Clone)").Contains("恭喜" + a.Nick), 5f));
                }
                // 271 is the hit report, the same second command Bot.Hit sends, so the client must
                // have reported a bullet touching a fish.
                Assert.True(Count(c, mark, Packet(271)) > 0);
                // The payout is what the purse holds beyond the new account's gold minus the
                // shots' cost. For example, newUser gold 10000, multiple 100 and 3 shots leave
                // 9700 without a catch; a purse of 10500 means 800 was paid.
                long paid = a.Gold - (c.Server.Content.newUser.gold - GameCommonMultiple() * Count(c, mark, Packet(214)));
                Assert.True(paid > 0);
                // the label follows the coins: the payout shows once they have flown (3 s)
                Sure(c, Wait(c, () => Label(RolePao().gameObject, "labelCurrGold") == a.Gold.ToString(), 6000));
                // the catch reaches the wheel's first task: done, and its crystal is in the bag and the count
                Sure(c, c.Until(() => Demo.Common.Activity.LotteryModel.GetOne(11).GetDicTaskInfo()[1].rewardGetStatus
                    && UserItems.GetCountById(15) == 1 && MoJingModel.Instance.MoJingNum == 1, 5f));
            }
        }

        /// <summary>
        /// A plus press beyond what the account has unlocked must show the unlock tip and fire
        /// nothing.
        /// </summary>
        [Fact]
        public void APlusPastTheUnlockedMultipleShowsTheUnlockTipAndHoldsFire()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "byinc");
                int mark = Mark(c);
                // a new account has unlocked up to its MaxMultiple; the room goes higher
                c.Do("click " + Seat() + "/buttonAddCannonBullet");
                Sure(c, c.Until(() => UnlockCannonTipsPanel.isShowing(), 5f));
                // Confirms the premise: the room's multiple now shown is above what the new
                // account has unlocked.
                Assert.True(GameCommonMultiple() > a.MaxMultiple);
                c.Do("mouse 960 700");
                // The condition is always false, so this clicks for the full 600 ms on purpose.
                // The returned value is ignored; the two asserts below check that no click fired.
                Wait(c, () => { c.Do("click " + Ui + "/MousePos"); return false; }, 600);
                Assert.Equal(0, Count(c, mark, Packet(214)));
                Assert.Equal(c.Server.Content.newUser.gold, a.Gold);
                // the tip's close button goes back to the highest unlocked multiple
                c.Step(2);
                c.Do("click UI Root/Resolution/UnlockCannonTipsPanel/buttonClose");
                Sure(c, c.Until(() => !UnlockCannonTipsPanel.isShowing() && GameCommonMultiple() == a.MaxMultiple, 5f));
            }
        }

        /// <summary>
        /// Item 103 is the power-lock item, here bought with buttonKuangBaos[0]. The test checks
        /// that shots fired while locked on a fish cost twice the multiple.
        /// </summary>
        [Fact]
        public void ThePowerLockItemThenATapLocksThatFishAndTheCannonFiresAtItByItselfAtTwiceTheCost()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))   // the locked fish stays
            {
                Account a = EnterRoom(c, "bylock", x => x.Items[103] = 1);
                int m = GameCommonMultiple();
                int mark = Mark(c);
                c.Do("click " + Ui + "/KuangBaoPanel/buttonKuangBaos[0]");
                Sure(c, c.Until(() => User.Role.IsLocked, 5f));
                // The server has taken the one item given in setUp.
                Assert.Equal(0, a.Items[103]);
                // no fish chosen yet (pick mode): a tap on empty water fires at the plain cost
                Vector3 water = new Vector3(20, 20, 0);
                c.Do(MouseOn(water));
                Sure(c, Wait(c, () =>
                {
                    // Taps only while no fish is found at that point, so the shot cannot pick a
                    // fish to lock. The wait ends at the first 214.
                    if (FishBase.GetFishByPos(water) == null) c.Do("click " + Ui + "/MousePos");
                    return Count(c, mark, Packet(214)) > 0;
                }, 3000));
                // No 221 (lock request) went out, so the tap fired as a plain shot.
                Assert.Equal(0, Count(c, mark, Packet(221)));
                Sure(c, Wait(c, () => a.Gold < c.Server.Content.newUser.gold, 2000));
                int plainShots = Count(c, mark, Packet(214));
                // Every shot so far was plain. For example, gold 10000, m 100 and 2 shots give
                // 9800.
                long plain = c.Server.Content.newUser.gold - m * plainShots;
                Sure(c, c.Until(() => Label(RolePao().gameObject, "labelCurrGold") == plain.ToString(), 5f));
                TapAFishToLock(c, mark);
                Session s;
                lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                Sure(c, c.Until(() => User.Role.lockFishId != -1, 5f));
                // The locked fish the client shows must be the one the server recorded for the
                // seat.
                Assert.Equal(s.Seat.LockFishId, User.Role.lockFishId);
                // the fish under the tap (or the nearest one, FishBase.GetFishByPos), live on screen
                Assert.NotNull(FishBase.GetOne(User.Role.lockFishId));
                // with no more presses the cannon keeps firing at the locked fish, each shot at x2:
                // unlocked, it stops, and the seat shows the purse less twice the multiple a shot
                Assert.True(User.Role.isBigLocked);
                // More than two shots beyond the plain ones, with no clicks in between, shows the
                // cannon firing on its own.
                Sure(c, Wait(c, () => Count(c, mark, Packet(214)) > plainShots + 2, 3000));
                c.Do("click " + Ui + "/SkillPanel/buttonSuoDing");
                Sure(c, c.Until(() => !User.Role.IsLocked, 5f));
                // Each locked shot costs 2m. For example, plain 9800, m 100 and 4 locked shots
                // give 9800 - 800 = 9000.
                Sure(c, Wait(c, () => Label(RolePao().gameObject, "labelCurrGold")
                    == (plain - 2L * m * (Count(c, mark, Packet(214)) - plainShots)).ToString(), 3000));
            }
        }

        /// <summary>
        /// With the purse able to pay a plain shot but not a locked one, the locked cannon must
        /// stay silent.
        /// </summary>
        [Fact]
        public void ALockedShotThePurseCannotPayForIsNotFired()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                EnterRoom(c, "bylockpoor", x => { x.Items[103] = 1; x.Gold = 3000; x.MaxMultiple = 900; });
                int m = GameCommonMultiple();
                int mark = Mark(c);
                c.Do("click " + Ui + "/KuangBaoPanel/buttonKuangBaos[0]");
                Sure(c, c.Until(() => User.Role.IsLocked, 5f));
                TapAFishToLock(c, mark);
                Sure(c, c.Until(() => User.Role.isBigLocked && User.Role.lockFishId != -1, 5f));
                // what the tap's shot left pays a plain shot, not a locked one at twice the cost
                int shots = Count(c, mark, Packet(214));
                long gold = User.Role.Gold;
                // Confirms the setup: what is left pays one plain shot and not a locked one. For m
                // 1000 the purse must be between 1000 and 1999.
                Assert.True(m <= gold && gold < 2 * m);
                // Thirty frames without any new 214 and with an unchanged purse mean no locked
                // shot went out.
                c.Step(30);
                Assert.Equal(shots, Count(c, mark, Packet(214)));
                Assert.Equal(gold, User.Role.Gold);
            }
        }

        /// <summary>
        /// Menu back, then the confirm box: the server must clear the session's room and seat, and
        /// the client must return to the "main" scene.
        /// </summary>
        [Fact]
        public void LeavingThroughTheMenuFreesTheSeatAndBringsBackTheHall()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "byout");
                Session s;
                lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                c.Do("click " + Ui + "/MenuPanel/buttonBack");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/MessageBox(Clone)/buttonConfirm"), 5f));
                c.Do("click UI Root/Resolution/MessageBox(Clone)/buttonConfirm");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/MainPanel"), 30f));
                // Read without the lock, after the client is already back in the hall.
                Assert.Null(s.Room);
                Assert.Null(s.Seat);
                Assert.Equal("main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }

        /// <summary>
        /// Without a monthly card, the auto-fire button opens the card window instead of starting
        /// auto fire.
        /// </summary>
        [Fact]
        public void AutoFireWithoutAMonthlyCardOpensTheCardWindowAndFiresNothing()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "byauto");
                int mark = Mark(c);
                c.Do("click " + Ui + "/AutoFirePanel/buttonAutoFire");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/YueKaPanel(Clone)"), 5f));
                Assert.False(MousePos.autoFire);
                // Sixty frames with no 214 and an untouched purse show that nothing fired.
                c.Step(60);
                Assert.Equal(0, Count(c, mark, Packet(214)));
                Assert.Equal(c.Server.Content.newUser.gold, a.Gold);
            }
        }

        /// <summary>
        /// A second press on the lock button releases the lock on both sides, costs no further
        /// item, and stops the cannon.
        /// </summary>
        [Fact]
        public void TheLockButtonAgainUnlocksAndTheCannonStopsFiring()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                Account a = EnterRoom(c, "byunlock");
                int mark = Mark(c);
                c.Do("click " + Ui + "/SkillPanel/buttonSuoDing");
                Sure(c, c.Until(() => User.Role.IsLocked, 5f));
                // Taps fish on screen until the client has a locked fish id.
                Sure(c, Wait(c, () =>
                {
                    FishBase fish = FishOnScreen();
                    if (fish == null) return false;
                    Vector3 p = fish.GetFishPos();
                    c.Do(MouseOn(p));
                    c.Do("click " + Ui + "/MousePos");
                    return User.Role.lockFishId != -1;
                }, 8000));
                c.Do("click " + Ui + "/SkillPanel/buttonSuoDing");
                // Both the lock state and the locked fish id must clear; the server's seat is
                // checked next.
                Sure(c, c.Until(() => !User.Role.IsLocked && User.Role.lockFishId == -1, 5f));
                Session s;
                lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                Assert.Equal(-1, s.Seat.LockFishId);
                Assert.False(MousePos.lockAutoFire);
                // unlocking costs no item
                Assert.Equal(c.Server.Content.newUser.items["96"] - 1, a.Items[96]);
                // 500 ms lets shots already sent reach the log. The count taken after that must
                // then stay the same for another second.
                Wait(c, () => false, 500);
                int shots = Count(c, mark, Packet(214));
                Wait(c, () => false, 1000);
                Assert.Equal(shots, Count(c, mark, Packet(214)));
            }
        }

        /// <summary>
        /// Bomb (item 95): the fish it takes die on the client, the purse grows, and the skill
        /// button's count drops by one.
        /// </summary>
        [Fact]
        public void TheBombCatchesTheFishInTheWaterAndPaysThePlayer()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "bybomb");
                long items = a.Items[95], before = a.Gold;
                Sure(c, Wait(c, () => FishOnScreen() != null, 5000));
                // the bomb takes the oldest fish of the room (FishRoom.BombFish of them)
                int[] oldest;
                // The room's first FishRoom.BombFish ids, read under the lock, are the fish the
                // comment above says the bomb takes.
                lock (c.Server.Sync) { oldest = c.Server.SessionOf(a.Id).Room.Fish.Keys.Take(FishRoom.BombFish).ToArray(); }
                // Only those fish the client has already created and that are not dead can be
                // checked on screen.
                FishBase[] shown = oldest.Select(id => FishBase.GetOne(id)).Where(f => f != null && !f.m_dead).ToArray();
                Assert.NotEmpty(shown);
                c.Do("click " + Ui + "/SkillPanel/buttonZhaDan");
                Sure(c, Wait(c, () => a.Gold > before, 3000));
                Assert.Equal(items - 1, a.Items[95]);
                // they die here; the payout shows once their coins have flown
                Sure(c, Wait(c, () => shown.All(f => f.m_dead || !FishBase.fishMap.ContainsValue(f)), 3000));
                Sure(c, Wait(c, () => Label(RolePao().gameObject, "labelCurrGold") == a.Gold.ToString(), 5000));
                // The button's own count must match what the server left (items - 1).
                Sure(c, c.Until(() => c.Find(Ui + "/SkillPanel/buttonZhaDan").GetComponent<SkillWidget>().GetNum() == items - 1, 5f));
            }
        }

        /// <summary>
        /// Freeze (item 97): fish that moved before stop moving.
        /// </summary>
        [Fact]
        public void TheFreezeItemStopsEveryFish()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "byfreeze", x => x.Items[97] = 1);
                FishBase fish = null;
                Sure(c, Wait(c, () => (fish = FishOnScreen()) != null, 5000));
                Vector3 at = fish.GetFishPos();
                c.Step(3);
                // Proves the fish moves before the freeze, so an unchanged position afterwards
                // means something.
                Assert.NotEqual(at, fish.GetFishPos());
                c.Do("click " + Ui + "/SkillPanel/buttonBingDong");
                Sure(c, Wait(c, () => a.Items[97] == 0, 3000));
                // a skill used: the skill activity (5) counts it
                Sure(c, c.Until(() => Demo.Common.Activity.TreasureGiftModel.GetOne(5).GetTargetNum() == 1, 3f));
                // once the freeze arrives the fish stays where it is
                Sure(c, Wait(c, () => { at = fish.GetFishPos(); c.Step(3); return at == fish.GetFishPos(); }, 3000));
                // Fifteen more frames must still leave the fish at that same point.
                c.Step(15);
                Assert.Equal(at, fish.GetFishPos());
            }
        }

        /// <summary>
        /// A bot already at table 3 of game type 4 makes the boss room list show that table with
        /// one player; a tap on the row seats the player there.
        /// </summary>
        [Fact]
        public void ABossRoomListsItsTablesWithTheirPlayersAndATapSitsAtThatTable()
        {
            using (Client c = new Client(fixture))
            {
                Account a = LoginNewAccount(c, "byboss");
                using (Bot bot = new Bot(c, 4, 3))
                {
                    // Waits until the server has put the bot in a room before the list is opened,
                    // so the row can show its player.
                    Sure(c, Wait(c, () => { lock (c.Server.Sync) { Session b = c.Server.SessionOf(bot.Account.Id); return b != null && b.Room != null; } }, 3000));
                    c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[0]");
                    c.Do("click UI Root/Resolution/jingDianPanel/ButtonBossDaoDan");
                    // the row of table 3 shows its one player
                    GameObject row = null;
                    // "1/4" is the row's progress label: one player seated out of four.
                    Sure(c, c.Until(() => (row = TableRow(c, "3")) != null && Label(row, "JinDuTiao/labelJinDu") == "1/4", 10f));
                    // (the rows share one name: the console's click, sent to this one)
                    row.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    row.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    row.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Sure(c, c.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Buyu"
                        && RolePao() != null && RolePao().gameObject.activeInHierarchy && User.Role.Id == a.Id, 30f));
                    Session s, b2;
                    lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); b2 = c.Server.SessionOf(bot.Account.Id); }
                    // The player sits at table 3, in the same server room object as the bot.
                    Assert.Equal(3, s.Room.TableId);
                    Assert.Same(b2.Room, s.Room);
                    Sure(c, c.Until(() => PaoOf(bot.Account.Id) != null && PaoOf(bot.Account.Id).gameObject.activeInHierarchy, 5f));
                }
            }
        }

        /// <summary>
        /// Scans the grid's children in order, since enumerating a Transform gives its children.
        /// Returns the first active row whose LabelDeskId text equals deskId, or null when the grid
        /// is missing or inactive.
        /// </summary>
        static GameObject TableRow(Client c, string deskId)
        {
            GameObject grid = c.Find("UI Root/Resolution/BossZhuanChangPanel/gridTable");
            if (grid == null || !grid.activeInHierarchy) return null;
            foreach (Transform row in grid.transform)
            {
                if (row.gameObject.activeInHierarchy && Label(row.gameObject, "LabelDeskId") == deskId) return row.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Race: the sign-up fee is paid once, shots spend race bullets instead of gold, and ending
        /// the race early pays the first-place reward and leads back to the hall.
        /// </summary>
        [Fact]
        public void SigningUpForARaceSeatsThePlayerWithItsBulletsAShotUsesOneAndItsAwardLeadsBackToTheHall()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                Account a = LoginNewAccount(c, "byrace");
                long before = a.Gold;
                c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[1]");
                c.Do("click UI Root/Resolution/JingJiChangPanel/Button8Ren");
                // The sign-up panel must show the server content's fee before the button is
                // pressed.
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/BaoMingPanel/buttonSignUp")
                    && c.Find("UI Root/Resolution/BaoMingPanel/labelSignUpGold").GetComponent<UILabel>().text == c.Server.Content.race.signUpGold.ToString(), 10f));
                c.Do("click UI Root/Resolution/BaoMingPanel/buttonSignUp");
                // one sign-up is enough here (content race.peopleNum): the race starts
                Sure(c, c.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BuyuRace"
                    && RolePao() != null && RolePao().gameObject.activeInHierarchy && User.Role.Id == a.Id, 30f));
                c.Step(10);
                int mark = Mark(c);
                int bullets = c.Server.Content.race.limitBulletCount;
                const string label = Ui + "/RacePanel/labelBulletNum";
                // The label reads "count/count" before any shot, for example "50/50".
                Sure(c, c.Until(() => c.Find(label).GetComponent<UILabel>().text == bullets + "/" + bullets, 5f));
                Assert.Equal(before - c.Server.Content.race.signUpGold, a.Gold);
                ShootOnce(c, mark);
                Session s;
                lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                // The label must match the seat's remaining bullets over the starting number.
                Sure(c, Wait(c, () => c.Find(label).GetComponent<UILabel>().text == s.Seat.BulletsLeft + "/" + bullets, 3000));
                // Each logged 214 used one bullet. For example, 50 bullets and 2 shots leave 48.
                Assert.Equal(bullets - Count(c, mark, Packet(214)), s.Seat.BulletsLeft);
                // the shots cost race bullets, not gold
                Assert.Equal(before - c.Server.Content.race.signUpGold, a.Gold);
                // the ranking and the time left, asked for while the race runs
                Sure(c, Wait(c, () => c.Find(Ui + "/RankListPanel/labelMyRank").GetComponent<UILabel>().text == "1"
                    && !string.IsNullOrEmpty(c.Find(Ui + "/RankListPanel/labelRemainTime").GetComponent<UILabel>().text), 8000));
                before = a.Gold;
                // Setting the end time to now makes the server end the race on its next check.
                lock (c.Server.Sync) { s.Room.RaceEndsAt = DateTime.Now; }
                Sure(c, Wait(c, () => c.Active(Ui + "/RacePanel/raceAward"), 3000));
                Assert.Equal("第1名", c.Find(Ui + "/RacePanel/raceAward/labelRank").GetComponent<UILabel>().text);
                // Only the first reward entry's itemNum is added, and it is compared to gold, so
                // the first-place reward is expected to be gold.
                Assert.Equal(before + c.Server.Content.race.rewards[0].itemNum, a.Gold);
                c.Do("click " + Ui + "/RacePanel/raceAward/buttonOk");
                Sure(c, c.Until(() => SceneName() == "main" && c.Active("UI Root/Resolution/MainPanel"), 30f));
                // After the award's OK, the server has cleared both room and game for the session.
                Assert.Null(s.Room);
                Assert.Null(s.Game);
                Sure(c, c.Until(() => UserInfo.Role.Gold == a.Gold, 5f));
            }
        }

        /// <summary>
        /// The server refuses the lock item while the client's bag still shows some; the client
        /// must show the refusal and lock nothing.
        /// </summary>
        [Fact]
        public void TheLockItemRefusedByTheServerToastsItsReasonAndLocksNothing()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "bylock0");
                // the bag the client holds still shows the items; the server has none left
                lock (c.Server.Sync) { a.Items[96] = 0; }
                c.Do("click " + Ui + "/SkillPanel/buttonSuoDing");
                Sure(c, c.Until(() => c.Do("tree UI Root/Resolution").Contains("道具不足"), 5f));
                Assert.False(User.Role.IsLocked);
                // the bag is asked for again and the button shows what is left
                Sure(c, c.Until(() => UserItems.GetCountById(96) == 0, 5f));
                Sure(c, c.Until(() => c.Find(Ui + "/SkillPanel/buttonSuoDing").GetComponent<SkillWidget>().GetNum() == 0, 5f));
            }
        }

        /// <summary>
        /// An empty purse stops the cannon and offers gift packs and relief gold; the relief
        /// refills the purse and firing works again.
        /// </summary>
        [Fact]
        public void OutOfGoldTheCannonStopsAndOffersReliefGoldThatRefillsThePurse()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))   // the shots only spend
            {
                // just enough to enter the room, ten shots at its multiple
                Account a = EnterRoom(c, "byrelief", x => x.Gold = 1000);
                int mark = Mark(c);
                c.Do("mouse 960 700");
                // Clicks each frame until the server purse reaches exactly 0, which 1000 gold at
                // the room's multiple allows.
                Sure(c, Wait(c, () =>
                {
                    c.Do("click " + Ui + "/MousePos");
                    return a.Gold == 0;
                }, 8000));
                Sure(c, c.Until(() => Label(RolePao().gameObject, "labelCurrGold") == "0", 5f));
                // Every shot fired so far; the next press must not add to this count.
                int shots = Count(c, mark, Packet(214));
                // once the shots are gone, the next press fires nothing, offers the gift packs and
                // asks for the day's relief gold
                // the shots in the water fly out their life (Bullet.LifeTime) in game time
                Sure(c, c.Until(() => User.Role.getBulletNum() == 0, 20f));
                c.Do("click " + Ui + "/MousePos");
                Sure(c, c.Until(() => Window_bydjsLiBao.instance != null, 3f));
                Sure(c, Wait(c, () => c.Active(Ui + "/JiuJiJin/JiuJiJin"), 3000));
                // No shot went out for that press.
                Assert.Equal(shots, Count(c, mark, Packet(214)));
                c.Do("click " + Ui + "/JiuJiJin/JiuJiJin");
                // Pressing the relief button must raise the server purse above 0.
                Sure(c, Wait(c, () => a.Gold > 0, 3000));
                Sure(c, Wait(c, () => Label(RolePao().gameObject, "labelCurrGold") == a.Gold.ToString(), 5000));
                // and the cannon fires again
                Sure(c, Wait(c, () =>
                {
                    c.Do("click " + Ui + "/MousePos");
                    return Count(c, mark, Packet(214)) > shots;
                }, 3000));
            }
        }

        /// <summary>
        /// Warhead (item 94): armed from its panel, then a tap on a gold fish kills it without
        /// firing a bullet, pays the warhead's worth and drops a diamond.
        /// </summary>
        [Fact]
        public void AWarheadArmedFromItsPanelThenATapOnAGoldFishKillsItForTheWarheadsWorth()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                Account a = EnterRoom(c, "byhead", x => x.Items[94] = 1);
                Session s;
                lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                // the warhead panel opens on its toggle and shows its five warheads
                c.Do("click " + Ui + "/DanTouPanel/buttonToggle");
                Sure(c, c.Until(() => c.Active(Ui + "/DanTouPanel/dantous[0]"), 5f));
                c.Do("click " + Ui + "/DanTouPanel/dantous[0]");   // 94, the plain warhead
                // Armed on both sides: the client's ready type and the server seat's ReadyDanTou
                // are both 94.
                Sure(c, c.Until(() => User.Role.readyDanTouType == 94 && s.Seat.ReadyDanTou == 94, 5f));
                // a gold fish (type 202) swims in; a tap on it fires the warhead
                LiveFish gold;
                lock (c.Server.Sync)
                {
                    // Spawned and broadcast under the lock as a type-202 fish from the content
                    // list; 207 carries the fish message so the client creates it.
                    gold = s.Room.SpawnAs(c.Server.Content.fish.First(f => f.type == 202), 202, DateTime.Now.Ticks);
                    s.Room.Broadcast(207, FishRoom.FishMsg(gold));
                }
                long before = a.Gold, diamonds = a.Diamond;
                int mark = Mark(c);
                // Taps the gold fish while it is alive on the client, until the server has spent
                // the warhead.
                Sure(c, Wait(c, () =>
                {
                    FishBase f = FishBase.GetOne(gold.Id);
                    if (f != null && !f.m_dead)
                    {
                        Vector3 p = f.GetFishPos();
                        c.Do(MouseOn(p));
                        c.Do("click " + Ui + "/MousePos");
                    }
                    return a.Items[94] == 0;
                }, 8000));
                // The taps sent no 214, so the kill came from the warhead and not from shots.
                Assert.Equal(0, Count(c, mark, Packet(214)));   // the taps fired no bullet
                Sure(c, c.Until(() => User.Role.readyDanTouType == 0, 5f));
                // The expected gain is the content's WorthGold for item 94, for example 5000 on a
                // purse of 10000 gives 15000.
                long worth = c.Server.Content.items.First(i => i.ID == 94).WorthGold;
                Assert.Equal(before + worth, a.Gold);
                // a gold fish drops a diamond (content fish drops)
                Assert.Equal(diamonds + 1, a.Diamond);
                Sure(c, Wait(c, () => FishBase.GetOne(gold.Id) == null || FishBase.GetOne(gold.Id).m_dead, 3000));
                Sure(c, Wait(c, () => Label(RolePao().gameObject, "labelCurrGold") == a.Gold.ToString(), 6000));
            }
        }

        /// <summary>
        /// Summon (item 98): a fish of type 600 to 615 appears, the item is spent, and the client
        /// records this account as the caller.
        /// </summary>
        [Fact]
        public void TheSummonItemBringsAGoldFishInItsSummonedForm()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "bysummon", x => x.Items[98] = 1);
                c.Do("click " + Ui + "/SkillPanel/buttonZhaoHuan");
                Sure(c, Wait(c, () => FishBase.fishMap.Values.Any(f => f.fishType >= 600 && f.fishType <= 615), 3000));
                Assert.Equal(0, a.Items[98]);
                Assert.Equal(a.Id, FishBase.lastCallFishUserId);
            }
        }

        /// <summary>
        /// Buys cannon 100 for diamonds through the change window's shop, then puts it on through
        /// the same window.
        /// </summary>
        [Fact]
        public void TheCannonShopSellsACannonForDiamondsAndTheChangeWindowPutsItOn()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "bycannon", x => x.Diamond = 100);
                var cannon = c.Server.Content.cannons.First(x => x.cannonId == 100);
                long gold = a.Gold;
                // cannon change window -> its unlock button -> the shop, one row per cannon on sale
                c.Do("click " + Ui + "/ButtonPanel/ChangePaoButton");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/PaoChange/buttonUnlock"), 5f));
                // Two frames let the window's buttons be wired in Start before the click.
                c.Step(2);
                c.Do("click UI Root/Resolution/PaoChange/buttonUnlock");
                PaoGoods row = null;
                // Shop rows are found by component, as the row whose paoId is 100.
                Sure(c, c.Until(() => (row = UnityEngine.Object.FindObjectsOfType<PaoGoods>().FirstOrDefault(g => g.paoId == 100)) != null, 5f));
                c.Step(2);
                // OnClick is sent straight to the row's buy button instead of clicking by path.
                row.BuyButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                Sure(c, c.Until(() => Demo.Common.Model.UserCannons.cannonMap.ContainsKey(100), 5f));
                // Cost and bonus come from the content's cannon entry. For example, NoLimitWorth
                // 60 leaves 40 of the 100 diamonds.
                Assert.Equal(100 - cannon.NoLimitWorth, a.Diamond);
                Assert.Equal(gold + cannon.NoLimitReward, a.Gold);
                // the room's labels follow the purse
                Sure(c, c.Until(() => Label(RolePao().gameObject, "labelCurrZuan") == a.Diamond.ToString(), 5f));
                // the change window lists it now; choosing it puts it on the cannon
                c.Do("click " + Ui + "/ButtonPanel/ChangePaoButton");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/PaoChange/grid/pao_100"), 5f));
                c.Do("click UI Root/Resolution/PaoChange/grid/pao_100");
                Sure(c, c.Until(() => RolePao().cannonId == 100, 5f));
                Assert.Equal(100, a.CannonId);
            }
        }

        /// <summary>
        /// Skin 84 is on a new user's skin list; choosing it sets the seat's skin, and choosing
        /// skin 0 puts it back with the sprite "bottom_1".
        /// </summary>
        [Fact]
        public void TheSkinTabPutsANewUsersSkinOnTheCannon()
        {
            using (Client c = new Client(fixture))
            {
                EnterRoom(c, "byskin");
                // Waits until the client's skin list has received skin 84 before the window is
                // opened.
                Sure(c, c.Until(() => Demo.Common.Model.UserCannons.skinList.Contains(84), 5f));
                c.Do("click " + Ui + "/ButtonPanel/ChangePaoButton");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/PaoChange/buttonSkinTab"), 5f));
                c.Step(2);
                c.Do("click UI Root/Resolution/PaoChange/buttonSkinTab");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/PaoChange/grid/skin_84"), 5f));
                // The row's LabelName must show the expected name for skin 84.
                Assert.Equal("花仙子", Label(c.Find("UI Root/Resolution/PaoChange/grid/skin_84"), "LabelName"));
                c.Do("click UI Root/Resolution/PaoChange/grid/skin_84");
                Sure(c, c.Until(() => RolePao().skinId == 84, 5f));
                // the plain cannon in the tab puts it off
                c.Do("click " + Ui + "/ButtonPanel/ChangePaoButton");
                c.Do("click UI Root/Resolution/PaoChange/buttonSkinTab");
                Assert.Equal("默认炮台", Label(c.Find("UI Root/Resolution/PaoChange/grid/skin_0"), "LabelName"));
                c.Do("click UI Root/Resolution/PaoChange/grid/skin_0");
                Sure(c, c.Until(() => RolePao().skinId == 0 && RolePao().spritePaotai.spriteName == "bottom_1", 5f));
            }
        }

        /// <summary>
        /// A freshly registered account goes through all eight newbie guide steps, ends with
        /// multiple 10 unlocked, and keeps the guide's payouts.
        /// </summary>
        [Fact]
        public void ANewAccountsNewbieRoomRunsTheGuideToItsEnd()
        {
            using (Client c = new Client(fixture))
            {
                // a new account from the register window has the newbie room and its guide
                string name = HallJobTests.NewName("bn");   // the register window takes 1-11 characters
                HallJobTests.FillAccountRegister(c, name, "pass123", "pass123");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/MainPanel"), 30f));
                Account a;
                lock (c.Server.Sync) { a = c.Server.FindAccount(name); }
                // Same wait as EnterRoom: the hall only judges rooms after the multiple has
                // arrived.
                Sure(c, c.Until(() => UserInfo.MyCurrentMaxPaoBeishu == a.MaxMultiple, 10f));
                // Clicks the game list until the newbie room's button appears, since the panel may
                // not be ready on the first click.
                Sure(c, c.Until(() =>
                {
                    c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[0]");
                    return c.Active("UI Root/Resolution/jingDianPanel/ButtonXinShou");
                }, 10f));
                c.Do("click UI Root/Resolution/jingDianPanel/ButtonXinShou");
                const string guide = "UI Root/Resolution/BeginnersGuide(Clone)/";
                // each step's panel (some come after a delay, GlobalTaskQueue) with its tip's text (7
                // and 8 have none: the tip is hidden), then its button
                Action<int> step = n =>
                {
                    Sure(c, Wait(c, () => c.Active(guide + "step" + n), 10000));
                    Sure(c, c.Until(() => n < 7 ? c.Active(guide + "tips/tipsLabel") && c.Find(guide + "tips/tipsLabel").GetComponent<UILabel>().text.Length > 0
                        : !c.Active(guide + "tips"), 5f));
                    c.Step(2);   // a new guide window wires its buttons in Start
                    c.Do("click " + guide + "step" + n + "Button");
                };
                // the player takes a while: the next multiple's tab, opened on entering, stays open
                // past its 3 s (NextBeishuPanel.autoCloseDetail)
                Sure(c, Wait(c, () => c.Active(guide + "step1"), 10000));
                Sure(c, c.Until(() => c.Find(Ui + "/NextBeishu/buttonJieSuo").transform.localPosition.x == -320, 10f));
                // A hundred frames to let time pass with the next-multiple tab open before the
                // first step.
                c.Step(100);
                step(1);   // shoot the guide's fish: 258 -> 259 pays it
                step(2);   // unlock the next multiple
                step(3);   // the gold fish: lock
                step(4);   // tap it: locked fire, 258 -> 259
                step(5);   // the bonus draw, closed again
                // Step 5's draw window must be closed by hand before step 6 appears.
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/JiangJinYuPanel(Clone)/buttonClose"), 10f));
                c.Step(2);
                c.Do("click UI Root/Resolution/JiangJinYuPanel(Clone)/buttonClose");
                step(6);   // the warhead guide
                step(7);
                step(8);   // 275 -> 276 ends it
                // The guide is over on both counts: the newbie state is off and the guide window
                // is gone.
                Sure(c, Wait(c, () => !NewbieGuide.GetNewbieState() && Window_BeginnerGuide.instance == null, 8000));
                // The guide's unlock step leaves the client's highest multiple at 10.
                Sure(c, c.Until(() => UserInfo.MyCurrentMaxPaoBeishu == 10, 5f));
                // the guide's fish are paid: the seat shows the purse, above the new user's gold
                Sure(c, Wait(c, () => Label(RolePao().gameObject, "labelCurrGold") == a.Gold.ToString(), 6000));
                Assert.True(a.Gold > c.Server.Content.newUser.gold);
                // the room's buttons answer again
                c.Do("click " + Ui + "/ButtonPanel/ChangePaoButton");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/PaoChange"), 5f));
            }
        }

        /// <summary>
        /// Bonus fish fill the draw; the player's own draw pays a tier-1 prize, and another
        /// player's draw shows at their seat with the prize.
        /// </summary>
        [Fact]
        public void BonusFishFillTheDrawWhosePrizeIsPaidAndShownToTheTable()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "bycaijin");
                CaijinContent cj = c.Server.Content.caijin;
                // The smallest number of bonus fish any tier needs.
                int need = cj.configs.Min(x => x.needCaijinFishNum);
                // the table sends the draw's tiers and the count: the room's button shows 0 of need
                const string button = Ui + "/JiangJinYuButton/";
                // The progress bar is shown and the "full" tips label is hidden, so the draw is
                // not full yet.
                Sure(c, c.Until(() => c.Active(button + "widgetJinDuTiao") && !c.Active(button + "labelTips"), 5f));
                // one short, a bonus fish swims in (200, the bonus bat fish): the player locks on it,
                // the cannon fires at it until it is caught, then the lock is let go
                LiveFish bat;
                lock (c.Server.Sync)
                {
                    // One short of full, so catching the bat fish fills it.
                    a.CaijinFishNum = need - 1;
                    Session s = c.Server.SessionOf(a.Id);
                    bat = s.Room.SpawnAs(c.Server.Content.fish.First(x => x.type == 200), 200, DateTime.Now.Ticks);
                    s.Room.Broadcast(207, FishRoom.FishMsg(bat));
                }
                using (Catching(c, 1e9))
                {
                    c.Do("click " + Ui + "/SkillPanel/buttonSuoDing");
                    Sure(c, c.Until(() => User.Role.IsLocked, 5f));
                    Sure(c, Wait(c, () =>
                    {
                        FishBase f = FishBase.GetOne(bat.Id);
                        // Taps only while the bat is alive and not yet the locked fish, so the
                        // locked cannon keeps firing at it until the draw is full.
                        if (f != null && !f.m_dead && User.Role.lockFishId != bat.Id)
                        {
                            c.Do(MouseOn(f.GetFishPos()));
                            c.Do("click " + Ui + "/MousePos");
                        }
                        return c.Active(button + "labelTips");
                    }, 20000));
                    c.Do("click " + Ui + "/SkillPanel/buttonSuoDing");
                    // Unlocks and waits for the own bullets to land, so no late catch changes the
                    // purse or the count below.
                    Sure(c, c.Until(() => !User.Role.IsLocked && User.Role.getBulletNum() == 0, 20f));
                }
                // full: the button shows the pooled catch gold
                Sure(c, c.Until(() => Label(c.Find(Ui + "/JiangJinYuButton"), "labelJiangchi") == a.CaijinFishGold.ToString()
                    && a.CaijinFishGold > 0, 5f));
                // the room's button opens the window; its first button draws tier 1
                c.Do("click " + Ui + "/JiangJinYuButton/buttonOpenPanel");
                const string panel = "UI Root/Resolution/JiangJinYuPanel(Clone)/";
                Sure(c, c.Until(() => c.Active(panel + "drawButtons[0]"), 5f));
                c.Step(2);
                // What the server account holds of an item: id 1 is read as gold, id 3 as
                // diamonds, any other as a bag count. TryGetValue leaves 0 for an item the account
                // never had.
                Func<int, long> have = id => { lock (c.Server.Sync) { long n; a.Items.TryGetValue(id, out n); return id == 1 ? a.Gold : id == 3 ? a.Diamond : n; } };
                // One entry per detail, taken before the draw, so the prize can be checked as a
                // difference.
                long[] before = cj.details.Select(d => have(d.itemId)).ToArray();
                c.Do("click " + panel + "drawButtons[0]");
                const string egg = "UI Root/Resolution/JiangJinYuDongHuaJinDan(Clone)/";
                Sure(c, c.Until(() => c.Active(egg + "prize"), 5f));
                string shown = c.Find(egg + "labelPrize").GetComponent<UILabel>().text;
                // The prize is identified by the text it shows among the tier-1 details. If two
                // details show the same text, FindIndex takes the first.
                int won = cj.details.FindIndex(d => d.caijinType == 1 && Demo.Lib.FormatOutput.GetItemShow(d.itemId, d.itemNum) == shown);
                Assert.True(won >= 0, shown);
                // The account gained exactly that detail's itemNum of its item.
                Assert.Equal(before[won] + cj.details[won].itemNum, have(cj.details[won].itemId));
                Sure(c, c.Until(() => !c.Active(button + "labelTips"), 5f));
                // The own draw does not bring up the at-seat display that another player's draw
                // brings.
                Assert.True(ChouJiangZhong.instance == null);
                // another player at the table draws: the room shows it at their seat, then the prize
                using (Bot bot = SitBot(c, a))
                {
                    Sure(c, c.Until(() => PaoOf(bot.Account.Id) != null && PaoOf(bot.Account.Id).gameObject.activeInHierarchy, 5f));
                    // The bot's count is set to full under the lock, then the bot sends the draw
                    // request itself.
                    lock (c.Server.Sync) { bot.Account.CaijinFishNum = need; }
                    bot.Send((uint)Demo.Common.Network.Message_First_CMD.CMD_CAIJIN_CHOUJIANG_REQ, 0, 1);
                    Sure(c, Wait(c, () => ChouJiangZhong.instance != null, 3000));
                    ChouJiangZhong shows = ChouJiangZhong.instance.GetComponent<ChouJiangZhong>();
                    // "drawing" at first, the prize after delaySeconds
                    Sure(c, c.Until(() => !string.IsNullOrEmpty(shows.labelNum.text), 2f));
                    Assert.True(shows.LabelShow.activeSelf && !shows.AwardItem.activeSelf);
                    // The wait allows the content's delaySeconds plus one second for the prize to
                    // replace the "drawing" display.
                    Sure(c, Wait(c, () => shows.AwardItem.activeSelf, 1000 + cj.delaySeconds * 1000));
                    Assert.Contains(cj.details, d => d.caijinType == 1 && Demo.Lib.FormatOutput.GetItemShow(d.itemId, d.itemNum) == shows.labelNum.text);
                    // The server reset the bot's count after its draw.
                    Assert.Equal(0, bot.Account.CaijinFishNum);
                }
            }
        }

        // The server's catch chance for the test's length (shared server: put back after).
        static IDisposable Catching(Client c, double scale)
        {
            // Saves the current value before setting it. The returned Restore sets it back when
            // the using block ends. With two nested usings, the inner one is put back first.
            double old = c.Server.CatchScale;
            c.Server.CatchScale = scale;
            return new Restore(() => c.Server.CatchScale = old);
        }

        /// <summary>
        /// Runs undo on every Dispose, so disposing twice runs it twice.
        /// </summary>
        internal sealed class Restore : IDisposable
        {
            readonly Action undo;
            public Restore(Action undo) { this.undo = undo; }
            public void Dispose() { undo(); }
        }

        /// <summary>
        /// A bot sitting at the player's table shows on a seat of its own with its nick and gold,
        /// and leaving empties the seat.
        /// </summary>
        [Fact]
        public void AnotherPlayerSittingDownShowsOnASeatAndLeavingEmptiesIt()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterRoom(c, "byjoin");
                using (Bot bot = SitBot(c, a))
                {
                    Sure(c, c.Until(() => PaoOf(bot.Account.Id) != null && PaoOf(bot.Account.Id).gameObject.activeInHierarchy
                        && PaoOf(bot.Account.Id).labelNick.text == bot.Account.Nick, 5f));
                    GameObject seat = PaoOf(bot.Account.Id).gameObject;
                    Assert.NotEqual(RolePao().gameObject, seat);
                    Assert.Equal(bot.Account.Gold.ToString(), Label(seat, "labelCurrGold"));
                    bot.LeaveTable();
                    Sure(c, c.Until(() => !seat.activeInHierarchy, 5f));
                    // The client has removed the bot's user entry; false is passed to GetInstance.
                    Assert.Null(User.GetInstance(bot.Account.Id, false));
                    Assert.True(RolePao().gameObject.activeInHierarchy);
                }
            }
        }

        /// <summary>
        /// A bot's shot appears on the client as a bullet with the bot's owner id and bullet id 7;
        /// the bot's label drops and the player's stays.
        /// </summary>
        [Fact]
        public void AnotherPlayersShotFliesFromTheirCannonAndTheirGoldDrops()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                Account a = EnterRoom(c, "byshot");
                using (Bot bot = SitBot(c, a))
                {
                    Sure(c, c.Until(() => PaoOf(bot.Account.Id) != null && PaoOf(bot.Account.Id).gameObject.activeInHierarchy, 5f));
                    long before = bot.Account.Gold;
                    // Rotation 1.2 and bullet id 7; the same id is looked for below.
                    bot.Fire(1.2f, 7);
                    Sure(c, Wait(c, () => Bullet.bulletMap.Values.Any(b => b.ownerId == bot.Account.Id && b.id == 7), 3000));
                    Assert.True(bot.Account.Gold < before);
                    Sure(c, c.Until(() => Label(PaoOf(bot.Account.Id).gameObject, "labelCurrGold") == bot.Account.Gold.ToString(), 5f));
                    // the player's own purse is not touched
                    Assert.Equal(a.Gold.ToString(), Label(RolePao().gameObject, "labelCurrGold"));
                }
            }
        }

        /// <summary>
        /// With every hit catching, a bot's hit on a fish kills it on the client and pays the bot,
        /// not the player.
        /// </summary>
        [Fact]
        public void AnotherPlayersCatchKillsTheFishHereAndTheirPurseTakesThePayout()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 1e9))
            {
                Account a = EnterRoom(c, "bytheirs");
                using (Bot bot = SitBot(c, a))
                {
                    FishBase fish = null;
                    Sure(c, Wait(c, () => (fish = FishOnScreen()) != null && PaoOf(bot.Account.Id) != null, 5000));
                    int id = fish.id;
                    bot.Fire(1.2f, 3);
                    // Hit reports the bot's bullet 3 on the chosen fish id, the bullet fired just
                    // before.
                    bot.Hit(3, id);
                    Sure(c, Wait(c, () => !FishBase.fishMap.ContainsKey(id) || FishBase.fishMap[id].m_dead, 3000));
                    Assert.True(bot.Account.Caught.Count > 0);
                    // The client's record of the bot carries the bot's server purse.
                    Sure(c, c.Until(() => User.GetInstance(bot.Account.Id, false).Gold == bot.Account.Gold, 5f));
                    // the player's purse is not touched
                    Assert.Equal(c.Server.Content.newUser.gold, a.Gold);
                    Sure(c, Wait(c, () => Label(RolePao().gameObject, "labelCurrGold") == a.Gold.ToString(), 4000));
                }
            }
        }

        static string SceneName()
        {
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        // The console's click, sent to this object (table rows share one name).
        static void Tap(GameObject go)
        {
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        // A room-list room (jingDianPanel's button): its first server's table 1.
        static FishRoom EnterListedRoom(Client c, Account a, string button, string scene)
        {
            // Opens the room list from the hall, taps table 1's row and waits for the given scene
            // with the own seat shown. The server room is returned under the lock.
            c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[0]");
            c.Do("click UI Root/Resolution/jingDianPanel/" + button);
            GameObject row = null;
            Sure(c, c.Until(() => (row = TableRow(c, "1")) != null, 10f));
            Tap(row);
            Sure(c, c.Until(() => SceneName() == scene && RolePao() != null && RolePao().gameObject.activeInHierarchy && User.Role.Id == a.Id, 30f));
            c.Step(10);
            lock (c.Server.Sync) { return c.Server.SessionOf(a.Id).Room; }
        }

        /// <summary>
        /// Only live fish count; null entries and dead ones are skipped.
        /// </summary>
        static bool FishOfType(int type)
        {
            return FishBase.fishMap.Values.Any(f => f != null && !f.m_dead && f.fishType == type);
        }

        /// <summary>
        /// A boss room's boss fish, its notice, countdown and catch; then a tide with a bounty and
        /// the horn (item 105) that calls the mech boss, whose minions grow when hit and leave when
        /// its time ends.
        /// </summary>
        [Fact]
        public void ABossRoomsBossFishComesWithItsTimeAndIsCaught_ATideOpensTheHornThatCallsTheMechBoss()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 1e9))
            {
                Account a = LoginNewAccount(c, "bybossfish", x => x.Items[105] = 1);
                FishRoom room = EnterListedRoom(c, a, "ButtonBossDaoDan", "Buyu");
                int mark = Mark(c);
                using (Bot bot = SitBot(c, a))
                {
                    // the boss clock comes round (the content's list, here its 404 only)
                    var list = c.Server.Content.events.bossFish;
                    using (new Restore(() => c.Server.Content.events.bossFish = list))
                    {
                        lock (c.Server.Sync)
                        {
                            c.Server.Content.events.bossFish = list.Where(f => f.type == 404).ToList();
                            room.NextBoss = DateTime.Now;
                        }
                        FishBase boss = null;
                        Sure(c, Wait(c, () => (boss = FishBase.fishMap.Values.FirstOrDefault(f => f != null && f.fishType == 404)) != null, 4000));
                        // with its notice (225)
                        Sure(c, c.Until(() => c.Find("UI Root/Resolution/3DGameObject/Water").transform.Cast<Transform>()
                            .Any(t => t.GetComponents<FishNotice>().Length > 0 && Label(t.gameObject, "labelFishName") == "寒冰龙"), 3f));
                        // its time left (279 -> 280) runs on the countdown
                        const string countDown = Ui + "/BossCountDownPanel/panel/labelTime";
                        Sure(c, Wait(c, () => c.Active(countDown) && c.Find(countDown).GetComponent<UILabel>().text != "", 3000));
                        Assert.True(Count(c, mark, Packet(279)) > 0);
                        int id = boss.id;
                        bot.Fire(1.2f, 9);
                        bot.Hit(9, id);
                        Sure(c, Wait(c, () => !FishBase.fishMap.ContainsKey(id) || FishBase.fishMap[id].m_dead, 3000));
                        // Caught is keyed by fish type here, so the bot's catch of 404 is recorded
                        // under that key.
                        Assert.True(bot.Account.Caught.ContainsKey(404));
                        Sure(c, c.Until(() => !c.Active(countDown), 3f));
                    }
                    // a tide (its wave over the background, its banner), then the horn's window; a bounty
                    // for the table, its three fish listed
                    const string banner = "UI Root/Resolution/3DGameObject/Water/YuChaoLaiLin(Clone)";
                    // Both set to now, so the server starts the tide and the bounty on its next
                    // check.
                    lock (c.Server.Sync) { room.NextTide = DateTime.Now; room.NextBounty = DateTime.Now; }
                    Sure(c, Wait(c, () => Demo.Buyu.View.WaterWave.isWaving() && c.Active(banner) && Demo.Common.View.JiXieBossPanel.GetOne().CanCallBoss
                        && c.Active(Ui + "/TaskXuanShang/step1") && c.Find(Ui + "/backgroundParent").transform.Cast<Transform>()
                        .Any(t => t.GetComponents<UISprite>().Any(x => (x.spriteName ?? "").StartsWith("waterWave_"))), 3000));
                    // requir is read as "type:count" entries joined by "|". For example,
                    // "201:5|202:3|203:2" gives bounty[2] = "203:2", so the third fish's label
                    // must read "0/2".
                    string[] bounty = c.Server.Content.events.bounty.requir.Split('|');
                    Assert.Equal("0/" + bounty[2].Split(':')[1], Label(c.Find(Ui + "/TaskXuanShang"), "step4_fish_num[2]"));
                    // the other player, at a seat past the first, catches the bounty's first fish: the
                    // ranking marks their seat
                    LiveFish first;
                    lock (c.Server.Sync)
                    {
                        // The type of the bounty's first entry, for example 201 from "201:5".
                        int type = int.Parse(bounty[0].Split(':')[0]);
                        first = room.SpawnAs(c.Server.Content.fish.First(x => x.type == type), type, DateTime.Now.Ticks);
                        room.Broadcast(207, FishRoom.FishMsg(first));
                    }
                    bot.Fire(1.2f, 11);
                    bot.Hit(11, first.Id);
                    // The bot's seat index on the client; it must be past the first seat, so the
                    // ranking's site label is checked at that index.
                    int pit = User.GetInstance(bot.Account.Id, false).Pit;
                    Assert.True(pit > 0);
                    Sure(c, Wait(c, () => c.Active(Ui + "/TaskXuanShang/step4_site[" + pit + "]")
                        && Label(c.Find(Ui + "/TaskXuanShang"), "step4_site_num[" + pit + "]") == "1", 3000));
                    c.Do("click " + Ui + "/JiXieBossPanel/buttonCallSRY");
                    // Types 450 and 451 must be live for the mech boss to count as called.
                    Sure(c, Wait(c, () => c.Active(Ui + "/JiXieBossPanel/JixieBossGameObjects") && FishOfType(450) && FishOfType(451), 4000));
                    Assert.Equal(0, a.Items[105]);
                    Assert.False(Demo.Common.View.JiXieBossPanel.GetOne().CanCallBoss);
                    // a hit on a minion: it eats the shot and grows
                    JixieXiao minion = FishBase.fishMap.Values.OfType<JixieXiao>().FirstOrDefault(f => !f.m_dead && f.fishType == 451);
                    Sure(c, minion != null);
                    bot.Fire(1.2f, 10);
                    bot.Hit(10, minion.id);
                    // After the hit, the minion's type becomes 452 and its jinbi object shows.
                    Sure(c, Wait(c, () => minion.fishType == 452 && minion.jinbi.activeSelf, 3000));
                    // its time is up: the boss and its minions go
                    lock (c.Server.Sync) { room.MechBossUntil = DateTime.Now; }
                    Sure(c, Wait(c, () => !c.Active(Ui + "/JiXieBossPanel/JixieBossGameObjects") && !FishOfType(451), 4000));
                    // the tide's banner is gone (3.5 s after it came)
                    Sure(c, c.Until(() => c.Find(banner) == null, 4f));
                }
            }
        }

        /// <summary>
        /// Head-to-head: the panel opened by an operator command seats the player and a bot, both
        /// play bullets, the round ends with a ranking and a reward, and back leads to the hall.
        /// </summary>
        [Fact]
        public void TheHeadToHeadWindowSeatsTwoWhoPlayARoundOfBulletsAndTheBackLeadsToTheHall()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                const string panel = "UI Root/Resolution/Pk2DanTouPanel";
                Account a = LoginNewAccount(c, "bypk");
                // The operator command names the account and 31; afterwards the test waits for the
                // head-to-head panel's table grid.
                c.Server.Operator("window " + a.Name + " 31");
                Sure(c, c.Until(() => c.Active(panel + "/tableGrid/table_1"), 10f));
                using (Bot bot = new Bot(c, 500, 1))
                {
                    uint game = (uint)c.Server.GameByType(500).gameId;
                    // The bot asks for table 1, seat 1 (second command 9) and then sends 21 with
                    // body 1. The table info must then list the bot's nick with the ready text.
                    bot.Send(game, 9, new Demo.Common.Network.GameTableRequest { tableId = 1, seatId = 1 });
                    bot.Send(game, 21, 1);
                    c.Do("click " + panel + "/tableGrid/table_1/seat0");
                    Sure(c, Wait(c, () => c.Active(panel + "/tableInfo") && Label(c.Find(panel), "labelTableInfo") != null
                        && Label(c.Find(panel), "labelTableInfo").Contains(bot.Account.Nick + "  已准备"), 5000));
                    c.Do("click " + panel + "/buttonReady");
                    Sure(c, c.Until(() => SceneName() == "Buyu" && RolePao() != null && RolePao().gameObject.activeInHierarchy
                        && PaoOf(bot.Account.Id) != null && PaoOf(bot.Account.Id).gameObject.activeInHierarchy, 30f));
                    c.Step(10);
                    Session s;
                    lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                    int mark = Mark(c);
                    long before = a.Gold;
                    ShootOnce(c, mark);
                    const string bullets = Ui + "/DaJiangInGamePanel/widgetBulletNum/labelCurrent";
                    Sure(c, Wait(c, () => c.Find(bullets).GetComponent<UILabel>().text == s.Seat.BulletsLeft.ToString()
                        && Label(c.Find(Ui + "/Pk2DanTouInGamePanel"), "labelBulletNum") == s.Seat.BulletsLeft.ToString(), 3000));
                    // Each 214 used one of the content's bulletCount bullets.
                    Assert.Equal(c.Server.Content.pk2.bulletCount - Count(c, mark, Packet(214)), s.Seat.BulletsLeft);
                    Sure(c, c.Until(() => c.Find(Ui + "/Pk2DanTouRankListPanel/labelMyRank").GetComponent<UILabel>().text == "1", 10f));
                    // the bot's shot after that ranking, then the round's time is up: ranked (both 0: the
                    // first account wins), the rank reward paid; the finish shows the final ranking
                    int pk2Bullets = c.Server.Content.pk2.bulletCount;
                    // Rotation 0, bullet id 1; the wait below confirms the server counted it
                    // before the round is ended.
                    bot.Fire(0f, 1);
                    Sure(c, Wait(c, () => { lock (c.Server.Sync) return c.Server.SessionOf(bot.Account.Id).Seat.BulletsLeft < pk2Bullets; }, 3000));
                    lock (c.Server.Sync) { s.Room.RaceEndsAt = DateTime.Now; }
                    Sure(c, Wait(c, () => Pk2DanTouInGamePanel.GetOne().raceState == Demo.Common.View.Pk2DanTouState.finished, 3000));
                    // The expected text is "rank  nick  score  bullets left" per line. For
                    // example, with 100 bullets and 2 shots: "1  me  0  98\n2  bot  0  99".
                    Sure(c, Wait(c, () => Label(c.Find(Ui + "/Pk2DanTouRankListPanel"), "labelRankList")
                        == "1  " + a.Nick + "  0  " + s.Seat.BulletsLeft + "\n2  " + bot.Account.Nick + "  0  " + (pk2Bullets - 1), 3000));
                    Sure(c, Wait(c, () => a.Gold == before + c.Server.Content.pk2.rewards[0].itemNum, 3000));
                    c.Do("click " + Ui + "/MenuPanel/buttonBack");
                    Sure(c, c.Until(() => c.Active("UI Root/Resolution/MessageBox(Clone)/buttonConfirm"), 5f));
                    c.Do("click UI Root/Resolution/MessageBox(Clone)/buttonConfirm");
                    Sure(c, c.Until(() => SceneName() == "main" && c.Active("UI Root/Resolution/MainPanel"), 30f));
                    Assert.Null(s.Room);
                }
            }
        }

        /// <summary>
        /// A big-prize round with only 3 bullets ends after the last shot with the result window,
        /// and close leads back to the hall with the rank reward.
        /// </summary>
        [Fact]
        public void ABigPrizeRoundOfFewBulletsEndsAfterItsLastShotWithItsResultAndTheCloseLeadsToTheHall()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 1e9))
            {
                // The content's bullet count is saved, set to 3 below, and put back when the block
                // ends.
                int bullets = c.Server.Content.bigRace.bullets;
                using (new Restore(() => c.Server.Content.bigRace.bullets = bullets))
                {
                    c.Server.Content.bigRace.bullets = 3;
                    Account a = LoginNewAccount(c, "bydjend");
                    long before = a.Gold;
                    c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[1]");
                    c.Do("click UI Root/Resolution/JingJiChangPanel/ButtonDaJiang");
                    c.Do("click UI Root/Resolution/DaJiangPanel/buttonStart");
                    Sure(c, c.Until(() => SceneName() == "BuyuDaJiang" && RolePao() != null && RolePao().gameObject.activeInHierarchy && User.Role.Id == a.Id, 30f));
                    c.Step(10);
                    const string label = Ui + "/DaJiangInGamePanel/widgetBulletNum/labelCurrent";
                    // the panel's own count (DaJiangInGamePanel.currentBulletNum) until a shot's reply counts down
                    Sure(c, c.Until(() => c.Find(label).GetComponent<UILabel>().text == "2000", 5f));
                    // the sign-up fee is the only gold it costs
                    Assert.Equal(before - c.Server.GameByType(300).signupGold, a.Gold);
                    int mark = Mark(c);
                    Session s;
                    lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
                    // shots at the fish until its three bullets are spent, a shot one bullet
                    Sure(c, Wait(c, () =>
                    {
                        FishBase f = FishOnScreen();
                        if (f != null) c.Do(MouseOn(f.GetFishPos()));
                        c.Do("click " + Ui + "/MousePos");
                        return s.Seat == null || s.Seat.BulletsLeft <= 0;
                    }, 8000));
                    Sure(c, c.Until(() => c.Find(label).GetComponent<UILabel>().text == "0", 5f));
                    // a moment after the last shot (FishRoom.Fire, for the bullets in flight): 243, the result
                    // window; once mine have landed, the moment is up
                    Sure(c, c.Until(() => User.Role.getBulletNum() == 0, 20f));
                    // Moved to now only if the server has scheduled the end (not
                    // DateTime.MaxValue), so the result comes without waiting out that moment.
                    lock (c.Server.Sync) { if (s.Seat != null && s.Seat.RaceOverAt != DateTime.MaxValue) s.Seat.RaceOverAt = DateTime.Now; }
                    const string result = Ui + "/DaJiangInGamePanel/resultPanel";
                    Sure(c, Wait(c, () => c.Active(result) && a.LastBigRace != null && Label(c.Find(result), "Labelrank") == a.LastBigRace.Rank.ToString()
                        && Demo.Common.View.Window_DaJiangFinishInfo.instance != null, 8000));
                    Assert.Equal(a.LastBigRace.FinalScore.ToString(), Label(c.Find(result), "LabelfinalScore"));
                    c.Do("click " + result + "/buttonClose");
                    Sure(c, c.Until(() => SceneName() == "main" && c.Active("UI Root/Resolution/MainPanel"), 30f));
                    // the hall shows the purse with the rank reward
                    Sure(c, c.Until(() => UserInfo.Role.Gold == a.Gold, 5f));
                }
            }
        }

        /// <summary>
        /// Leaving a big-prize round early with a score still pays the rank reward, and the hall
        /// shows the new purse.
        /// </summary>
        [Fact]
        public void LeavingABigPrizeRoundEarlyPaysItsRankRewardAndTheHallShowsIt()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                Account a = LoginNewAccount(c, "bydjleave");
                c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[1]");
                c.Do("click UI Root/Resolution/JingJiChangPanel/ButtonDaJiang");
                c.Do("click UI Root/Resolution/DaJiangPanel/buttonStart");
                Sure(c, c.Until(() => SceneName() == "BuyuDaJiang" && RolePao() != null && RolePao().gameObject.activeInHierarchy && User.Role.Id == a.Id, 30f));
                c.Step(10);
                long before;
                lock (c.Server.Sync)
                {
                    // Set under the lock, with the purse read in the same lock so before matches
                    // the account at that moment.
                    c.Server.SessionOf(a.Id).Seat.Jifen = 2500;   // a score so far that the rule rewards
                    before = a.Gold;
                }
                c.Do("click " + Ui + "/MenuPanel/buttonBack");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/MessageBox(Clone)/buttonConfirm"), 5f));
                c.Do("click UI Root/Resolution/MessageBox(Clone)/buttonConfirm");
                Sure(c, c.Until(() => SceneName() == "main" && c.Active("UI Root/Resolution/MainPanel"), 30f));
                Assert.True(a.LastBigRace.RewardNum > 0);
                Assert.Equal(before + a.LastBigRace.RewardNum, a.Gold);
                Sure(c, Wait(c, () => UserInfo.Role.Gold == a.Gold, 3000));
            }
        }

        /// <summary>
        /// With the start and end time both "00:00", the big prize refuses entry: no scene change,
        /// no fee, no game.
        /// </summary>
        [Fact]
        public void OutsideItsOpeningHoursTheBigPrizeTakesNoOneAndNoFee()
        {
            using (Client c = new Client(fixture))
            {
                string start = c.Server.Content.bigRace.startTime, end = c.Server.Content.bigRace.endTime;
                using (new Restore(() => { c.Server.Content.bigRace.startTime = start; c.Server.Content.bigRace.endTime = end; }))
                {
                    c.Server.Content.bigRace.startTime = c.Server.Content.bigRace.endTime = "00:00";   // open no time of day
                    Account a = LoginNewAccount(c, "bydjshut");
                    long before = a.Gold;
                    int mark = Mark(c);
                    c.Do("click UI Root/Resolution/MainPanel/GameListPanel/GameObjectList[1]");
                    c.Do("click UI Root/Resolution/JingJiChangPanel/ButtonDaJiang");
                    c.Do("click UI Root/Resolution/DaJiangPanel/buttonStart");
                    Sure(c, Wait(c, () => Count(c, mark, "1371/0") > 0, 3000));
                    // Thirty frames with the client still in "main" show that no round began.
                    c.Step(30);
                    Assert.Equal("main", SceneName());
                    Assert.Equal(before, a.Gold);
                    lock (c.Server.Sync) { Assert.Null(c.Server.SessionOf(a.Id).Game); }
                }
            }
        }

        /// <summary>
        /// The pet room's purse is its crystals (item 15). With none, a press opens the exchange
        /// window, and item 102 buys the content's exchangeCrystals; back in the hall the purse is
        /// gold again.
        /// </summary>
        [Fact]
        public void ThePetRoomSeatsThePlayerWithCrystalsAWarheadBuysMoreAndTheHallGetsItsGoldBack()
        {
            using (Client c = new Client(fixture))
            using (Catching(c, 0))
            {
                Account a = LoginNewAccount(c, "bypet", x => { x.Items[15] = 0; x.Items[102] = 1; });
                EnterListedRoom(c, a, "ButtonJuLong", "BuyuPet");
                Assert.Equal("0", Label(RolePao().gameObject, "labelCurrGold"));
                // no crystals to shoot with: the exchange window
                c.Do("mouse 960 700");
                // Clicks until the exchange window exists; its object name is then used to build
                // the button's path.
                Sure(c, Wait(c, () => { c.Do("click " + Ui + "/MousePos"); return Window_MoJingTransform.instance != null; }, 3000));
                c.Do("click UI Root/Resolution/" + Window_MoJingTransform.instance.name + "/Btu_GuidedMissile");
                Sure(c, Wait(c, () => MoJingModel.Instance.MoJingNum == c.Server.Content.petRoom.exchangeCrystals, 3000));
                Assert.Equal(0, a.Items[102]);
                Assert.Equal(c.Server.Content.petRoom.exchangeCrystals, a.Items[15]);
                // In this room the role's Gold is the crystal count, not the account's gold.
                Assert.Equal(a.Items[15], User.Role.Gold);
                // back in the hall the purse is the account's gold again
                c.Do("click " + Ui + "/MenuPanel/buttonBack");
                Sure(c, c.Until(() => c.Active("UI Root/Resolution/MessageBox(Clone)/buttonConfirm"), 5f));
                c.Do("click UI Root/Resolution/MessageBox(Clone)/buttonConfirm");
                Sure(c, c.Until(() => SceneName() == "main" && c.Active("UI Root/Resolution/MainPanel"), 30f));
                Sure(c, Wait(c, () => UserInfo.Role.Gold == a.Gold, 3000));
            }
        }

        // A second player on its own link, speaking the protocol with the client's own framing.
        sealed class Bot : IDisposable
        {
            readonly System.Net.Sockets.TcpClient tcp = new System.Net.Sockets.TcpClient();
            public readonly Account Account;
            readonly int gameId;

            public Bot(Client c, int gameType, int tableId)
            {
                lock (c.Server.Sync)
                {
                    Account = c.Server.CreateAccount(HallJobTests.NewName("bot"), "pw123456", null);
                    Account.MaxMultiple = 100;   // past the newbie room
                    // The game id for the type is read under the lock; Fire, Hit and LeaveTable
                    // send with it as the first command.
                    gameId = c.Server.GameByType(gameType).gameId;
                }
                tcp.Connect("127.0.0.1", c.Server.TcpPort);
                var stream = tcp.GetStream();
                // A background thread reads and discards everything the server sends until the
                // stream ends or fails. The bot never looks at replies; its effects are checked
                // through the server's state and the client's screen.
                new System.Threading.Thread(() => { try { byte[] b = new byte[65536]; while (stream.Read(b, 0, b.Length) > 0) { } } catch (Exception) { } }) { IsBackground = true }.Start();
                Demo.Common.Network.SLoginInfo login = new Demo.Common.Network.SLoginInfo();
                login.cAccount = Account.Name;
                login.cPassword = Account.Password;
                // Login, game type choice and table entry are sent one after another without
                // waiting for answers. The table request uses seat -1 as the seat.
                Send((uint)Demo.Common.Network.Message_First_CMD.CMD_LOGIN, 0, login);
                Demo.Common.Network.SUserSelectGameType select = new Demo.Common.Network.SUserSelectGameType();
                select.dwGameType = gameType;
                Send((uint)Demo.Common.Network.Message_First_CMD.CMD_USER_SELECTGAMETYPE, 0, select);
                Demo.Common.Network.GameTableRequest enter = new Demo.Common.Network.GameTableRequest();
                enter.tableId = tableId;
                enter.seatId = -1;
                Send((uint)gameId, 5, enter);
            }

            public void Send<T>(uint first, uint second, T body)
            {
                // Frames the packet with the same NetUtil head and body helpers as the client, so
                // the server reads it like a client packet.
                byte[] bytes = Demo.Lib.NetUtil.GetFullPackageMsgBytes(Demo.Lib.NetUtil.GetPackageHead(first, second), body);
                tcp.GetStream().Write(bytes, 0, bytes.Length);
            }

            public void Fire(float rotation, int bulletId)
            {
                Demo.Buyu.Network.CMDCFire fire = new Demo.Buyu.Network.CMDCFire();
                fire.rotation = rotation;
                // The time is the client's server-time tick, so the shot carries a time in the
                // server's frame.
                fire.time = Demo.Lib.ServerTime.GetOne().GetServerTimeTick();
                fire.bulletId = bulletId;
                Send((uint)gameId, 214, fire);
            }

            public void Hit(int bulletId, int fishId)
            {
                Demo.Buyu.Network.CMDCFishCollision hit = new Demo.Buyu.Network.CMDCFishCollision();
                hit.bulletId = bulletId;
                hit.fishId = fishId;
                Send((uint)gameId, 271, hit);
            }

            public void LeaveTable()
            {
                // Second command 8 with an empty body; the join/leave test waits for the seat to
                // empty after it.
                Send((uint)gameId, 8, new byte[0]);
            }

            public void Dispose()
            {
                // Closing the connection also ends the drain thread's read loop.
                tcp.Close();
            }
        }

        // The bot sits at the table the player sits at.
        static Bot SitBot(Client c, Account a)
        {
            // The bot asks for the player's game type and table, and the wait ensures the server
            // put it in the very same room object.
            Session s;
            lock (c.Server.Sync) { s = c.Server.SessionOf(a.Id); }
            Bot bot = new Bot(c, s.Game.gameType, s.Room.TableId);
            Sure(c, Wait(c, () => { lock (c.Server.Sync) { Session b = c.Server.SessionOf(bot.Account.Id); return b != null && b.Room == s.Room; } }, 3000));
            return bot;
        }

        static Pao PaoOf(uint userId)
        {
            return Pao.GetUserPao(userId);
        }

        static int GameCommonMultiple()
        {
            // The multiple the client currently uses: the bullet type indexes GameCommon's table,
            // so it changes with the plus and minus buttons.
            return Demo.Buyu.Logic.GameCommon.BulletTypeArray[User.Role.CurrBulletType];
        }
    }
}
