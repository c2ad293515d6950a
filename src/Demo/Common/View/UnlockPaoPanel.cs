/*
 * Builds one shop row per priced cannon, cheapest first, under a grid, and rebuilds every row on
 * each Show. Ownership is read from UserCannons.cannonMap. A single pass decides each row's lock
 * state and whether it shows details, and each row's PaoGoods receives the name, price, reward,
 * lock state, id and that detail flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Cannon shop: one PaoGoods entry per cannon with a diamond price (NoLimitWorth), locked
    /// while the player does not own it. Only the next locked cannon shows its price; the ones
    /// after it show "???". A PaoGoods buy closes the panel.
    /// </summary>
    public class UnlockPaoPanel : MonoBehaviour
    {
        /// <summary>
        /// Holds the window's GameObject. Show creates the window when this is null and otherwise
        /// raises the existing one; OnClose clears it.
        /// </summary>
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject goodsParent;

        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
        }

        public static UnlockPaoPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<UnlockPaoPanel>();
            }
            return null;
        }

        public static void Show()
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_PaoUnlockPanel);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().setContent();
        }

        void setContent()
        {
            // Destroys the old rows first so that repeated Show calls do not stack duplicates.
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            List<CannonBaseConfig> cannons = new List<CannonBaseConfig>(Cannons.cannonList.Values);
            // Ascending price order is what makes the first locked row the cheapest cannon not yet
            // owned.
            cannons.Sort((a, b) => a.NoLimitWorth.CompareTo(b.NoLimitWorth));
            GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_PaoGoodsPrefab, string.Empty) as GameObject;
            bool detailShown = false;
            for (int i = 0; i < cannons.Count; i++)
            {
                CannonBaseConfig c = cannons[i];
                // Cannons priced at 0 or below get no row.
                if (c.NoLimitWorth <= 0)
                {
                    continue;
                }
                GameObject row = GameObject.Instantiate(prefab) as GameObject;
                row.transform.parent = goodsParent.transform;
                row.transform.localPosition = Vector3.zero;
                row.transform.localScale = Vector3.one;
                row.transform.localEulerAngles = Vector3.zero;
                bool locked = !UserCannons.cannonMap.ContainsKey(c.cannonId);
                // Owned rows always show details, but among locked rows only the first does. With
                // prices 10, 20 and 30 and only 10 owned, the 10 and 20 rows show details and 30
                // does not.
                bool showDetail = !locked || !detailShown;
                if (locked)
                {
                    detailShown = true;
                }
                row.GetComponent<PaoGoods>().SetInfo(c.name, c.NoLimitWorth, c.NoLimitReward, locked, c.cannonId, showDetail);
                rows.Add(row);
            }
            if (goodsParent.GetComponent<UIGrid>() != null)
            {
                // repositionNow asks the grid to lay out the new rows on its next update.
                goodsParent.GetComponent<UIGrid>().repositionNow = true;
            }
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
