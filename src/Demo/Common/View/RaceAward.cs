/*
 * Fills the result window from a list of race results. It sorts a copy by rank, builds the
 * top-place text and picks out the current player's own entry for the rank, score and reward
 * labels. OK hides the window and leaves the fishing scene through the menu panel's quit method.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Model;
using Demo.Buyu.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Race results: our rank, score and reward, and the top places. OK leaves the race.
    /// </summary>
    public class RaceAward : MonoBehaviour
    {
        public UILabel labelRank;       //our rank
        public UILabel labelScore;      //our score
        public UILabel labelReward;     //our reward
        public UILabel labelRankList;   //the top places
        public GameObject buttonOk;

        /// <summary>
        /// Ranks 1 to ShowRankNum are listed; rank 0 and higher ranks are left out of the list.
        /// </summary>
        public const int ShowRankNum = 4;

        /// <summary>
        /// Our own result; rank is 0 when we are not in it.
        /// </summary>
        public SReportRaceResult myResult;

        void Start()
        {
            if (buttonOk != null)
            {
                UIEventListener.Get(buttonOk).onClick = OnOk;
            }
        }

        public void Show(List<SReportRaceResult> results)
        {
            gameObject.SetActive(true);
            // Reset on every call, so an entry from an earlier showing never carries over when we
            // are absent from this list.
            myResult = new SReportRaceResult();
            List<SReportRaceResult> sorted = new List<SReportRaceResult>(results);
            // Sorting a copy leaves the caller's list untouched. Ranks ascend, so a rank-0 entry
            // sorts first but is still left out of the list.
            sorted.Sort((a, b) => a.rank.CompareTo(b.rank));
            string list = string.Empty;
            foreach (SReportRaceResult result in sorted)
            {
                // Matching needs a logged-in role; without one, our entry stays at the reset
                // value.
                if (UserInfo.Role != null && result.userId == UserInfo.Role.Id)
                {
                    myResult = result;
                }
                if (result.rank > 0 && result.rank <= ShowRankNum)
                {
                    UserInfo info = UserInfo.GetInstance(result.userId);
                    list += "第" + result.rank + "名  " + info.NickName + "  " + result.raceGold + "\n";
                }
            }
            if (labelRankList != null)
            {
                labelRankList.text = list.TrimEnd('\n');
            }
            if (labelRank != null)
            {
                labelRank.text = myResult.rank > 0 ? "第" + myResult.rank + "名" : "未上榜";
            }
            if (labelScore != null)
            {
                labelScore.text = myResult.raceGold.ToString();
            }
            if (labelReward != null)
            {
                // Shows reward text only when there is a nonzero item id and a positive count;
                // otherwise the label is empty.
                labelReward.text = myResult.itemId != 0 && myResult.itemNum > 0
                    ? Items.getItemNameById(myResult.itemId) + " x" + myResult.itemNum
                    : string.Empty;
            }
        }

        void OnOk(GameObject go)
        {
            gameObject.SetActive(false);
            Demo.Buyu.View.MenuPanel.QuitBuYuScene(go);
        }
    }
}
