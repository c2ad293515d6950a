/*
 * Shows one VIP level's recharge threshold, bonus rate and presents from
 * UserInfo.GetVipLevelConfig, which is keyed by level. show sets the level and redraws, while the
 * left and right buttons step the level by one and redraw. Each redraw hides whichever arrow would
 * lead to a level missing from the config. The charge button closes this window before opening the
 * mall.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// The privileges of one VIP level, from the VIP config (UserInfo.GetVipLevelConfig): the
    /// recharge needed, the extra recharge rate and the level's presents. Left and right step
    /// through the levels.
    /// </summary>
    public class Window_VipDescriptionInfo : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject buttonLeft;
        public GameObject buttonRight;
        public GameObject buttonCharge;
        public UISprite spriteVipLevel;
        public UILabel labelNeedMoney;
        public UILabel labelChargeRate;
        public GameObject presentPrefab;

        /// <summary>
        /// Level being displayed; the arrows keep it at 1 or above, but show accepts any value.
        /// </summary>
        int vipLevel = 1;
        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonLeft).onClick = OnLeft;
            UIEventListener.Get(buttonRight).onClick = OnRight;
            UIEventListener.Get(buttonCharge).onClick = OnCharge;
        }

        public static Window_VipDescriptionInfo GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_VipDescriptionInfo>();
            }
            return null;
        }

        public static void show(int vipLevel)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_VipDescriptionInfo);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().vipLevel = vipLevel;
            GetOne().setContent();
        }

        void setContent()
        {
            Dictionary<int, VipConfig> configs = UserInfo.GetVipLevelConfig();
            spriteVipLevel.spriteName = "vip" + vipLevel;
            // The left arrow needs both a config entry and a level above 0, so level 0 is never
            // reached by stepping down; at level 1 it hides even if level 0 is configured.
            buttonLeft.SetActive(configs.ContainsKey(vipLevel - 1) && vipLevel - 1 > 0);
            buttonRight.SetActive(configs.ContainsKey(vipLevel + 1));

            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();

            // An unconfigured level, such as one passed straight to show, clears the labels and
            // shows no presents; the old rows were already destroyed above.
            if (!configs.ContainsKey(vipLevel))
            {
                labelNeedMoney.text = string.Empty;
                labelChargeRate.text = string.Empty;
                presentPrefab.SetActive(false);
                return;
            }
            VipConfig config = configs[vipLevel];
            labelNeedMoney.text = "累计充值" + config.needMoney + "元";
            // chargeRate is a fraction: 0.15 is shown as 15%, with Convert.ToInt32 rounding to the
            // nearest whole number rather than truncating.
            labelChargeRate.text = "充值额外赠送" + Convert.ToInt32(config.chargeRate * 100.0) + "%";

            presentPrefab.SetActive(true);
            List<CommonItemNum> items = ArrayUtil.GetItemList(config.vipPresents);
            for (int i = 0; i < items.Count; i++)
            {
                GameObject row = WindowLoader.CloneRow(presentPrefab);
                presentPrefab.SetActive(true);
                ItemInfo info = Items.getItemById(items[i].itemId);
                WindowLoader.SetSprite(row, string.Empty, info.ImgID.ToString());
                WindowLoader.SetText(row, "Label", info.Name + "×" + items[i].itemNum);
                rows.Add(row);
            }
            presentPrefab.SetActive(false);
            WindowLoader.Reposition(presentPrefab);
        }

        void OnLeft(GameObject go)
        {
            // Only the lower bound is checked here; whether level - 1 exists is left to the
            // arrow's visibility in setContent.
            if (vipLevel > 1)
            {
                vipLevel--;
                setContent();
            }
        }

        void OnRight(GameObject go)
        {
            // Checks the config again rather than relying on the arrow's visibility, so stepping
            // up never goes past the highest configured level.
            if (UserInfo.GetVipLevelConfig().ContainsKey(vipLevel + 1))
            {
                vipLevel++;
                setContent();
            }
        }

        void OnCharge(GameObject go)
        {
            OnClose(go);
            Window_Mall.AutoShow(2);
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
