/*
 * Shows the group-buy reward steps from GroupPayData and lets the player claim the ones reached.
 * Show asks the server for the step config and activity state only when it creates the window,
 * then draws straight away from whatever GroupPayData holds at that moment. Each step row's claim
 * button carries the step id, which OnGet sends back. The countdown is recomputed every frame from
 * an end moment in ticks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DevelopEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Recharge group-buy: the more players join and the more yuanbao the player spends during the
    /// activity, the more reward steps open. Data comes from GroupPayData (CMD_GROUPBUY_* replies);
    /// a reached step is claimed with CMD_GROUPBUY_REWARD_REQ.
    /// </summary>
    public class Window_ShouChongTuanGouPanel : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject buttonCharge;
        public UILabel labelPerson;
        public UILabel labelPay;
        public UILabel labelTime;
        public GameObject stepPrefab;

        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonCharge).onClick = OnCharge;
        }

        void Update()
        {
            GroupPayData data = MonoSingleton<GroupPayData>.Instance;
            // timeRemaining is compared with DateTime.Now.Ticks, so it holds an end moment in
            // ticks, not a duration; the difference is divided by Define.Ticks1Second before
            // seconds2FormatStr formats it.
            long left = data.timeRemaining - DateTime.Now.Ticks;
            labelTime.text = left > 0 ? TimeUtil.seconds2FormatStr(left / Define.Ticks1Second) : "活动已结束";
        }

        public static Window_ShouChongTuanGouPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_ShouChongTuanGouPanel>();
            }
            return null;
        }

        public static void Show()
        {
            // Requests go out only on first open; raising an already open panel just redraws from
            // the data already held.
            bool fresh = instance == null;
            if (fresh)
            {
                instance = WindowLoader.Create("CommonNew/Window/ShouChongTuanGouPanel");
                PackSender.Send_CMD_GROUPBUY_CONFIG_LIST_REQUEST();
                PackSender.Send_CMD_GROUPBUY_ACTIVITY_REQ();
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().setContent();
        }

        void setContent()
        {
            GroupPayData data = MonoSingleton<GroupPayData>.Instance;
            labelPerson.text = data.personCount.ToString();
            labelPay.text = data.payCount.ToString();

            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            // A null buttonConfig, as before any config reply, yields an empty list and no rows.
            List<GroupBuyConfig> steps = data.buttonConfig ?? new List<GroupBuyConfig>();
            stepPrefab.SetActive(true);
            for (int i = 0; i < steps.Count; i++)
            {
                GroupBuyConfig c = steps[i];
                GameObject row = WindowLoader.CloneRow(stepPrefab);
                stepPrefab.SetActive(true);
                List<CommonItemNum> items = ArrayUtil.GetItemList(c.reward);
                WindowLoader.SetText(row, "person", c.requirPerson + "人");
                WindowLoader.SetText(row, "pay", c.requirYuanBao + "元宝");
                WindowLoader.SetText(row, "reward", items.Count > 0 ? FormatOutput.GetItemShow(items[0].itemId, items[0].itemNum) : string.Empty);
                // Both thresholds must be met: with 12 players and 500 yuanbao paid, a step
                // needing 10 players and 600 yuanbao stays locked.
                bool reached = data.personCount >= c.requirPerson && data.payCount >= c.requirYuanBao;
                Transform get = row.transform.Find("ButtonGet");
                if (get != null)
                {
                    // The button shows only for a reached, unclaimed step, and a claimed step
                    // shows the claimed marker instead; a row lacking either child is skipped
                    // without error.
                    get.gameObject.SetActive(reached && !c.alreadyGet);
                    // The step id is stored on the button so the shared OnGet handler knows which
                    // step to claim.
                    GameObjectData.Get(get.gameObject).SetValue(c.id);
                    UIEventListener.Get(get.gameObject).onClick = OnGet;
                }
                Transform done = row.transform.Find("claimed");
                if (done != null)
                {
                    done.gameObject.SetActive(c.alreadyGet);
                }
                rows.Add(row);
            }
            stepPrefab.SetActive(false);
            WindowLoader.Reposition(stepPrefab);
        }

        void OnGet(GameObject go)
        {
            // Reads back the step id stored in setContent and casts it to int for the request.
            PackSender.Send_CMD_GROUPBUY_REWARD_REQUEST((int)GameObjectData.Get(go).GetValue());
        }

        void OnCharge(GameObject go)
        {
            Window_Mall.show(20);
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
