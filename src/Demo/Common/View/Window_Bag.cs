using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// The bag: one cell per item held (UserItems), in the item table's sort order. A cell shows
    /// the item's details; usable items can be used (CMD_ITEM_USE_REQ) and tradable ones given to
    /// another player (Window_giveThing). HasNewBagItem is true while some item count is higher
    /// than when the bag was last opened.
    /// </summary>
    public class Window_Bag : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// Item counts as seen at the last open; null before the first open, when every held
        /// item is new.
        /// </summary>
        static Dictionary<int, int> seenCounts = null;

        public GameObject buttonClose;
        public GameObject cellPrefab;
        public GameObject detail;
        public UILabel labelName;
        public UILabel labelDesc;
        public UILabel labelCount;
        public UISprite spriteIcon;
        public GameObject buttonUse;
        public GameObject buttonGive;

        int selectedItemId = 0;
        List<GameObject> cells = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonUse).onClick = OnUse;
            UIEventListener.Get(buttonGive).onClick = OnGive;
        }

        public static Window_Bag GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_Bag>();
            }
            return null;
        }

        public static bool HasNewBagItem
        {
            get
            {
                foreach (KeyValuePair<int, Item> pair in UserItems.itemMap)
                {
                    if (pair.Value.Count <= 0)
                    {
                        continue;
                    }
                    int seen;
                    if (seenCounts == null || !seenCounts.TryGetValue(pair.Key, out seen) || seen < pair.Value.Count)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public static void show()
        {
            if (instance == null)
            {
                HallController.HideMainPanel(true);
                instance = WindowLoader.Create(ResKey.Common_Window_Bag_Window);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            markSeen();
            GetOne().setContent();
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }

        static void markSeen()
        {
            seenCounts = new Dictionary<int, int>();
            foreach (KeyValuePair<int, Item> pair in UserItems.itemMap)
            {
                seenCounts[pair.Key] = pair.Value.Count;
            }
        }

        /// <summary>
        /// The held items in the item table's order; items missing from the table come last.
        /// </summary>
        static List<int> heldItemIds()
        {
            List<int> ids = new List<int>();
            for (int i = 0; i < Items.itemList.Count; i++)
            {
                int id = Items.itemList[i].ID;
                if (UserItems.GetCountById(id) > 0 && !ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
            foreach (KeyValuePair<int, Item> pair in UserItems.itemMap)
            {
                if (pair.Value.Count > 0 && !ids.Contains(pair.Key))
                {
                    ids.Add(pair.Key);
                }
            }
            return ids;
        }

        /// <summary>
        /// Redraws the cells and the selected item's details from UserItems.
        /// </summary>
        public void setContent()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                Destroy(cells[i]);
            }
            cells.Clear();
            List<int> ids = heldItemIds();
            cellPrefab.SetActive(true);
            for (int i = 0; i < ids.Count; i++)
            {
                ItemInfo info = Items.getItemById(ids[i]);
                GameObject cell = WindowLoader.CloneRow(cellPrefab);
                cellPrefab.SetActive(true);
                WindowLoader.SetSprite(cell, "icon", info.ImgID.ToString());
                WindowLoader.SetSprite(cell, "frame", "wupindikuang-" + info.FrameLevel);
                WindowLoader.SetText(cell, "num", UserItems.GetCountById(ids[i]).ToString());
                GameObjectData.Get(cell).SetValue(ids[i]);
                UIEventListener.Get(cell).onClick = OnCell;
                cells.Add(cell);
            }
            cellPrefab.SetActive(false);
            WindowLoader.Reposition(cellPrefab);

            if (!ids.Contains(selectedItemId))
            {
                selectedItemId = ids.Count > 0 ? ids[0] : 0;
            }
            showDetail();
        }

        void showDetail()
        {
            if (selectedItemId == 0)
            {
                detail.SetActive(false);
                return;
            }
            detail.SetActive(true);
            ItemInfo info = Items.getItemById(selectedItemId);
            labelName.text = info.Name;
            labelDesc.text = info.Description;
            labelCount.text = UserItems.GetCountById(selectedItemId).ToString();
            spriteIcon.spriteName = info.ImgID.ToString();
            // UseType 0 marks an item that cannot be used from the bag.
            buttonUse.SetActive(info.UseType != 0);
            buttonGive.SetActive(info.AllowTrade);
        }

        void OnCell(GameObject go)
        {
            selectedItemId = (int)GameObjectData.Get(go).GetValue();
            showDetail();
        }

        void OnUse(GameObject go)
        {
            if (selectedItemId == 0)
            {
                return;
            }
            ItemInfo info = Items.getItemById(selectedItemId);
            if (UserInfo.Role.viplv < info.UseLimitVip)
            {
                MessageToast.Show("贵族" + info.UseLimitVip + "才能使用" + info.Name, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            CommonItemNum use = new CommonItemNum();
            use.itemId = selectedItemId;
            use.itemNum = 1;
            PackSender.Send_CMD_ITEM_USE_REQ(use);
        }

        void OnGive(GameObject go)
        {
            if (selectedItemId == 0)
            {
                return;
            }
            Window_giveThing.show(string.Empty, selectedItemId);
        }

        /// <summary>
        /// Reply to CMD_ITEM_USE_REQ: a gift pack shows its contents, anything else the reason.
        /// The bag and the player's info are asked again either way.
        /// </summary>
        public static void OnUseBack(UseItemRep result)
        {
            if (result.result)
            {
                if (!string.IsNullOrEmpty(result.libaoContent))
                {
                    Window_OpenGift.show(result.libaoContent, result.libaoName, result.otherDescription, 0, null, Window_OpenGift.titleType.congregation, "领 取");
                }
                else if (!string.IsNullOrEmpty(result.reason))
                {
                    MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
                }
            }
            else
            {
                MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }

        /// <summary>
        /// A successful gift to another player (failures stop in the handler).
        /// </summary>
        public static void OnSongBack(ResultResponse result)
        {
            MessageToast.Show(string.IsNullOrEmpty(result.reason) ? "赠送成功" : result.reason, MessageToast.speed.normal, "[73BDEE]");
            Window_giveThing.Close();
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }

        /// <summary>
        /// Called when the bag reply has changed UserItems, so an open bag shows the new counts.
        /// </summary>
        public static void Refresh()
        {
            if (GetOne() != null)
            {
                markSeen();
                GetOne().setContent();
            }
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
            HallController.HideMainPanel(false);
        }
    }
}
