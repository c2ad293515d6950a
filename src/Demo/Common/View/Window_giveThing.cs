/*
 * Lets the player send one kind of item to another player named by nickname. show fills in the
 * nick, resets the number to 1 and preselects an item. setContent lists every held tradable item
 * and falls back to the first one when the preselected id is not among them; clicking a row
 * changes the selection and redraws. OnSubmit checks the inputs in a fixed order, stops at the
 * first failure with a toast, and only then sends the request.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Give an item to another player by nickname (CMD_ITEM_USERSEND_REQ). Opened from a friend
    /// (nick filled in) or from the bag (item chosen). Only tradable items held are offered; the
    /// number may not exceed the count held or the item's trade limit.
    /// </summary>
    public class Window_giveThing : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject buttonSubmit;
        public UIInput inputNick;
        public UIInput inputNum;
        public GameObject itemPrefab;
        public UILabel labelItemName;

        /// <summary>
        /// 0 means nothing selected; setContent replaces any id that is not a held tradable item.
        /// </summary>
        int selectedItemId = 0;
        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonSubmit).onClick = OnSubmit;
        }

        public static Window_giveThing GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_giveThing>();
            }
            return null;
        }

        public static void show(string nick, int itemId = 0)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_giveThing);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            Window_giveThing w = GetOne();
            w.inputNick.value = nick ?? string.Empty;
            // Every call to show resets the inputs, even when the window was already open.
            w.inputNum.value = "1";
            w.selectedItemId = itemId;
            w.setContent();
        }

        /// <summary>
        /// Static close for callers that hold no reference; does nothing when no window is open.
        /// </summary>
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().OnClose(null);
            }
        }

        /// <summary>
        /// Ids of items with a positive count that allow trade, sorted ascending so the list and
        /// the default choice stay stable between redraws; held items 30, 12 and 7, with 7 not
        /// tradable, give [12, 30].
        /// </summary>
        static List<int> tradableItems()
        {
            List<int> ids = new List<int>();
            foreach (KeyValuePair<int, Item> pair in UserItems.itemMap)
            {
                if (pair.Value.Count > 0 && Items.getItemById(pair.Key).AllowTrade)
                {
                    ids.Add(pair.Key);
                }
            }
            ids.Sort();
            return ids;
        }

        void setContent()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            List<int> ids = tradableItems();
            if (!ids.Contains(selectedItemId))
            {
                // Falls back to the lowest tradable id, or to 0 when there is none, which OnSubmit
                // then rejects.
                selectedItemId = ids.Count > 0 ? ids[0] : 0;
            }
            itemPrefab.SetActive(true);
            for (int i = 0; i < ids.Count; i++)
            {
                ItemInfo info = Items.getItemById(ids[i]);
                GameObject row = WindowLoader.CloneRow(itemPrefab);
                itemPrefab.SetActive(true);
                WindowLoader.SetSprite(row, "icon", info.ImgID.ToString());
                WindowLoader.SetText(row, "num", UserItems.GetCountById(ids[i]).ToString());
                Transform sel = row.transform.Find("select");
                if (sel != null)
                {
                    sel.gameObject.SetActive(ids[i] == selectedItemId);
                }
                // The row stores its item id so OnItem can select it.
                GameObjectData.Get(row).SetValue(ids[i]);
                UIEventListener.Get(row).onClick = OnItem;
                rows.Add(row);
            }
            itemPrefab.SetActive(false);
            WindowLoader.Reposition(itemPrefab);
            labelItemName.text = selectedItemId > 0 ? Items.getItemNameById(selectedItemId) : "没有可赠送的物品";
        }

        void OnItem(GameObject go)
        {
            selectedItemId = (int)GameObjectData.Get(go).GetValue();
            setContent();
        }

        void OnSubmit(GameObject go)
        {
            // Checks run in this order: nick, selected item, a positive whole number, count held,
            // VIP level, then the per-send cap.
            string nick = inputNick.value.Trim();
            if (nick == string.Empty)
            {
                MessageToast.Show("请输入对方昵称", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            if (selectedItemId == 0)
            {
                MessageToast.Show("没有可赠送的物品", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            int num;
            // Non-numeric text, 0 and negative numbers all fail here with the same toast.
            if (!int.TryParse(inputNum.value.Trim(), out num) || num <= 0)
            {
                MessageToast.Show("请输入赠送数量", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            ItemInfo info = Items.getItemById(selectedItemId);
            if (num > UserItems.GetCountById(selectedItemId))
            {
                MessageToast.Show(info.Name + "数量不足", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            if (UserInfo.Role.viplv < info.TradeLimitVip)
            {
                MessageToast.Show("贵族" + info.TradeLimitVip + "才能赠送" + info.Name, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // A TradeCount of 0 means no cap; with a cap of 5, sending 6 is refused.
            if (info.TradeCount > 0 && num > info.TradeCount)
            {
                MessageToast.Show("每次最多赠送" + info.TradeCount + "个" + info.Name, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            itemUserSend data = new itemUserSend();
            data.userNick = nick;
            data.itemId = selectedItemId;
            data.itemNum = num;
            // The window stays open after sending, and the held counts are not changed here.
            PackSender.Send_CMD_ITEM_USERSEND_REQ(data);
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
