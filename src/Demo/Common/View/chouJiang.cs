/*
 * Runs the treasure-draw window, with three tabs over a normal prize list, a platinum prize list
 * and a points ranking. All data lives in static fields filled by the reply handlers, and each
 * handler redraws the panel only if it is open. Opening therefore shows the data already held at
 * once, while Show requests fresh configs, pool state and ranking. A successful draw shows the
 * prize in the gift window and asks again for user info, the bag, the pool and the ranking.
 * setContent destroys and rebuilds the rows of the current tab on every redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Treasure draw. Tab 1 is the normal pool, tab 2 the platinum pool, tab 3 the
    /// points ranking. The normal pool holds the prizes named by the pool reply
    /// (CMD_DUOBAO_RESETPOOL_REP: reason = "prizeId|prizeId|…", value = the player's points); a
    /// draw (CMD_DUOBAO_START_REQ / CMD_DUOBAO_BAIJIN_START_REQ with the number of draws) answers
    /// with value = the prize id won. The configs are kept for later opens.
    /// </summary>
    public class chouJiang : MonoBehaviour
    {
        public static GameObject instance = null;

        static List<DuoBaoDetailConfig> detailConfigs = new List<DuoBaoDetailConfig>();
        static List<DuoBaoBaijinDetailConfig> baijinConfigs = new List<DuoBaoBaijinDetailConfig>();
        static List<DuoBaoJifenRank> ranks = new List<DuoBaoJifenRank>();
        /// <summary>
        /// Prize ids still in the normal pool, parsed from the pool reply; empty until one arrives.
        /// </summary>
        static List<int> poolPrizeIds = new List<int>();
        /// <summary>
        /// Points from the pool reply, shown whatever tab is open.
        /// </summary>
        static long jifen = 0;

        public GameObject buttonClose;
        public GameObject[] tabButtons;
        public GameObject[] pages;
        public GameObject prizePrefab;
        public GameObject baijinPrefab;
        public GameObject rankPrefab;
        public GameObject buttonDraw;
        public GameObject buttonDraw10;
        public GameObject buttonReset;
        public GameObject buttonBaijinDraw;
        public UILabel labelJifen;

        int currentTab = 1;
        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            for (int i = 0; i < tabButtons.Length; i++)
            {
                // Tab values start at 1 to match currentTab and the page test in setContent, so
                // the first button selects page 0.
                GameObjectData.Get(tabButtons[i]).SetValue(i + 1);
                UIEventListener.Get(tabButtons[i]).onClick = OnTab;
            }
            UIEventListener.Get(buttonDraw).onClick = OnDraw;
            UIEventListener.Get(buttonDraw10).onClick = OnDraw10;
            UIEventListener.Get(buttonReset).onClick = OnReset;
            UIEventListener.Get(buttonBaijinDraw).onClick = OnBaijinDraw;
        }

        public static chouJiang GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<chouJiang>();
            }
            return null;
        }

        public static void Show(int tab)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_chouJiang);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().currentTab = tab;
            GetOne().setContent();
            PackSender.Send_CMD_DUOBAO_PRIZECONFIG_REQ();
            // Asks for the pool state with argument 0, where the reset button sends 1.
            PackSender.Send_CMD_DUOBAO_RESETPOOL_REQ(0);
            PackSender.Send_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ();
            PackSender.Send_CMD_DUOBAO_RANK_REQ();
        }

        public static void setDuoBaoDetailConfigs(List<DuoBaoDetailConfig> list)
        {
            detailConfigs = list ?? new List<DuoBaoDetailConfig>();
            refresh();
        }

        public static void setBaiJinDuoBaoResetPoolConfigs(List<DuoBaoBaijinDetailConfig> list)
        {
            baijinConfigs = list ?? new List<DuoBaoBaijinDetailConfig>();
            refresh();
        }

        public static void setDuoBaoResetPoolConfigs(ResultResponseLong result)
        {
            // On failure the reason is shown and the stored pool and points are left unchanged.
            if (!result.isSuccessed)
            {
                MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            List<int> ids = new List<int>();
            if (!string.IsNullOrEmpty(result.reason))
            {
                // Parts that are not whole numbers are skipped: "3|7|x| 9" yields [3, 7, 9], and
                // an empty reason leaves the pool list empty.
                string[] parts = result.reason.Split('|');
                for (int i = 0; i < parts.Length; i++)
                {
                    int id;
                    if (int.TryParse(parts[i].Trim(), out id))
                    {
                        ids.Add(id);
                    }
                }
            }
            poolPrizeIds = ids;
            jifen = result.value;
            refresh();
        }

        public static void setDuoBaoResult(ResultResponseLong result)
        {
            if (!result.isSuccessed)
            {
                MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // On success value carries the prize id; the reason text is passed on to the gift
            // window.
            int prizeId = (int)result.value;
            string reward = string.Empty;
            // The normal configs are searched first without stopping, so a repeated prize id takes
            // the last match; the platinum list is searched only if nothing matched.
            for (int i = 0; i < detailConfigs.Count; i++)
            {
                if (detailConfigs[i].prizeId == prizeId)
                {
                    // Built as "itemId:itemNum", so item 1001 with 5 pieces gives "1001:5"; with
                    // no match at all an empty string is passed on.
                    reward = detailConfigs[i].itemId + ":" + detailConfigs[i].itemNum;
                }
            }
            for (int i = 0; i < baijinConfigs.Count && reward == string.Empty; i++)
            {
                if (baijinConfigs[i].prizeId == prizeId)
                {
                    reward = baijinConfigs[i].itemId + ":" + baijinConfigs[i].itemNum;
                }
            }
            Window_OpenGift.show(reward, "夺宝成功", result.reason, 0, null, Window_OpenGift.titleType.congregation, "领 取");
            // Refreshes user info, bag, pool and ranking so the points and greyed prizes reflect
            // the draw.
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            PackSender.Send_CMD_DUOBAO_RESETPOOL_REQ(0);
            PackSender.Send_CMD_DUOBAO_RANK_REQ();
        }

        public static void setDuoBaoJifenRanks(List<DuoBaoJifenRank> list)
        {
            ranks = list ?? new List<DuoBaoJifenRank>();
            refresh();
        }

        /// <summary>
        /// Shared by the reply handlers; redraws only when the window exists.
        /// </summary>
        static void refresh()
        {
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        void setContent()
        {
            for (int i = 0; i < pages.Length; i++)
            {
                // Only the page of the current tab stays active; pages[i] belongs to tab i + 1.
                pages[i].SetActive(i + 1 == currentTab);
            }
            labelJifen.text = jifen.ToString();
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();

            // Rows are built for the current tab only, so switching tabs rebuilds from the stored
            // lists without a request.
            if (currentTab == 1)
            {
                prizePrefab.SetActive(true);
                for (int i = 0; i < detailConfigs.Count; i++)
                {
                    DuoBaoDetailConfig c = detailConfigs[i];
                    GameObject row = addRow(prizePrefab, c.prizeName, c.itemId, c.itemNum);
                    // With an empty pool list, as before the first pool reply, no prize is greyed.
                    Transform gone = row.transform.Find("gone");
                    if (gone != null)
                    {
                        // A prize already drawn from this pool is greyed out until the pool is
                        // reset.
                        gone.gameObject.SetActive(poolPrizeIds.Count > 0 && !poolPrizeIds.Contains(c.prizeId));
                    }
                }
                prizePrefab.SetActive(false);
                WindowLoader.Reposition(prizePrefab);
            }
            else if (currentTab == 2)
            {
                baijinPrefab.SetActive(true);
                for (int i = 0; i < baijinConfigs.Count; i++)
                {
                    addRow(baijinPrefab, baijinConfigs[i].prizeName, baijinConfigs[i].itemId, baijinConfigs[i].itemNum);
                }
                baijinPrefab.SetActive(false);
                WindowLoader.Reposition(baijinPrefab);
            }
            else
            {
                // Any tab other than 1 and 2 lists the ranking.
                rankPrefab.SetActive(true);
                for (int i = 0; i < ranks.Count; i++)
                {
                    GameObject row = WindowLoader.CloneRow(rankPrefab);
                    rankPrefab.SetActive(true);
                    WindowLoader.SetText(row, "rank", ranks[i].rank.ToString());
                    WindowLoader.SetText(row, "nick", ranks[i].nick);
                    WindowLoader.SetText(row, "jifen", ranks[i].jifen.ToString());
                    rows.Add(row);
                }
                rankPrefab.SetActive(false);
                WindowLoader.Reposition(rankPrefab);
            }
        }

        /// <summary>
        /// Builds a prize row for either pool and records it in rows so the next redraw destroys
        /// it; the template is kept active for later clones.
        /// </summary>
        GameObject addRow(GameObject template, string name, int itemId, long itemNum)
        {
            GameObject row = WindowLoader.CloneRow(template);
            template.SetActive(true);
            WindowLoader.SetText(row, "name", name);
            WindowLoader.SetSprite(row, "icon", Items.getItemById(itemId).ImgID.ToString());
            WindowLoader.SetText(row, "num", FormatOutput.GetItemShow(itemId, itemNum));
            rows.Add(row);
            return row;
        }

        void OnTab(GameObject go)
        {
            currentTab = (int)GameObjectData.Get(go).GetValue();
            setContent();
        }

        void OnDraw(GameObject go)
        {
            // Single draw on the normal pool; OnDraw10 sends 10, and the platinum button always
            // draws once.
            PackSender.Send_CMD_DUOBAO_START_REQ(1);
        }

        void OnDraw10(GameObject go)
        {
            PackSender.Send_CMD_DUOBAO_START_REQ(10);
        }

        void OnReset(GameObject go)
        {
            PackSender.Send_CMD_DUOBAO_RESETPOOL_REQ(1);
        }

        void OnBaijinDraw(GameObject go)
        {
            PackSender.Send_CMD_DUOBAO_BAIJIN_START_REQ(1);
        }

        public void OnClose(GameObject go)
        {
            // Clearing instance makes the static setters stop redrawing, while the stored lists
            // survive for the next Show.
            instance = null;
            Destroy(gameObject);
        }
    }
}
