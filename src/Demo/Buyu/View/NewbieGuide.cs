using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Model;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// 新手引导在渔场里的部分, 与 Window_BeginnerGuide 的提示和按钮一步步配合:
    /// 1 进场出一条小鱼, 提示开炮 (tips1) -> 打中后请求击杀 (258), 259 回来金币 -> 打开下一档炮倍,
    /// 钻石够时 Step2 提示升级 (tips2) -> 炮倍升了提示 (tips3) -> Step4 出一条奖金鲨鱼 (tips4) ->
    /// Step5 提示锁定 (tips5) -> Step5_1 点鱼 (tips5_1) -> LockGoldFish 锁定并自动开炮, 打一会儿
    /// 请求击杀 (258) -> Step6 金币和抽奖提示 (tips6) -> Step7 完成 (tips7) -> SetNewbieState(false).
    /// 之后是导弹引导: 提示用导弹 -> CreateGoldFish -> 导弹 (DanTou) -> FishDead, 275/276 -> FinishNewbieState.
    /// 引导中不出服务器的大鱼 (Proc 的 207), 按钮点了只弹提示 (newbieTips).
    /// </summary>
    public class NewbieGuide : MonoBehaviour
    {
        public enum Phase
        {
            None,
            WaitFirstShot,      //提示开炮
            FirstShot,          //开了炮, 等子弹飞到
            WaitFirstKill,      //等 259
            WaitBeishu,         //等升炮倍
            WaitGoldFish,       //提示锁定奖金鲨鱼
            LockingGoldFish,    //锁定着打
            WaitGoldKill,       //等 259
            WaitChouJiang,      //抽奖
            DaoDan,             //导弹引导
        }

        public const int NewbieFishIdBase = 1000000000;     //本地引导鱼的ID, 不与服务器的鱼重复
        public const int FirstFishPathId = 101;
        public const int GoldFishPathId = 301;
        public const float ShotFlyTime = 1.0f;              //开炮后多久算打中
        public const float LockFireTime = 3.0f;             //锁定打多久后击杀

        public static bool isLocked = false;                //引导锁定了奖金鲨鱼 (炮台显示锁定线)
        public static GameObject fishObj = null;            //当前引导的鱼
        public static Vector3 fishPos = Vector3.zero;       //当前引导的鱼的位置 (鱼的坐标)

        private static bool newbieState = false;
        private static bool daoDanGuidePending = false;
        private static Phase phase = Phase.None;
        private static float phaseTime = 0f;
        private static int fishId = 0;
        private static int fishSeq = 0;
        private static int startBeishu = 0;
        private static bool beishuTipShown = false;          //升级提示只出一次 (解锁后 NextBeishuPanel 收起时还会调 Step2)
        private static NewbieGuide runner = null;

        public static bool GetNewbieState()
        {
            return newbieState;
        }

        /// <summary>
        /// true: 新用户开始引导 (之后还有导弹引导); false: 基础引导结束或不需要引导. 在渔场里结束
        /// 基础引导时开始导弹引导.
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
        /// 导弹引导也结束了, 引导全部完成.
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
        /// 引导中不能开炮 (等玩家点提示).
        /// </summary>
        public static bool isNewbieLocked()
        {
            return newbieState && (phase == Phase.WaitFirstShot || phase == Phase.WaitGoldFish || phase == Phase.WaitChouJiang);
        }

        /// <summary>
        /// 引导中点了其他按钮: 提示先完成引导, 返回 true 表示这次点击不处理.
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
        /// 在渔场里出一条只有本机知道的鱼, 记为当前引导的鱼.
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
        /// 进场 (Scene.Start): 新用户出第一条鱼并提示开炮.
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
        /// 钻石够升下一档炮倍了 (NextBeishuPanel): 提示去升级.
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
        /// 升完炮倍的提示看完: 出奖金鲨鱼.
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
        /// 奖金鲨鱼的提示看完: 提示用锁定.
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
        /// 点了锁定: 提示点鱼.
        /// </summary>
        public static void Step5_1()
        {
            string name = FishBase.FishNameMap.ContainsKey(FishType.Fish_ShaYuHuang) ? FishBase.FishNameMap[FishType.Fish_ShaYuHuang] : string.Empty;
            Window_BeginnerGuide.showTips5_1(name);
        }

        /// <summary>
        /// 259: 引导鱼被打死, gold 是得到的金币.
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
        /// 抽完奖: 基础引导的最后一句.
        /// </summary>
        public static void Step7()
        {
            Window_BeginnerGuide.showTips7();
        }

        /// <summary>
        /// 出一条引导用的大鱼 (奖金鲨鱼).
        /// </summary>
        public static void CreateGoldFish(FishType type)
        {
            EnsureRunner();
            CreateFish((int)type, GoldFishPathId);
        }

        /// <summary>
        /// 锁定引导的鱼并自动开炮, 打一会儿后请求击杀.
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
        /// 导弹引导: 导弹打到引导的鱼, 鱼死.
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
