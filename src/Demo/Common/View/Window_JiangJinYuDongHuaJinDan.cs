/*
 * A single shared window, kept in instance, switches between a waiting state and a prize state.
 * hasPrize records which one is showing, so OnClose knows whether to close the draw panel too.
 * ShowPrize builds the window first when none is open, then fills the icon and count from the
 * prize's item.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// The golden-egg draw: opened when a bonus-fish draw is sent, it waits for the draw reply and
    /// then shows the prize (ShowPrize). A failed draw closes it from the handler. Closing after
    /// the prize closes the draw panel too, which runs its callback.
    /// </summary>
    public class Window_JiangJinYuDongHuaJinDan : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject waiting;
        public GameObject prize;
        public UISprite spritePrize;
        public UILabel labelPrize;
        public GameObject buttonOk;

        /// <summary>
        /// Set only by ShowPrize and reset by each Show, so reopening for a new draw starts without
        /// a prize.
        /// </summary>
        bool hasPrize = false;

        void Start()
        {
            UIEventListener.Get(buttonOk).onClick = OnClose;
        }

        public static Window_JiangJinYuDongHuaJinDan GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_JiangJinYuDongHuaJinDan>();
            }
            return null;
        }

        public static void Show(int caijinType)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_JiangJinYuDongHuaJinDan);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            Window_JiangJinYuDongHuaJinDan w = GetOne();
            w.hasPrize = false;
            w.waiting.SetActive(true);
            w.prize.SetActive(false);
            // The OK button is the only control wired in Start, so hiding it keeps the window open
            // until ShowPrize.
            w.buttonOk.SetActive(false);
        }

        public static void ShowPrize(int prizeId)
        {
            if (instance == null)
            {
                // Builds the window in its waiting state; the lines below then switch it to the
                // prize.
                Show(0);
            }
            Window_JiangJinYuDongHuaJinDan w = GetOne();
            CaijinDetail detail = JiangJinYuConfig.GetDetailByPrizeId(prizeId);
            w.hasPrize = true;
            w.waiting.SetActive(false);
            w.prize.SetActive(true);
            w.buttonOk.SetActive(true);
            w.spritePrize.spriteName = Items.getItemById(detail.itemId).ImgID.ToString();
            w.labelPrize.text = FormatOutput.GetItemShow(detail.itemId, detail.itemNum);
        }

        public void OnClose(GameObject go)
        {
            // Cleared first so that GetOne returns null and a later Show builds a new window.
            instance = null;
            Destroy(gameObject);
            if (hasPrize && Window_JiangJinYuPanel.GetOne() != null)
            {
                Window_JiangJinYuPanel.GetOne().OnClose(go);
            }
        }
    }
}
