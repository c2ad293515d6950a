/*
 * Lists exchange goods with their price and buys one once the player holds enough of the cost
 * currency. Show draws the cached list at once and requests a fresh one; SetGoodsList stores and
 * sorts the reply and redraws an open window. Each row's buy target carries its MallConfig, which
 * OnBuy reads to check the balance and pass the goods to Window_Mall.openMall.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Exchange mall: goods paid with gold or items (CMD_DUIHUANMALL_GETLIST), bought through the
    /// mall's buy request after a confirm. Opening asks for the list; the reply fills it.
    /// </summary>
    public class Window_ExchangePanel : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// Kept across closes, so reopening first shows the last list received.
        /// </summary>
        static List<MallConfig> goodsList = new List<MallConfig>();

        public GameObject buttonClose;
        public GameObject goodsPrefab;
        public UILabel labelGold;

        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
        }

        /// <summary>
        /// Gold is rewritten every frame, so the label follows balance changes made anywhere.
        /// </summary>
        void Update()
        {
            if (UserInfo.Role != null)
            {
                labelGold.text = UserInfo.Role.Gold.ToString();
            }
        }

        public static Window_ExchangePanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_ExchangePanel>();
            }
            return null;
        }

        public static void Show()
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_ExchangePanel);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            // The cached list is drawn before the request goes out, so the last known goods show
            // while the new list is on its way.
            GetOne().setContent();
            PackSender.Send_CMD_DUIHUANMALL_GETLIST_REQ();
        }

        /// <summary>
        /// The exchange goods from CMD_DUIHUANMALL_GETLIST_REP, shown by sortId.
        /// </summary>
        public static void SetGoodsList(List<MallConfig> list)
        {
            // A null reply shows an empty list. The sort is in place, so the caller's list itself
            // is reordered; sortIds 3, 1, 2 are drawn as 1, 2, 3.
            goodsList = list ?? new List<MallConfig>();
            goodsList.Sort((a, b) => a.sortId.CompareTo(b.sortId));
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        void setContent()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            goodsPrefab.SetActive(true);
            for (int i = 0; i < goodsList.Count; i++)
            {
                MallConfig g = goodsList[i];
                GameObject row = WindowLoader.CloneRow(goodsPrefab);
                goodsPrefab.SetActive(true);
                WindowLoader.SetText(row, "name", g.itemTitle);
                WindowLoader.SetSprite(row, "icon", g.iconId.ToString());
                WindowLoader.SetText(row, "price", FormatOutput.GetItemShow(g.costType, g.costNum));
                Transform buy = row.transform.Find("ButtonBuy");
                // A row without a ButtonBuy child takes the click on the whole row.
                GameObject buyGo = buy != null ? buy.gameObject : row;
                GameObjectData.Get(buyGo).SetValue(g);
                UIEventListener.Get(buyGo).onClick = OnBuy;
                rows.Add(row);
            }
            goodsPrefab.SetActive(false);
            WindowLoader.Reposition(goodsPrefab);
        }

        void OnBuy(GameObject go)
        {
            // The cast relies on the value set in setContent; the handler is only attached to buy
            // targets built there.
            MallConfig g = (MallConfig)GameObjectData.Get(go).GetValue();
            // Exchange goods are paid with the item whose id is costType (1 gold, 3 diamonds).
            long have = g.costType == 1 ? UserInfo.Role.Gold : (g.costType == 3 ? UserInfo.Role.shell : UserItems.GetCountById(g.costType));
            // Example: costType 1, costNum 500 and 300 gold shows the shortage toast and stops.
            if (have < g.costNum)
            {
                MessageToast.Show("兑换所需不足", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // With enough currency the chosen goods go on to the mall window.
            Window_Mall.openMall(g);
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
