/*
 * Lists every cannon multiple from UserCannonBeishu with its price, reward and state, one row per
 * multiple. Show creates the window once, activates it and calls Refresh every time, so each
 * opening rebuilds the rows from the current max multiple. Refresh destroys the old rows and
 * clones the hidden template for each entry of paoBeishuList, in list order. Each row's
 * PaoBeishuItem receives the multiple, the price from GetPrice, the reward gold and the state from
 * GetState.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Cannon multiple unlock table: one row per step (PaoBeishuItem), unlocked / next to buy /
    /// later. The price is the diamonds in the unlock materials, the gift is the unlock reward
    /// coins. After buying (the hall's CMD_BUY_CANNONMULTIPLE) reopening refreshes it.
    /// </summary>
    public class UnlockPaoBeishuPanel : MonoBehaviour
    {
        public GameObject itemTemplate;     //one row, with PaoBeishuItem
        public GameObject grid;
        public GameObject buttonClose;

        public List<PaoBeishuItem> items = new List<PaoBeishuItem>();

        private static GameObject instance = null;

        /// <summary>
        /// The window prefab is loaded from this resource path rather than from a ResKey.
        /// </summary>
        public const string PrefabPath = "CommonNew/Window/UnlockPaoBeishuPanel";

        public static UnlockPaoBeishuPanel GetOne()
        {
            return instance != null ? instance.GetComponent<UnlockPaoBeishuPanel>() : null;
        }

        public static void Show()
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(PrefabPath) as GameObject;
                instance = Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.name = "UnlockPaoBeishuPanel";
                if (instance.GetComponent<UIPanel>() != null)
                {
                    instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                }
            }
            instance.SetActive(true);
            // Refresh runs on every Show, not only the first, which is how new purchases appear
            // when the window is reopened.
            GetOne().Refresh();
        }

        public static void Close()
        {
            if (instance != null)
            {
                Object.Destroy(instance);
                instance = null;
            }
        }

        void Start()
        {
            if (buttonClose != null)
            {
                UIEventListener.Get(buttonClose).onClick = OnClose;
            }
        }

        void OnClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// The count in "itemID:count", 0 if the format is wrong.
        /// </summary>
        public static long GetPrice(string needCaiLiao)
        {
            long price = 0;
            if (!string.IsNullOrEmpty(needCaiLiao))
            {
                // Only the part after the first colon is read. "1001:50" gives 50, and "1001:50:7"
                // also gives 50. "1001" gives 0, and "1001:x" gives 0 because TryParse writes 0 on
                // failure.
                string[] parts = needCaiLiao.Split(':');
                if (parts.Length > 1)
                {
                    long.TryParse(parts[1], out price);
                }
            }
            return price;
        }

        /// <summary>
        /// Row state: 0 unlocked, 1 next step, 2 later.
        /// </summary>
        public static int GetState(int multiple)
        {
            // Example with a current max of 10 whose info has Next 20: multiples 5 and 10 give 0,
            // 20 gives 1, and 30 gives 2.
            if (multiple <= UserInfo.MyCurrentMaxPaoBeishu)
            {
                return 0;
            }
            if (multiple == UserCannonBeishu.GetInfoByBeishu(UserInfo.MyCurrentMaxPaoBeishu).Next)
            {
                return 1;
            }
            return 2;
        }

        public void Refresh()
        {
            // Destroys the old rows first so repeated Refresh calls do not pile up rows.
            foreach (PaoBeishuItem item in items)
            {
                Destroy(item.gameObject);
            }
            items.Clear();
            // Without a template, the table stays empty.
            if (itemTemplate == null)
            {
                return;
            }
            itemTemplate.SetActive(false);
            foreach (PaoBeishuInfo info in UserCannonBeishu.paoBeishuList)
            {
                GameObject row = Instantiate(itemTemplate) as GameObject;
                row.transform.parent = (grid != null ? grid : itemTemplate.transform.parent.gameObject).transform;
                row.transform.localScale = Vector3.one;
                row.name = "beishu_" + info.Multiple;
                row.SetActive(true);
                // Every clone needs a PaoBeishuItem on its root; the row order follows the list
                // order.
                PaoBeishuItem item = row.GetComponent<PaoBeishuItem>();
                item.SetInfo(info.Multiple, GetPrice(info.NeedCaiLiao), info.RewardGold, GetState(info.Multiple));
                items.Add(item);
            }
            if (grid != null && grid.GetComponent<UIGrid>() != null)
            {
                grid.GetComponent<UIGrid>().Reposition();
            }
        }
    }
}
