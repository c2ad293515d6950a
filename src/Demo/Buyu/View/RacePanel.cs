/*
 * Tracks and shows the player's bullets left out of the race limit, and polls the server for race
 * state. Awake and UpdateBulletNumInfo take the limit from BaoMingPanel.CurrentRaceInfo.
 * DecCurrBulletNum lowers the count by one per shot, and SetCurrBulletNum overwrites it with the
 * server's number; every change ends in ShowBulletNum. Start hides the finish and award views,
 * shows the race start and begins the repeated state requests.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Race room panel in the fishing room: each player has a set number of bullets,
    /// until they run out. Each shot takes one off locally (Pao.SendFireCMD), and the server's 216
    /// corrects it with leaveBulletCount. During the race it asks every few seconds for time left
    /// and ranking.
    /// </summary>
    public class RacePanel : MonoBehaviour
    {
        public UILabel labelBulletNum;      //left/total
        public GameObject finishPanel;      //out of bullets
        public RaceAward raceAward;         //settlement

        public int currentBulletNum = 0;
        public int totalBulletNum = 0;
        public RaceState raceState = RaceState.normal;

        public const float RefreshInterval = 5f;

        private static RacePanel instance = null;

        /// <summary>
        /// Finds the scene panel by path only during a fishing game of the duiKang type. Otherwise
        /// it returns the cached instance, which may be null.
        /// </summary>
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
            // The first request goes out after 1 second, then every RefreshInterval seconds until
            // the object is destroyed.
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
            // Polling goes quiet once raceState leaves normal, though the timer keeps running.
            if (raceState == RaceState.normal)
            {
                RequestSender.Send_GET_RACE_LEAVE_TIME_REQUEST();
                RequestSender.Send_GET_RACE_RANK_ARRAY_REQUEST();
            }
        }

        /// <summary>
        /// Refreshes the total bullets when the race info arrives (or changes).
        /// </summary>
        public void UpdateBulletNumInfo()
        {
            int total = BaoMingPanel.CurrentRaceInfo.limitBulletCount;
            if (total != totalBulletNum)
            {
                // The count follows a new limit only while no bullet has been spent. For example,
                // 0/0 becoming a 500 limit gives 500/500, but 480/500 becoming a 600 limit gives
                // 480/600.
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
            // Takes the server's number as is, without checking it against the limit.
            currentBulletNum = num;
            ShowBulletNum();
        }

        public void DecCurrBulletNum()
        {
            // Never goes below zero, so extra shots past the limit leave the count at 0.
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
