/*
 * Shows the race time left and the top rows of the race ranking, and finds the player's own place
 * in it. The static instance is set in Awake and cleared in OnDestroy. A subclass overriding these
 * methods has to call the base versions to keep GetOne working.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Ranking and time left during a race (race room 21/23).
    /// </summary>
    public class RankListPanel : MonoBehaviour
    {
        public UILabel labelRemainTime;
        public UILabel labelRankList;   //each row "rank nick score bullets left"
        public UILabel labelMyRank;

        public const int ShowRankNum = 10;

        /// <summary>
        /// Holds the last list passed to SetRankList, as the same reference the caller gave.
        /// </summary>
        public List<SRaceRank> rankList = new List<SRaceRank>();
        public int remainSeconds = 0;

        private static RankListPanel instance = null;

        /// <summary>
        /// Returns null until a panel has woken.
        /// </summary>
        public static RankListPanel GetOne()
        {
            return instance;
        }

        protected virtual void Awake()
        {
            instance = this;
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void SetRemainTime(int seconds)
        {
            remainSeconds = seconds;
            if (labelRemainTime != null)
            {
                labelRemainTime.text = TimeUtil.seconds2FormatStr(seconds);
            }
        }

        /// <summary>
        /// The server's order is the ranking.
        /// </summary>
        public void SetRankList(List<SRaceRank> list)
        {
            rankList = list;
            string text = string.Empty;
            int myRank = 0;
            // Scans the whole list for the player's place but prints only the first ShowRankNum
            // rows. With 15 entries and the player at index 12, ten rows show and my rank is 13.
            for (int i = 0; i < list.Count; i++)
            {
                if (UserInfo.Role != null && list[i].userId == UserInfo.Role.Id)
                {
                    myRank = i + 1;
                }
                if (i < ShowRankNum)
                {
                    text += (i + 1) + "  " + list[i].nick + "  " + list[i].raceGold + "  " + list[i].leaveBulletCount + "\n";
                }
            }
            if (labelRankList != null)
            {
                // Drops the newline after the last row. An empty list gives an empty label and "-"
                // as my rank.
                labelRankList.text = text.TrimEnd('\n');
            }
            if (labelMyRank != null)
            {
                labelMyRank.text = myRank > 0 ? myRank.ToString() : "-";
            }
        }
    }
}
