using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// 比赛场 (对抗赛) 渔场里的面板: 每人限定子弹数, 打完为止. 每发子弹本地减一 (Pao.SendFireCMD),
    /// 服务器的 216 以 leaveBulletCount 校正. 比赛中每隔几秒请求剩余时间和排行榜.
    /// </summary>
    public class RacePanel : MonoBehaviour
    {
        public UILabel labelBulletNum;      //剩余/总数
        public GameObject finishPanel;      //子弹打完
        public RaceAward raceAward;         //结算

        public int currentBulletNum = 0;
        public int totalBulletNum = 0;
        public RaceState raceState = RaceState.normal;

        public const float RefreshInterval = 5f;

        private static RacePanel instance = null;

        public static RacePanel GetOne()
        {
            if (instance == null && Main.IsBuyuGaming() && Game.GetOne().isPlayingDuiKangType())
            {
                GameObject go = GOManager.getOne().Get("UI Root/Resolution/2DUI/RacePanel");
                if (go != null)
                {
                    instance = go.GetComponent<RacePanel>();
                }
            }
            return instance;
        }

        void Awake()
        {
            instance = this;
            totalBulletNum = BaoMingPanel.CurrentRaceInfo.limitBulletCount;
            currentBulletNum = totalBulletNum;
        }

        void Start()
        {
            if (finishPanel != null)
            {
                finishPanel.SetActive(false);
            }
            if (raceAward != null)
            {
                raceAward.gameObject.SetActive(false);
            }
            UpdateBulletNumInfo();
            RaceBegin.Show();
            InvokeRepeating("RequestRaceState", 1f, RefreshInterval);
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        void RequestRaceState()
        {
            if (raceState == RaceState.normal)
            {
                RequestSender.Send_GET_RACE_LEAVE_TIME_REQUEST();
                RequestSender.Send_GET_RACE_RANK_ARRAY_REQUEST();
            }
        }

        /// <summary>
        /// 比赛信息到了 (或变了) 时刷新总子弹数.
        /// </summary>
        public void UpdateBulletNumInfo()
        {
            int total = BaoMingPanel.CurrentRaceInfo.limitBulletCount;
            if (total != totalBulletNum)
            {
                if (currentBulletNum == totalBulletNum)
                {
                    currentBulletNum = total;
                }
                totalBulletNum = total;
            }
            ShowBulletNum();
        }

        public void SetCurrBulletNum(int num)
        {
            currentBulletNum = num;
            ShowBulletNum();
        }

        public void DecCurrBulletNum()
        {
            if (currentBulletNum > 0)
            {
                currentBulletNum -= 1;
            }
            ShowBulletNum();
        }

        private void ShowBulletNum()
        {
            if (labelBulletNum != null)
            {
                labelBulletNum.text = currentBulletNum + "/" + totalBulletNum;
            }
        }
    }
}
