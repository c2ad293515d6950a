/*
 * Holds the seat widgets and skill buttons of the dragon palace table. GetOne finds the "PaoPanel"
 * object and caches its SitePanel once found. Start closes the loading window and clears leftover
 * coin, boss-death and score effects; ClearAll does the same clearing on demand.
 */
using UnityEngine;
using Demo.LongGong.Model;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;
using Demo.LongGong.Network;
using Demo.Common.View;
using Demo.Buyu.View;

namespace Demo.LongGong.View
{
    public class SitePanel : MonoBehaviour
    {
        private static SitePanel _instance = null;
        public GameObject[] userInfo;
        public GameObject[] skillButton;

        public UserSite GetSiteByUserId(uint userId)
        {
            // Linear scan that returns the first match or null. An empty seat reports owner id 0,
            // so asking for id 0 returns the first empty seat.
            for (int i = 0; i < userInfo.Length; i++)
            {
                if (userInfo[i].GetComponent<UserSite>().GetOwnerId() == userId)
                {
                    return userInfo[i].GetComponent<UserSite>();
                }
            }
            return null;
        }

        public static SitePanel GetOne()
        {
            if (_instance == null)
                if (GOManager.getOne().Get("PaoPanel") != null)
                {
                    _instance = GOManager.getOne().Get("PaoPanel").GetComponent<SitePanel>();
                }
                else
                {
                    _instance = null;
                }
            return _instance;
        }

        void Start()
        {
            Demo.Common.View.Window_Loading.OnClose(0f, 75);

            // 清理金币动画残留的
            JinbiFrame.Clear();
            BossDead.ClearAll();
            ScorePanel.ClearAll();

        }

        public void ClearAll()
        {
            JinbiFrame.Clear();
            BossDead.ClearAll();
            ScorePanel.ClearAll();
        }
    }
}
