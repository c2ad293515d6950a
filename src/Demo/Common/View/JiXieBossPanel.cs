/*
 * Runs the timed boss event in the fish scene and the call button that summons it. JixieBossShow
 * receives the server's start tick, and the countdown runs for totalTime seconds from that tick.
 * Every 10 frames, Update recomputes the remaining time from ServerTime, derives goingTime from it
 * and moves bossState through its stages. Update also plays seven BossSpeech lines at fixed
 * elapsed seconds. JixieBossHide resets all of this state and restores the normal UI. The ticks
 * are treated as 10,000,000 per second.
 */
using UnityEngine;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Buyu.Logic;
using Demo.Buyu.View;
using Demo.Lib;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class JiXieBossPanel : MonoBehaviour
    {
        /// <summary>
        /// Gates onCall and drives the visibility of guangquan, which Update refreshes every 10
        /// frames.
        /// </summary>
        public bool CanCallBoss = false;
        public GameObject JixieBossGameObjects;
        public GameObject buttonCallSRY;
        public GameObject[] normalUI;
        public UILabel labelRemainTime;
        private BossState bossState;
        public GameObject guangquan;
        public static JiXieBossPanel instance = null;
        /// <summary>
        /// Zero means no boss is running, and Update skips the countdown while it is zero.
        /// </summary>
        public long bossStartTicks = 0;
        public long roleBossStartTicks;
        private int goingTime;
        private int totalTime = 200;
        /// <summary>
        /// Set when the player entered after the boss had already started; it keeps the boss
        /// unattackable while Scene.getPastTime() is below 10.
        /// </summary>
        public bool zhongtujinchang = false;
        public FishBase fishObject;

        private int frame;
        /// <summary>
        /// Counts how many of the seven speech lines have played (0 to 7), so each line is shown
        /// once.
        /// </summary>
        private int speechedOnce = 0;

        public static JiXieBossPanel GetOne()
        {
            return instance;
        }

        void Start()
        {
            instance = gameObject.GetComponent<JiXieBossPanel>();
            UIEventListener.Get(buttonCallSRY).onClick = onCall;
            // The call button is shown only in the BossZhuanChang and BossZhuanChangPwd game
            // types; ShowNormalUI applies the same rule again.
            if (Game.GetOne().GetGameType() == GameType.BossZhuanChang || Game.GetOne().GetGameType() == GameType.BossZhuanChangPwd)
            {
                buttonCallSRY.SetActive(true);
            }
            else
            {
                buttonCallSRY.SetActive(false);

            }
        }

        void HideNormalUI()
        {
            for (int i = 0; i < normalUI.Length; i++)
            {
                normalUI[i].SetActive(false);
            }
            Window_BeginnersXuanShang.hideBXS();
        }
        void ShowNormalUI()
        {
            for (int i = 0; i < normalUI.Length; i++)
            {
                normalUI[i].SetActive(true);
            }

            if (Game.GetOne().GetGameType() == GameType.BossZhuanChang || Game.GetOne().GetGameType() == GameType.BossZhuanChangPwd)
            {
                buttonCallSRY.SetActive(true);
            }
            else
            {
                buttonCallSRY.SetActive(false);

            }
            Window_BeginnersXuanShang.showBXS();
        }
        void onCall(GameObject go)
        {
            if (CanCallBoss == false)
            {
                MessageToast.Show("请在鱼潮结束时使用，点击召唤深渊机甲兽", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // The item count comes from the SkillWidget on the clicked button itself, so
            // buttonCallSRY needs that component.
            if (go.GetComponent<SkillWidget>().GetNum() < 1)
            {
                MessageToast.Show("您当前没有机甲兽号角，请去大厅背包内购买", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            RequestSender.Send_USE_CALLSRY_ITEM_REQUEST();
            go.GetComponent<SkillWidget>().OnUse();
        }

        public void JixieBossShow(long sendTime)
        {
            MousePos.SetAutoFire(false);
            MousePos.SetLockAutoFire(false);
            JixieBossGameObjects.SetActive(true);
            bossStartTicks = sendTime;
            roleBossStartTicks = ServerTime.GetOne().GetServerTimeTick();
            // Elapsed seconds since the server start are compared with Scene.getPastTime(). For
            // example, a boss sent 12 s ago against a past time of 5 gives 12 > 5, so this is
            // treated as a mid-way entry and the arrival banner is shown.
            if ((roleBossStartTicks - bossStartTicks) / 10000000 > Scene.getPastTime())
            {
                zhongtujinchang = true;
                BossLaiXi.Show(FishType.Fish_JixieBoss, true);
            }
            HideNormalUI();
        }

        public void JixieBossHide()
        {
            // Clearing goingTime makes Update set bossNotFound. Clearing speechedOnce lets the
            // next boss replay all seven lines from the first.
            goingTime = 0;
            speechedOnce = 0;
            bossStartTicks = 0;
            roleBossStartTicks = 0;
            bossState = BossState.bossDisappear;
            BossLaiXi.Go(450);
            JixieBossGameObjects.SetActive(false);
            ShowNormalUI();
        }

        public void JixieXiaoDisapear()
        {
            // Matching fish are gathered into a separate list and only then told to disappear, so
            // the loop over fishMap.Values ends before any Disapear call.
            List<FishBase> jxxList = new List<FishBase>();
            foreach (FishBase fish in FishBase.fishMap.Values)
            {
                //451 - 462 机械boss鱼群
                if (fish.fishPathId == 451 || fish.fishPathId == 452 || fish.fishPathId == 453 || fish.fishPathId == 454
                    || fish.fishPathId == 455 || fish.fishPathId == 456 || fish.fishPathId == 457 || fish.fishPathId == 458
                    || fish.fishPathId == 459 || fish.fishPathId == 460 || fish.fishPathId == 461 || fish.fishPathId == 462)
                {
                    jxxList.Add(fish);
                }

            }
            foreach (FishBase fish in jxxList)
            {
                fish.Disapear();
            }
        }
        // Update is called once per frame
        void Update()
        {
            frame += 1;
            if (frame % 10 == 0)
            {
                guangquan.SetActive(CanCallBoss);
            }
            // Every 60 frames while the boss is in its normal state, Random.Range(0, 10) below 3
            // gives a 3-in-10 chance of showing the "闪避" animation over the player's role.
            if (bossState == BossState.bossNormal && frame % 60 == 0 )
            {
                int ran = UnityEngine.Random.Range(0, 10);
                if(ran < 3)
                {
                MissDongHua.Show(User.Role.Id, "闪避", 1);
                }
            }
            if (bossStartTicks != 0 && frame % 10 == 0)
            {
                // Example: now = start + 50·10,000,000 ticks gives t = 200 − 50 = 150 and
                // goingTime = 50. Past the end, t is clamped to 0, so the label reads zero and
                // goingTime stays at 200.
                long bt = bossStartTicks + (long)totalTime * 10000000;
                int t = (int)((bt - ServerTime.GetOne().GetServerTimeTick()) / 10000000);
                t = System.Math.Max(t, 0);
                labelRemainTime.text = TimeUtil.seconds2FormatStr(t);
                goingTime = totalTime - t;

            }
            // The comparisons on bossState depend on the declared order of the BossState values.
            // At goingTime 200 or above, no branch changes the state, and at or below 0 the state
            // becomes bossNotFound.
            if (goingTime <= 0)
            {
                bossState = BossState.bossNotFound;
            }
            else if ((goingTime <= 6 && bossState <= BossState.bossCannotAttack)
                || (zhongtujinchang && Scene.getPastTime() < 10))
            {
                bossState = BossState.bossCannotAttack;
            }
            else if (goingTime > 6 && goingTime < 200 && bossState < BossState.bossNormal)
            {
                bossState = BossState.bossNormal;
            }
            // The lines play at elapsed seconds 3, 20, 50, 110, 140, 170 and 190. goingTime
            // changes only every 10 frames and must equal each value exactly, so a line whose
            // second is never observed is not played.
            if (goingTime == 3 && speechedOnce <= 0)
            {
                BossSpeech.Show(0, null);
                speechedOnce = 1;
            }
            if (goingTime == 20 && speechedOnce <= 1)
            {
                BossSpeech.Show(1, null);
                speechedOnce = 2;
            }
            if (goingTime == 50 && speechedOnce <= 2)
            {
                BossSpeech.Show(2, null);
                speechedOnce = 3;
            }
            if (goingTime == 110 && speechedOnce <= 3)
            {
                BossSpeech.Show(3, null);
                speechedOnce = 4;
            }
            if (goingTime == 140 && speechedOnce <= 4)
            {
                BossSpeech.Show(4, null);
                speechedOnce = 5;
            }
            if (goingTime == 170 && speechedOnce <= 5)
            {
                BossSpeech.Show(5, null);
                speechedOnce = 6;
            }
            if (goingTime == 190 && speechedOnce <=6)
            {
                BossSpeech.Show(6, null);
                speechedOnce = 7;
            }
        }

        public bool GetBossCanAttack()
        {
            // True in every state except bossCannotAttack, including bossNotFound.
            return bossState != BossState.bossCannotAttack;
        }
    }
}
