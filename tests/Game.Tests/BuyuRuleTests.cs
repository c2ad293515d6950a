using System.Collections.Generic;
using System.Threading;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Lib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Fishing: where a fish is on its path after a given time (FishBase.Start / GetFishCalcPos), and what
    // a bullet or a tap hits (Bullet.HitTest, FishBase.GetFishByPos) - fish made through FishBase.Create.
    [Collection("engine")]
    public class BuyuRuleTests
    {
        const long TicksPerSecond = 10000000;

        public BuyuRuleTests()
        {
            Engine.Reset();
            Engine.SimulatedDeltaTime = 0.02f;
            FishBase.fishMap.Clear();
            FishBase.fishPool.Clear();
            FishBase.ClearFishMapList();
            PositionUtil.SetTransformX(false);
            PositionUtil.SetTransformY(false);
            User.Role = new User(1);
            new GameObject("UI Root") { isPlaceholder = true };
            // the fish prefab carries its own class (Xiaohongyu: a 75 x 45 hit box)
            ((GameObject)ResManager.getOne().Load(ResKey.Buyu_Fish_Pic_With_Id, FishBase.FishTypeMap[FishType.Fish_XiaoHongYu])).GetComponent<Xiaohongyu>();
        }

        static long Now() { return ServerTime.GetOne().GetServerTimeTick(); }

        // as the fish message is joined (Proc: FishBase.Create), then one frame so Start lays out the path
        static FishBase Spawn(int id, long sendTime, List<FishPathPoint> path, float delay)
        {
            FishBase.Create(id, (int)FishType.Fish_XiaoHongYu, sendTime, path, Vector3.zero, delay, 0, 0, 0);
            Engine.Step();
            return FishBase.GetOne(id);
        }

        // index of the path point reached after swimming from..to seconds (either end of a measured span)
        static void AssertAtPointBetween(Vector3 p, List<FishPathPoint> path, double fromSeconds, double toSeconds)
        {
            int lo = FishPath.GetPointIndex(fromSeconds), hi = FishPath.GetPointIndex(toSeconds);
            for (int i = lo; i <= hi; i++)
                if (Mathf.Abs(p.x - path[i].pos.x) < 0.01f && Mathf.Abs(p.y - path[i].pos.y) < 0.01f) return;
            Assert.Fail("(" + p.x + ", " + p.y + ") is not path point " + lo + ".." + hi + " (" + path[lo].pos.x + ", " + path[lo].pos.y + ")");
        }

        // a straight path heading 45 degrees from (x, y), one point per 0.065 s
        static List<FishPathPoint> Diagonal(float x, float y)
        {
            List<FishPathPoint> path = new List<FishPathPoint>();
            for (int i = 0; i < 100; i++)
                path.Add(new FishPathPoint { pos = new Vector3(x + 4 * i, y + 4 * i, 0), rotation = 45f });
            return path;
        }

        static Vector3 Along(Vector3 from, float degrees, float distance)
        {
            float r = degrees * Mathf.Deg2Rad;
            return new Vector3(from.x + Mathf.Cos(r) * distance, from.y + Mathf.Sin(r) * distance, 0);
        }

        [Fact]
        public void FishOnTimeIsAtThePointOfItsSwimTime()
        {
            List<FishPathPoint> path = FishPath.getPath(101);
            long sent = Now();
            FishBase fish = Spawn(7, sent, path, 0.2f);
            Thread.Sleep(620);   // about 0.42 s of swimming after the 0.2 s delay: point 6
            long before = Now();
            Vector3 p = fish.GetFishCalcPos();
            long after = Now();
            AssertAtPointBetween(p, path, (before - sent) / (double)TicksPerSecond - 0.2, (after - sent) / (double)TicksPerSecond - 0.2);
        }

        [Fact]
        public void FishJoinedLateStartsAndIsComputedPartwayAlong()
        {
            List<FishPathPoint> path = FishPath.getPath(101);
            long sent = Now() - (long)(2.1 * TicksPerSecond);   // sent 2.1 s ago with 0.5 s delay: 1.6 s along, point 24
            long before = Now();
            FishBase fish = Spawn(8, sent, path, 0.5f);
            long after = Now();
            AssertAtPointBetween(fish.GetFishPos(), path, (before - sent) / (double)TicksPerSecond - 0.5, (after - sent) / (double)TicksPerSecond - 0.5);
            before = Now();
            Vector3 p = fish.GetFishCalcPos();
            after = Now();
            AssertAtPointBetween(p, path, (before - sent) / (double)TicksPerSecond - 0.5, (after - sent) / (double)TicksPerSecond - 0.5);
        }

        [Fact]
        public void APooledFishJoinedTooLateIsKilledAndNotRegistered()
        {
            FishBase caught = Spawn(14, Now(), Diagonal(600, 500), 0f);
            caught.Kill();
            int type = (int)FishType.Fish_XiaoHongYu;
            for (int i = 0; i < 300 && !(FishBase.fishPool.ContainsKey(type) && FishBase.fishPool[type].Contains(caught)); i++) Engine.Step();
            Assert.Contains(caught, FishBase.fishPool[type]);
            // sent 7 s ago: the 6.5 s path has no four points left, so Start kills the reused fish
            Assert.Null(Spawn(15, Now() - 7 * TicksPerSecond, Diagonal(600, 500), 0f));
        }

        [Fact]
        public void BulletHitsTheTurnedBoxOfAFishInItsOrTheNextCell()
        {
            FishBase fish = Spawn(9, Now(), Diagonal(490, 500), 0f);   // (490, 500): cell 2, box 75 x 45 turned 45 degrees
            Vector3 c = fish.GetFishPos();
            Assert.Same(fish, Bullet.HitTest(Along(c, 45, 50), -1));          // along the heading, within half width + radius
            Assert.Same(fish, Bullet.HitTest(Along(c, 225, 50), -1));         // behind it, at (455, 465) in cell 1
            Assert.Null(Bullet.HitTest(Along(c, 135, 45), -1));               // across the heading: beyond half height + radius
            Assert.Null(Bullet.HitTest(Along(c, 45, 50), 10));                // locked on another fish
        }

        [Fact]
        public void FlippedSeatMirrorsThePathAndTheHitBox()
        {
            PositionUtil.SetTransformX(true);
            FishBase fish = Spawn(11, Now(), Diagonal(900, 300), 0f);
            Vector3 c = fish.GetFishPos();
            Assert.Equal(1920f - 900f, c.x, 2);
            Assert.Equal(300f, c.y, 2);
            Assert.Same(fish, Bullet.HitTest(Along(c, 135, 50), -1));          // the heading mirrored: 180 - 45
            Assert.Null(Bullet.HitTest(Along(c, 45, 45), -1));
        }

        [Fact]
        public void TapPicksTheFishUnderItElseTheNearestWithin200()
        {
            FishBase a = Spawn(12, Now(), Diagonal(600, 500), 0f);
            Vector3 tap = Along(a.GetFishPos(), 135, 50);                      // across a's heading: outside a's box
            Vector3 bStart = Along(tap, 225, 55);                              // along b's heading: inside b's box, farther than a
            FishBase b = Spawn(13, Now(), Diagonal(bStart.x, bStart.y), 0f);
            Assert.Same(b, FishBase.GetFishByPos(tap));
            Assert.Same(a, FishBase.GetFishByPos(Along(a.GetFishPos(), 45, 150)));   // outside every box: nearest centre
            Assert.Null(FishBase.GetFishByPos(Along(a.GetFishPos(), 45, 260)));      // nearest is 260 away
        }
    }
}
