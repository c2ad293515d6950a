/*
 * Builds the round trend list. setData stores the records and redraws only while the panel is
 * active, and show activates the panel and then redraws. Each redraw destroys the previous rows
 * before cloning one row per record under the prefab's parent, so rows never pile up across calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Network;

namespace Demo.NiuNiu.View
{
    /// <summary>
    /// Trend of the last rounds: one row per round, one mark per bet area (won or lost against the
    /// banker). Rows are cloned from itemPrefab as PaiXingPanel does.
    /// </summary>
    public class ZoushiPanel : MonoBehaviour
    {
        public GameObject buttonExit;
        public GameObject itemPrefab;

        private List<GameWinLostRecord> records = new List<GameWinLostRecord>();
        private List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonExit).onClick = onClose;
        }

        public void setData(List<GameWinLostRecord> data)
        {
            records = data;
            if (gameObject.activeSelf)
            {
                refresh();
            }
        }

        public void show()
        {
            gameObject.SetActive(true);
            refresh();
        }

        void refresh()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            for (int i = 0; i < records.Count; i++)
            {
                GameObject row = Instantiate(itemPrefab) as GameObject;
                row.transform.parent = itemPrefab.transform.parent;
                row.transform.localScale = Vector3.one;
                // Each clone starts far off-screen until the grid repositions it.
                row.transform.localPosition = new Vector3(-4000, -2000, 0);
                row.SetActive(true);
                int[] winLost = records[i].isWinLost;
                // A null isWinLost leaves that row's marks as cloned from the prefab.
                for (int j = 0; winLost != null && j < winLost.Length; j++)
                {
                    // Entry j sets child "area(j+1)", e.g. j = 0 sets "area1"; the value 1 shows a
                    // win and any other value a loss.
                    row.transform.Find("area" + (j + 1)).GetComponent<UISprite>().spriteName = winLost[j] == 1 ? "zoushi-sheng" : "zoushi-fu";
                }
                rows.Add(row);
            }
            // The prefab itself is hidden, so only the clones show.
            itemPrefab.SetActive(false);
            itemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        public void onClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}
