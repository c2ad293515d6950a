/*
 * Shows today's rank lists, one tab per list type, with the player's own rank. Lists arrive
 * through SetRankList into a static dictionary keyed by type and survive closing. Show creates the
 * window when needed, selects the tab, draws the cached list and requests new lists only for a
 * newly created window; each reply redraws, creating the window if it was closed.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Today's rankings: tab 0 by experience, tab 1 by fish caught. The lists come from the
    /// CMD_RANK_TODAY_EXP/FISH replies (SetRankList) and are kept for later opens; opening the
    /// panel asks for fresh ones.
    /// </summary>
    public class Window_RankingPanel : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// Type 0 holds experience and type 1 fish; a missing type reads as an empty list.
        /// </summary>
        static Dictionary<int, List<RankToday>> rankLists = new Dictionary<int, List<RankToday>>();

        public GameObject buttonClose;
        public GameObject[] tabButtons;
        public GameObject rowPrefab;
        public UILabel labelMyRank;

        int currentType = 0;
        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            for (int i = 0; i < tabButtons.Length; i++)
            {
                GameObjectData.Get(tabButtons[i]).SetValue(i);
                UIEventListener.Get(tabButtons[i]).onClick = OnTab;
            }
        }

        public static Window_RankingPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_RankingPanel>();
            }
            return null;
        }

        public static void Show(int type)
        {
            // An open window is neither raised nor asked to refetch; only its tab changes.
            bool fresh = instance == null;
            if (fresh)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_RankingPanel);
            }
            GetOne().currentType = type;
            GetOne().setContent();
            if (fresh)
            {
                PackSender.Send_CMD_RANK_TODAY_REQ();
            }
        }

        /// <summary>
        /// Stores a list (0 experience, 1 fish) and opens or redraws the panel on that tab.
        /// </summary>
        public static void SetRankList(int type, List<RankToday> list)
        {
            // A reply opens the panel even after the player closed it.
            rankLists[type] = list ?? new List<RankToday>();
            if (GetOne() == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_RankingPanel);
                // The tab is set only when the window is created here; an open window stays on its
                // tab and just redraws.
                GetOne().currentType = type;
            }
            GetOne().setContent();
        }

        public static List<RankToday> GetRankList(int type)
        {
            List<RankToday> list;
            if (rankLists.TryGetValue(type, out list))
            {
                return list;
            }
            // The empty list is not stored, so each miss gets a new one.
            return new List<RankToday>();
        }

        void setContent()
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                // Each tab's optional select child marks the current tab.
                Transform sel = tabButtons[i].transform.Find("select");
                if (sel != null)
                {
                    sel.gameObject.SetActive(i == currentType);
                }
            }
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();

            List<RankToday> list = GetRankList(currentType);
            int myRank = 0;
            rowPrefab.SetActive(true);
            for (int i = 0; i < list.Count; i++)
            {
                GameObject row = WindowLoader.CloneRow(rowPrefab);
                rowPrefab.SetActive(true);
                WindowLoader.SetText(row, "rank", list[i].rank.ToString());
                WindowLoader.SetText(row, "nick", list[i].nick);
                // Experience is printed as a plain number; the fish tab formats the value through
                // ShowGold.
                WindowLoader.SetText(row, "value", currentType == 0 ? list[i].value.ToString() : FormatOutput.ShowGold(list[i].value));
                WindowLoader.SetSprite(row, "vip", "vip" + list[i].vipLevel);
                WindowLoader.SetSprite(row, "head", "touxiang" + list[i].headImg);
                rows.Add(row);
                // The player's rank is taken from the list, so it is known only when they appear
                // in it; 0 shows the unranked text.
                if (UserInfo.Role != null && list[i].userId == UserInfo.Role.Id)
                {
                    myRank = list[i].rank;
                }
            }
            rowPrefab.SetActive(false);
            WindowLoader.Reposition(rowPrefab);
            labelMyRank.text = myRank > 0 ? myRank.ToString() : "未上榜";
        }

        /// <summary>
        /// Tab numbers are the button indices stored in Start.
        /// </summary>
        void OnTab(GameObject go)
        {
            currentType = (int)GameObjectData.Get(go).GetValue();
            setContent();
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
