/*
 * Shows the seven-day first-charge offer in a single window: Show creates or raises it, then
 * setContent rebuilds the reward rows from FirstCharge7DayData and stamps the moment of display.
 * Update counts the shared remainSecTime down from that stamp every frame. The two buttons hand
 * off to the mall or send the claim request, with no local check of whether the player can claim.
 */
using UnityEngine;
using DevelopEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// First-charge offer for seven days: the reward and the time left come from
    /// FirstCharge7DayData (CMD_FIRSTCHARGE_7DAYS_USERINFO_REP). The player recharges through the
    /// mall and then claims with CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ; the server decides.
    /// </summary>
    public class Window_ShouChongTeHuiPanel : MonoBehaviour
    {
        /// <summary>
        /// The open window, or null; Show, GetOne and OnClose all key off it, so Show reuses one
        /// panel instead of creating a second.
        /// </summary>
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject buttonCharge;
        public GameObject buttonGet;
        public UILabel labelTime;
        public GameObject rewardPrefab;

        /// <summary>
        /// Realtime moment setContent last ran; Update subtracts the seconds elapsed since then
        /// from remainSecTime.
        /// </summary>
        float shownAt = 0f;
        System.Collections.Generic.List<GameObject> rows = new System.Collections.Generic.List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonCharge).onClick = OnCharge;
            UIEventListener.Get(buttonGet).onClick = OnGet;
        }

        void Update()
        {
            // Example: remainSecTime 3600 and the panel shown 100.7 s ago gives 3600 - 100 = 3500,
            // since the cast drops the fraction; realtimeSinceStartup keeps running while
            // timeScale is zero.
            long left = MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime - (long)(Time.realtimeSinceStartup - shownAt);
            labelTime.text = left > 0 ? TimeUtil.seconds2FormatStr(left) : "活动已结束";
        }

        public static Window_ShouChongTeHuiPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_ShouChongTeHuiPanel>();
            }
            return null;
        }

        public static void Show()
        {
            if (instance == null)
            {
                instance = WindowLoader.Create("CommonNew/Window/ShouChongTeHuiPanel");
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().setContent();
        }

        void setContent()
        {
            shownAt = Time.realtimeSinceStartup;
            // Rows from an earlier call are destroyed first, so calling Show on an open panel
            // rebuilds the list rather than appending to it.
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            System.Collections.Generic.List<CommonItemNum> items = ArrayUtil.GetItemList(MonoSingleton<FirstCharge7DayData>.Instance.reward);
            // The template stays active while rows are cloned from it and is hidden afterwards, so
            // only the clones stay visible once Reposition lays them out.
            rewardPrefab.SetActive(true);
            for (int i = 0; i < items.Count; i++)
            {
                GameObject row = WindowLoader.CloneRow(rewardPrefab);
                rewardPrefab.SetActive(true);
                WindowLoader.SetSprite(row, "icon", Items.getItemById(items[i].itemId).ImgID.ToString());
                WindowLoader.SetText(row, "num", FormatOutput.GetItemShow(items[i].itemId, items[i].itemNum));
                rows.Add(row);
            }
            rewardPrefab.SetActive(false);
            WindowLoader.Reposition(rewardPrefab);
        }

        void OnCharge(GameObject go)
        {
            Window_Mall.AutoShow(2);
        }

        void OnGet(GameObject go)
        {
            PackSender.Send_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ();
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
