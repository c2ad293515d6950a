/*
 * Runs the in-game race overlay: the bullet counter, the score with a cup shake and a floating
 * "+n" label, a milestone marker whose height follows the score, and a result panel. Start
 * registers the instance for the static GetOne, shows the start banner and hides the milestone
 * once the daily reward is taken. JiangLiZuanshi flies the milestone away, scatters drops when the
 * flight ends and sets the daily flag shared with DaJiangPanel.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Controller;
using Demo.Lib;

namespace Demo.Common.View
{
    public class DaJiangInGamePanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Start, so GetOne returns null before then, a case SetResultInfo checks.
        /// </summary>
        public static DaJiangInGamePanel instance = null;

        public GameObject raceGameObjects;//大奖赛专用鱼

        public GameObject MileStone;

        public GameObject spriteJiangbei;

        public GameObject resultPanel;

        public Widget_BulletNum widgetBulletNum;

        public DaJiangState raceState = DaJiangState.normal;

        //掉的金币数量表
        public RaceAward raceAward;

        public UILabel labelCurrentScore;

        public int lastScore = 0;

        public UILabel addtionScore;

        /// <summary>
        /// Counted down by DecCurrBulletNum, while UpdateBulletNumInfo passes it as both total and
        /// current.
        /// </summary>
        public int currentBulletNum = 2000;

        public static DaJiangInGamePanel GetOne()
        {
            return instance;
        }

        void Start()
        {
            instance = this.gameObject.GetComponent<DaJiangInGamePanel>();
            DaJiangBegin.Show(0);
            MileStone.SetActive(!DaJiangPanel.BRIsDayReward);
            UpdateBulletNumInfo();
        }

        public void UpdateBulletNumInfo()
        {
            SetTotalBulletNum(currentBulletNum);
            widgetBulletNum.SetCurrentBulletNum(currentBulletNum);
        }

        public void SetTotalBulletNum(int bulletNum)
        {
            widgetBulletNum.SetTotalBulletNum(bulletNum);
        }

        public void SetCurrBulletNum(int bulletNum)
        {
            currentBulletNum = bulletNum;
            widgetBulletNum.SetCurrentBulletNum(bulletNum);
        }

        public void DecCurrBulletNum()
        {
            currentBulletNum -= 1;
            widgetBulletNum.SetCurrentBulletNum(currentBulletNum);
        }

        public void SetCurrentScore(long score)
        {
            // Only an increase animates and updates the label, and lastScore is stored truncated
            // to int.
            if (score > lastScore)
            {
                iTween.ShakeRotation(spriteJiangbei, new Vector3(0, 0, 20), 0.5f);

                labelCurrentScore.text = score.ToString();
                addtionScore.gameObject.SetActive(true);
                addtionScore.text = "+" + (score - lastScore);
                addtionScore.GetComponent<TweenAlpha>().ResetToBeginning();
                addtionScore.GetComponent<TweenAlpha>().enabled = true;
                addtionScore.GetComponent<TweenAlpha>().PlayForward();
                addtionScore.GetComponent<TweenPosition>().ResetToBeginning();
                addtionScore.GetComponent<TweenPosition>().enabled = true;
                addtionScore.GetComponent<TweenPosition>().PlayForward();
                lastScore = (int)score;
            }

            Vector3 nowPostion = MileStone.transform.localPosition;
            // Maps score to height: 0 gives 180, 1200 gives 180 - 155 = 25, and 2400 gives -130.
            nowPostion.y = (180 - score * 310 / 2400f);
            MileStone.transform.localPosition = nowPostion;
        }


        public void JiangLiZuanshi()
        {
            // baozuanshi runs as the completion callback of this move.
            RewardMove.Show(MileStone, Vector3.zero, 0.5f, 0.0f, baozuanshi, false, 3f, 3f, -999);
            MileStone.gameObject.SetActive(false);
            DaJiangPanel.BRIsDayReward = true;
        }

        void baozuanshi()
        {
            Vector3 v3;
            int count = 30;
            // Makes thirty drops from random points between -200 and 199 on each axis, since
            // integer Range excludes its maximum, all aimed at (470, -400).
            for (int i = 0; i < count; i++)
            {
                int x = UnityEngine.Random.Range(-200, 200);
                int y = UnityEngine.Random.Range(-200, 200);
                v3 = new Vector3(x, y, 0);
                ItemDrops.ShellDropsVector(v3, 1, new Vector3(470, -400, 0));
            }
        }

        /// <summary>
        /// Does nothing if there is no instance, no result panel, or no Window_DaJiangFinishInfo on
        /// it.
        /// </summary>
        public static void SetResultInfo(BigRaceFinishInfo data)
        {
            if (GetOne() != null && GetOne().resultPanel != null)
            {
                if (GetOne().resultPanel.GetComponent<Window_DaJiangFinishInfo>() != null)
                {
                    GetOne().resultPanel.GetComponent<Window_DaJiangFinishInfo>().setInfo(data);
                }
            }
        }
    }
}
