using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.View
{
    /// <summary>
    /// The five seats. sites[0] is the banker (site 1) and sites[1..4] the bet areas (sites 2..5),
    /// so a site number n is sites[n - 1].
    /// </summary>
    public class sitePanel : MonoBehaviour
    {
        public GameObject[] sites;

        /// <summary>
        /// Seconds between two seats turning their cards over, banker first.
        /// </summary>
        private float showPokerStep = 1.5f;

        void Awake()
        {
            if (sites == null)
            {
                return;
            }
            for (int i = 0; i < sites.Length; i++)
            {
                sites[i].GetComponent<siteItem>().siteId = i + 1;
            }
        }

        siteItem getSite(int siteId)
        {
            if (siteId < 1 || siteId > sites.Length)
            {
                return null;
            }
            return sites[siteId - 1].GetComponent<siteItem>();
        }

        public void clearSites()
        {
            for (int i = 0; i < sites.Length; i++)
            {
                sites[i].GetComponent<siteItem>().clear();
            }
        }

        //bet totals of the seats, refreshed every second
        public void setAllBetGolds(List<SysUserBet> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                siteItem site = getSite(data[i].userId);
                if (site != null)
                {
                    site.setAllBetGold(data[i].betGold);
                }
            }
        }

        /// <summary>
        /// My bet was accepted: count it on the seat, fly the coins, take the stake from the shown
        /// gold (the round result later sets the server balance) and re-check which chips I can
        /// still cover.
        /// </summary>
        public void setMyBetGolds(NNUserBet data)
        {
            siteItem site = getSite(data.userId);
            if (site == null || data.betGold <= 0)
            {
                return;
            }
            site.addMyBet(data.betGold);
            NiuNiuController.instance.goldPanelGO.createSomeCM(1, data.userId - 2, data.betGold);
            User.Role.Gold -= data.betGold;
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();
            NiuNiuController.instance.chipsPanelGO.setBtnBetStatus(ChipsPanel.canBet);
        }

        public void setPokers(List<SysUserPokers> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                siteItem site = getSite(data[i].userId);
                if (site != null)
                {
                    // Banker (site 1) turns first, then the areas in order.
                    site.setPokers(data[i].pokers, data[i].pokerType, 1f + (data[i].userId - 1) * showPokerStep);
                }
            }
        }

        public void setSelfResultArray(List<SelfBetResult> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                siteItem site = getSite(data[i].betUserId);
                if (site != null)
                {
                    site.setResult(data[i]);
                }
            }
        }
    }
}
