/*
 * Shows the YY lobby reward steps for one of four tabs and lets the player claim those reached.
 * Configs and user info are static and filled by SetYYConfig and SetYYUserInfo when their replies
 * arrive. Each setter redraws the panel only if it is open, so the data outlives the window. Show
 * draws at once from this data and then asks for both again. A step counts as claimed from flags
 * or '|'-separated lists in the user info, and as reached either unconditionally or by comparing a
 * progress value with its requirement.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using SdkConnect;

namespace Demo.Common.View
{
    /// <summary>
    /// YY lobby privileges (cps 86): four tabs (YYLobbyType) of reward steps from
    /// CMD_YY_REWARD_CONFIG_REP, each step claimable once its requirement is met according to
    /// CMD_YY_USERINFO_REP (new player, login days, cannon multiple, YY level). The claim replies
    /// ask for the user info again, which redraws the panel.
    /// </summary>
    public class Window_YYLobbyPanel : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// Shared across opens; SetYYConfig replaces it as a whole, never merges.
        /// </summary>
        static List<YYRewardConfig> configs = new List<YYRewardConfig>();
        /// <summary>
        /// Last user info reply; setContent reads it on every redraw, including the one Show
        /// performs before any request is answered.
        /// </summary>
        static YYUserInfo userInfo;

        public GameObject buttonClose;
        public GameObject[] tabButtons;
        public GameObject rowPrefab;
        public UILabel labelYYLevel;

        YYLobbyType currentType = YYLobbyType.newPlayer;
        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            for (int i = 0; i < tabButtons.Length; i++)
            {
                // The tab's index is stored as its value and cast to YYLobbyType in OnTab, so
                // tabButtons must be ordered like the enum's values.
                GameObjectData.Get(tabButtons[i]).SetValue(i);
                UIEventListener.Get(tabButtons[i]).onClick = OnTab;
            }
        }

        public static Window_YYLobbyPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_YYLobbyPanel>();
            }
            return null;
        }

        public static void Show(YYLobbyType type)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_YYLobbyPanel);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().currentType = type;
            GetOne().setContent();
            PackSender.Send_CMD_YY_REWARD_CONFIG_REQ();
            PackSender.Send_CMD_YY_USERINFO_REQ();
        }

        public static void SetYYConfig(List<YYRewardConfig> list)
        {
            // A null list becomes empty, so setContent can always iterate configs.
            configs = list ?? new List<YYRewardConfig>();
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        public static void SetYYUserInfo(YYUserInfo info)
        {
            userInfo = info;
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        /// <summary>
        /// Reports whether value appears in a '|'-separated list, comparing each trimmed part as
        /// text: "100| 500" contains 500, "1000" does not contain 100, and a null or empty list
        /// contains nothing.
        /// </summary>
        static bool inList(string list, int value)
        {
            if (string.IsNullOrEmpty(list))
            {
                return false;
            }
            string[] parts = list.Split('|');
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Trim() == value.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The player's progress towards a step of the given type.
        /// </summary>
        static int progress(YYLobbyType type)
        {
            // Only the cannon-multiple and YY-level tabs have numeric progress; other types fall
            // through to 0, but reached answers them before calling this.
            switch (type)
            {
                case YYLobbyType.paobei:
                    return UserInfo.MyCurrentMaxPaoBeishu;
                case YYLobbyType.yyLevel:
                    return userInfo.yyLevel;
            }
            return 0;
        }

        /// <summary>
        /// New-player and login steps have one flag each, while the other two types record each
        /// claimed requirement in a list, so such a step is claimed when its requir appears there.
        /// </summary>
        static bool claimed(YYRewardConfig c)
        {
            switch ((YYLobbyType)c.rewardType)
            {
                case YYLobbyType.newPlayer:
                    return userInfo.newPlayerGet;
                case YYLobbyType.login:
                    return userInfo.loginGet;
                case YYLobbyType.paobei:
                    return inList(userInfo.multipleGet, c.requir);
                case YYLobbyType.yyLevel:
                    return inList(userInfo.yyLevelGet, c.requir);
            }
            return false;
        }

        static bool reached(YYRewardConfig c)
        {
            YYLobbyType type = (YYLobbyType)c.rewardType;
            // New-player and login steps are always reachable here; only the other two compare
            // progress, so a cannon multiple of 500 reaches every step requiring 500 or less.
            if (type == YYLobbyType.newPlayer || type == YYLobbyType.login)
            {
                return true;
            }
            return progress(type) >= c.requir;
        }

        void setContent()
        {
            labelYYLevel.text = userInfo.yyLevel.ToString();
            for (int i = 0; i < tabButtons.Length; i++)
            {
                Transform sel = tabButtons[i].transform.Find("select");
                if (sel != null)
                {
                    sel.gameObject.SetActive(i == (int)currentType);
                }
            }
            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            rowPrefab.SetActive(true);
            for (int i = 0; i < configs.Count; i++)
            {
                YYRewardConfig c = configs[i];
                // Only steps of the current tab's type are shown, because configs holds every type
                // in one list.
                if (c.rewardType != (int)currentType)
                {
                    continue;
                }
                GameObject row = WindowLoader.CloneRow(rowPrefab);
                rowPrefab.SetActive(true);
                List<CommonItemNum> items = ArrayUtil.GetItemList(c.reward);
                WindowLoader.SetText(row, "requir", c.requir.ToString());
                WindowLoader.SetText(row, "reward", items.Count > 0 ? FormatOutput.GetItemShow(items[0].itemId, items[0].itemNum) : string.Empty);
                bool isClaimed = claimed(c);
                Transform get = row.transform.Find("ButtonGet");
                if (get != null)
                {
                    // The button shows only for an unclaimed, reached step; its value is the
                    // step's type, not the step, so OnGet knows which request to send but not
                    // which requirement.
                    get.gameObject.SetActive(!isClaimed && reached(c));
                    GameObjectData.Get(get.gameObject).SetValue(c.rewardType);
                    UIEventListener.Get(get.gameObject).onClick = OnGet;
                }
                Transform done = row.transform.Find("claimed");
                if (done != null)
                {
                    done.gameObject.SetActive(isClaimed);
                }
                rows.Add(row);
            }
            rowPrefab.SetActive(false);
            WindowLoader.Reposition(rowPrefab);
        }

        void OnTab(GameObject go)
        {
            currentType = (YYLobbyType)(int)GameObjectData.Get(go).GetValue();
            setContent();
        }

        void OnGet(GameObject go)
        {
            // The multiple and YY-level requests carry only the cps id and no requirement, so the
            // request names no particular step.
            switch ((YYLobbyType)(int)GameObjectData.Get(go).GetValue())
            {
                case YYLobbyType.newPlayer:
                    PackSender.Send_CMD_YY_NEWPLAYER_REWARD_REQ();
                    break;
                case YYLobbyType.login:
                    PackSender.Send_CMD_YY_LOGIN_REWARD_REQ();
                    break;
                case YYLobbyType.paobei:
                    PackSender.Send_CMD_YY_MULTIPLE_REWARD_REQ(SdkOthers.getCpsID());
                    break;
                case YYLobbyType.yyLevel:
                    PackSender.Send_CMD_YY_YYLEVEL_REWARD_REQ(SdkOthers.getCpsID());
                    break;
            }
        }

        public void OnClose(GameObject go)
        {
            // Only the window reference is cleared; the static configs and user info are kept for
            // the next Show.
            instance = null;
            Destroy(gameObject);
        }
    }
}
