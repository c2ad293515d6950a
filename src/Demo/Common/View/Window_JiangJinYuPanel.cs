/*
 * Drives the bonus-fish prize draw: it shows the fill counter and the prize pool of each draw
 * type, and starts a draw once the counter is full. show stores a close callback, creates or
 * raises the window, draws pool 1 and requests config and user info. Hovering or clicking a draw
 * button redraws that pool; a draw opens the golden-egg window and sends the request, and the
 * reply reaches CallResultDonghua, which forwards the prize id there. The stored callback runs at
 * most once, through RunCallback.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Bonus-fish draw. Catching bonus fish fills a counter (CaijinUserInfo); once it is full the
    /// player draws from one of the prize pools (caijinType). The draw request opens the golden-egg
    /// window, which shows the prize when CMD_CAIJIN_CHOUJIANG_REP arrives (CallResultDonghua).
    /// The callback given to show runs when the prize window is closed.
    /// </summary>
    public class Window_JiangJinYuPanel : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// Shared with the prize window's close path through RunCallback; a second show before it
        /// runs replaces it.
        /// </summary>
        static UIEventListener.VoidDelegate closeCallback = null;

        public GameObject buttonClose;
        public GameObject[] drawButtons;
        public UILabel labelProgress;
        public UILabel labelPoolGold;
        public GameObject prizePrefab;

        int currentType = 1;
        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            for (int i = 0; i < drawButtons.Length; i++)
            {
                // Draw types are 1-based: button i draws type i + 1.
                GameObjectData.Get(drawButtons[i]).SetValue(i + 1);
                UIEventListener.Get(drawButtons[i]).onClick = OnDraw;
                UIEventListener.Get(drawButtons[i]).onHover = OnHoverType;
            }
        }

        void Update()
        {
            // Read every frame, so the counter and pool gold follow the CAIJIN replies without a
            // redraw call.
            CaijinUserInfo info = JiangJinYuConfig.JiangJinYuUserInfo;
            labelProgress.text = info.curCaijinFishNum + "/" + info.needCaijinFishNum;
            labelPoolGold.text = FormatOutput.ShowGold(info.CaijinFishGold);
        }

        public static Window_JiangJinYuPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_JiangJinYuPanel>();
            }
            return null;
        }

        public static void show(UIEventListener.VoidDelegate callback = null)
        {
            closeCallback = callback;
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_JiangJinYuPanel);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            // Prize rows are built from the config held right now; hovering a draw button rebuilds
            // them later.
            GetOne().showPrizes(1);
            PackSender.Send_CMD_CAIJIN_CONFIG_REQ();
            PackSender.Send_CMD_CAIJIN_USERINFO_REQ();
        }

        /// <summary>
        /// The draw reply: the egg window shows the prize.
        /// </summary>
        public static void CallResultDonghua(int prizeId)
        {
            Window_JiangJinYuDongHuaJinDan.ShowPrize(prizeId);
        }

        void showPrizes(int caijinType)
        {
            currentType = caijinType;
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            List<CaijinDetail> details = JiangJinYuConfig.GetDetailByConfigType(caijinType);
            prizePrefab.SetActive(true);
            for (int i = 0; i < details.Count; i++)
            {
                GameObject row = WindowLoader.CloneRow(prizePrefab);
                prizePrefab.SetActive(true);
                // The icon sprite comes from the item's ImgID, while the amount text uses the item
                // id itself.
                WindowLoader.SetSprite(row, "icon", Items.getItemById(details[i].itemId).ImgID.ToString());
                WindowLoader.SetText(row, "num", FormatOutput.GetItemShow(details[i].itemId, details[i].itemNum));
                rows.Add(row);
            }
            prizePrefab.SetActive(false);
            WindowLoader.Reposition(prizePrefab);
        }

        void OnHoverType(GameObject go, bool state)
        {
            if (state)
            {
                showPrizes((int)GameObjectData.Get(go).GetValue());
            }
        }

        void OnDraw(GameObject go)
        {
            int caijinType = (int)GameObjectData.Get(go).GetValue();
            showPrizes(caijinType);
            // A draw needs a full counter; with 10 needed and 7 caught, the toast asks for 3 more
            // and nothing is sent.
            if (!JiangJinYuConfig.isJiangJinYuFull())
            {
                MessageToast.Show("再捕获" + (JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum - JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum) + "条奖金鱼才能抽奖", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // The egg window opens before the request goes out, so it exists when the reply's
            // prize arrives.
            Window_JiangJinYuDongHuaJinDan.Show(caijinType);
            PackSender.Send_CMD_CAIJIN_CHOUJIANG_REQ(caijinType);
        }

        /// <summary>
        /// Closing the panel (or the prize window after a draw) runs the callback given to show,
        /// once.
        /// </summary>
        public static void RunCallback(GameObject go)
        {
            // Clearing the field before the call makes the callback run once, and a callback that
            // calls show again keeps its new callback.
            UIEventListener.VoidDelegate cb = closeCallback;
            closeCallback = null;
            if (cb != null)
            {
                cb(go);
            }
        }

        public void OnClose(GameObject go)
        {
            // The window is cleared and destroyed before the callback, so a callback that reopens
            // the panel gets a new one.
            instance = null;
            Destroy(gameObject);
            RunCallback(go);
        }
    }
}
