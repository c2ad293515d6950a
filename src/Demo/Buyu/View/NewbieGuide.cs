using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Model;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// The newbie guide's part in the fishing room, step by step with Window_BeginnerGuide's tips
    /// and buttons: 1 on entering, a small fish comes and a tip says fire (tips1) -> on a hit, ask
    /// for the kill (258), 259 brings the coins -> the next cannon multiple's tab opens (if shut) and
    /// Step2 tips to upgrade (tips2) -> multiple raised tip (tips3) -> Step4 a bonus shark
    /// comes (tips4) -> Step5 tip to lock (tips5) -> Step5_1 tap the fish (tips5_1) -> LockGoldFish
    /// locks and auto fires, after a while asks for the kill (258) -> Step6 coins and draw tip
    /// (tips6) -> Step7 done (tips7) -> SetNewbieState(false).
    /// Then the missile guide: tip to use a missile -> CreateGoldFish -> missile (DanTou) ->
    /// FishDead, 275/276 -> FinishNewbieState.
    /// During the guide the server's big fish (Proc's 207) do not come, and buttons only show a
    /// tip (newbieTips).
    /// </summary>
    public class NewbieGuide : MonoBehaviour
    {
        public enum Phase
        {
            None,
            WaitFirstShot,      //tip to fire
            FirstShot,          //fired, waiting for the bullet to arrive
            WaitFirstKill,      //waiting for 259
            WaitBeishu,         //waiting for a higher multiple
            WaitGoldFish,       //tip to lock the bonus shark
            LockingGoldFish,    //firing while locked
            WaitGoldKill,       //waiting for 259
            WaitChouJiang,      //draw
            DaoDan,             //missile guide
        }

        public const int NewbieFishIdBase = 1000000000;     //local guide fish IDs, clear of server ones
        public const int FirstFishPathId = 101;
        public const int GoldFishPathId = 301;
        public const float ShotFlyTime = 1.0f;              //how long after firing counts as a hit
        public const float LockFireTime = 3.0f;             //seconds of locked fire before the kill

        public static bool isLocked = false;                //guide locked the bonus shark (cannon shows lock line)
        public static GameObject fishObj = null;            //current guide fish
        public static Vector3 fishPos = Vector3.zero;       //current guide fish position (fish coordinates)

        private static bool newbieState = false;
        private static bool daoDanGuidePending = false;
        private static Phase phase = Phase.None;
        private static float phaseTime = 0f;
        private static int fishId = 0;
        private static int fishSeq = 0;
        private static int startBeishu = 0;
        private static bool beishuTipShown = false;          //upgrade tip once (NextBeishuPanel calls Step2 again after unlock)
        private static NewbieGuide runner = null;

        public static bool GetNewbieState()
        {
            return newbieState;
        }

        /// <summary>
        /// true: a new user starts the guide (the missile guide follows); false: the basic guide is
        /// over or not needed. Ending the basic guide in the fishing room starts the missile guide.
        /// </summary>
        public static void SetNewbieState(bool state)
        {
            newbieState = state;
            if (state)
            {
                daoDanGuidePending = true;
                return;
            }
            isLocked = false;
            if (daoDanGuidePending && Main.IsBuyuGaming() && phase != Phase.None)
            {
                daoDanGuidePending = false;
                SetPhase(Phase.DaoDan);
                Window_BeginnerGuide.showTipsUseDaoDan();
            }
            else
            {
                SetPhase(Phase.None);
            }
        }

        /// <summary>
        /// The missile guide is over too; the whole guide is done.
        /// </summary>
        public static void FinishNewbieState()
        {
            newbieState = false;
            daoDanGuidePending = false;
            isLocked = false;
            fishObj = null;
            SetPhase(Phase.None);
        }

        /// <summary>
        /// No firing during the guide (waiting for the player to tap the tip).
        /// </summary>
        public static bool isNewbieLocked()
        {
            return newbieState && (phase == Phase.WaitFirstShot || phase == Phase.WaitGoldFish || phase == Phase.WaitChouJiang);
        }

        /// <summary>
        /// Another button tapped during the guide: tips to finish the guide first; true means the
        /// tap is ignored.
        /// </summary>
        public static bool newbieTips()
        {
            if (newbieState)
            {
                MessageToast.Show("请先进行完新手引导~", MessageToast.speed.normal, "[73BDEE]");
                return true;
            }
            return false;
        }

        private static void SetPhase(Phase p)
        {
            phase = p;
            phaseTime = 0f;
        }

        private static void EnsureRunner()
        {
            if (runner == null)
            {
                Scene scene = Scene.GetOne();
                if (scene != null)
                {
                    runner = scene.gameObject.GetComponent<NewbieGuide>();
                    if (runner == null)
                    {
                        runner = scene.gameObject.AddComponent<NewbieGuide>();
                    }
                }
            }
        }

        /// <summary>
        /// Spawns a fish only this client knows in the fishing room, as the current guide fish.
        /// </summary>
        private static void CreateFish(int type, int pathId)
        {
            fishSeq++;
            fishId = NewbieFishIdBase + fishSeq;
            FishBase.Create(fishId, type, ServerTime.GetOne().GetServerTimeTick(), FishPath.getPath(pathId), Vector3.zero, 0f, 0, 0, pathId);
            FishBase fish = FishBase.GetOne(fishId);
            fishObj = fish != null ? fish.gameObject : null;
            if (fish != null)
            {
                fishPos = fish.GetFishPos();
            }
        }

        /// <summary>
        /// On entering (Scene.Start): for a new user, spawns the first fish and tips to fire.
        /// </summary>
        public static void Step1()
        {
            runner = null;
            if (!newbieState)
            {
                return;
            }
            EnsureRunner();
            CreateFish((int)FishType.Fish_XiaoHuangYu, FirstFishPathId);
            SetPhase(Phase.WaitFirstShot);
            Window_BeginnerGuide.showTips1();
        }

        /// <summary>
        /// After the first kill (Step6; NextBeishuPanel again with enough diamonds): tips to upgrade.
        /// </summary>
        public static void Step2()
        {
            if (!newbieState || phase != Phase.WaitBeishu || beishuTipShown || Window_BeginnerGuide.needUserClick)
            {
                return;
            }
            beishuTipShown = true;
            Window_BeginnerGuide.showTips2();
        }

        /// <summary>
        /// Multiple-raised tip read: spawns the bonus shark.
        /// </summary>
        public static void Step4()
        {
            if (!newbieState)
            {
                return;
            }
            CreateGoldFish(FishType.Fish_ShaYuHuang);
            SetPhase(Phase.WaitGoldFish);
            Window_BeginnerGuide.showTips4();
        }

        /// <summary>
        /// Bonus shark tip read: tips to use lock.
        /// </summary>
        public static void Step5()
        {
            if (!newbieState)
            {
                return;
            }
            Window_BeginnerGuide.showTips5();
        }

        /// <summary>
        /// Lock tapped: tips to tap the fish.
        /// </summary>
        public static void Step5_1()
        {
            string name = FishBase.FishNameMap.ContainsKey(FishType.Fish_ShaYuHuang) ? FishBase.FishNameMap[FishType.Fish_ShaYuHuang] : string.Empty;
            Window_BeginnerGuide.showTips5_1(name);
        }

        /// <summary>
        /// 259: the guide fish is killed, gold is the coins won.
        /// </summary>
        public static void Step6(long gold)
        {
            if (phase == Phase.WaitFirstKill)
            {
                KillGuideFish(gold);
                startBeishu = UserInfo.MyCurrentMaxPaoBeishu;
                beishuTipShown = false;
                SetPhase(Phase.WaitBeishu);
                NextBeishuPanel next = NextBeishuPanel.GetOne();
                if (next != null)
                {
                    next.OpenDetail();
                }
                Step2();
            }
            else if (phase == Phase.WaitGoldKill)
            {
                User.Role.IsLocked = false;
                User.Role.lockFishId = -1;
                MousePos.SetLockAutoFire(false);
                isLocked = false;
                KillGuideFish(gold);
                SetPhase(Phase.WaitChouJiang);
                Window_BeginnerGuide.showTips6();
            }
        }

        /// <summary>
        /// Draw done: the basic guide's last line.
        /// </summary>
        public static void Step7()
        {
            Window_BeginnerGuide.showTips7();
        }

        /// <summary>
        /// Spawns a big guide fish (the bonus shark).
        /// </summary>
        public static void CreateGoldFish(FishType type)
        {
            EnsureRunner();
            CreateFish((int)type, GoldFishPathId);
        }

        /// <summary>
        /// Locks the guide fish and auto fires, asking for the kill after a while.
        /// </summary>
        public static void LockGoldFish()
        {
            if (User.Role == null || fishObj == null)
            {
                return;
            }
            isLocked = true;
            User.Role.IsLocked = true;
            User.Role.lockFishId = fishId;
            User.Role.cacheLockFishId = fishId;
            Aim.Show(fishId, User.Role.Id);
            MousePos.SetLockAutoFire(true);
            SetPhase(Phase.LockingGoldFish);
        }

        /// <summary>
        /// Missile guide: the missile hits the guide fish and it dies.
        /// </summary>
        public static void FishDead()
        {
            KillGuideFish(0);
        }

        private static void KillGuideFish(long gold)
        {
            FishBase fish = FishBase.GetOne(fishId);
            if (fish != null)
            {
                Vector3 pos = fish.GetFishPos();
                fish.Kill();
                if (gold > 0 && Pao.GetRolePao() != null)
                {
                    JinbiFrame.showCoin(pos, Pao.GetRolePao().GetCoinPositon(), 5, true, true, 0, gold);
                }
            }
            Aim.HideAim(UserInfo.Role.Id);
            fishObj = null;
        }

        void Update()
        {
            if (!newbieState && phase != Phase.DaoDan)
            {
                return;
            }
            phaseTime += Time.deltaTime;
            FishBase fish = FishBase.GetOne(fishId);
            if (fish != null)
            {
                fishPos = fish.GetFishPos();
            }
            switch (phase)
            {
                case Phase.WaitFirstShot:
                    if (!Window_BeginnerGuide.needUserClick && phaseTime > 0.1f)
                    {
                        SetPhase(Phase.FirstShot);
                    }
                    break;
                case Phase.FirstShot:
                    if (phaseTime > ShotFlyTime)
                    {
                        SetPhase(Phase.WaitFirstKill);
                        RequestSender.Send_CLIENT_KILL_FISH_REQUEST(fishId);
                    }
                    break;
                case Phase.WaitBeishu:
                    if (UserInfo.MyCurrentMaxPaoBeishu > startBeishu && !Window_BeginnerGuide.needUserClick)
                    {
                        startBeishu = UserInfo.MyCurrentMaxPaoBeishu;
                        SetPhase(Phase.WaitGoldFish);
                        Window_BeginnerGuide.showTips3();
                    }
                    break;
                case Phase.LockingGoldFish:
                    if (phaseTime > LockFireTime)
                    {
                        SetPhase(Phase.WaitGoldKill);
                        RequestSender.Send_CLIENT_KILL_FISH_REQUEST(fishId);
                    }
                    break;
            }
        }
    }
}
