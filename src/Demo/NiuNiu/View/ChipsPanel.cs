/*
 * Drives the row of bet-chip buttons. It gives each button a chip value from the player's current
 * gold and enables only the chips the player can still afford. It also tracks which chip is
 * selected and publishes its value and the betting-open flag through static fields. Start wires
 * the click handler, fills the values and disables everything. setBtnBetStatus(true) then opens
 * betting with an affordability check and a default selection, and setBtnBetStatus(false) greys
 * every chip. setBtnGoldNum indexes four buttons directly, so buttonBets must hold at least four
 * entries, and it must run before the affordability check reads the values.
 */
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.View
{
    public class ChipsPanel : MonoBehaviour
    {
        /// <summary>
        /// Ordered from the smallest chip to the largest; setBtnGoldNum fills indices 0 to 3 and
        /// the default selection scans from the end.
        /// </summary>
        public GameObject[] buttonBets;
        /// <summary>
        /// The currently pressed chip, or null when no chip can be chosen.
        /// </summary>
        private GameObject selectedBetBtn;
        /// <summary>
        /// Static, so it is readable through the class without a panel reference; it is reset to 0
        /// when no chip is affordable.
        /// </summary>
        public static long selectedBetNum;
        /// <summary>
        /// Mirrors the last setBtnBetStatus call and decides whether a deselected chip goes back to
        /// normal or to disabled.
        /// </summary>
        public static bool canBet = false;

        void Start()
        {
            foreach (GameObject go in buttonBets)
            {
                UIEventListener.Get(go).onClick = setBtnBetSelect;
            }

            setBtnGoldNum();

            //第一次false
            setBtnBetStatus(false);
        }

        /// <summary>
        /// A chip stays enabled only while five times the player's total stake after adding it
        /// stays within gold plus what is already staked. For example, with 100000 gold and nothing
        /// staked, a 10000 chip gives 50000, which fits, while a 50000 chip gives 250000 and is
        /// disabled.
        /// </summary>
        public void setBtnBetStatus(bool status)
        {
            int mutiple = 5;

            if (status)
            {
                canBet = true;
                // Sums this player's stake across every site so the check counts bets already
                // placed this round.
                long mygold = 0;
                for (int i = 0; i < NiuNiuController.instance.sitePanelGO.sites.Length; ++i)
                {
                    mygold += NiuNiuController.instance.sitePanelGO.sites[i].GetComponent<siteItem>().myBetvalue;
                }
                long maxvalue = User.Role.Gold;
                foreach (GameObject go in buttonBets)
                {
                    if ((mygold + go.GetComponent<ChipsButton>().value)*mutiple > maxvalue + mygold )
                    {
                        setBtnBetDisable(go);
                    }else
                    {
                        setBtnBetEnable(go);
                    }
                }
                // Runs after the enable pass so the default choice only considers chips that just
                // passed the check.
                setBtnBetSelectDefault();
            }
            else
            {
                canBet = false;
                foreach (GameObject go in buttonBets)
                {
                    setBtnBetDisable(go);
                }
            }
        }
        private void setBtnBetEnable(GameObject go)
        {
            go.GetComponent<BoxCollider>().enabled = true;
            go.GetComponent<ChipsButton>().canBet = true;
            go.GetComponent<UISprite>().spriteName = "btn-normal"; //初始值
        }
        private void setBtnBetDisable(GameObject go)
        {
            go.GetComponent<BoxCollider>().enabled = false;
            go.GetComponent<ChipsButton>().canBet = false;
            go.GetComponent<UISprite>().spriteName = "btn-disabled"; //灰掉
        }
        /// <summary>
        /// Restores the previously pressed chip before marking the new one, so at most one chip
        /// shows the pressed sprite. Clicking the same chip again restores it and then re-presses
        /// it.
        /// </summary>
        private void setBtnBetSelect(GameObject go)
        {
            if (selectedBetBtn != null)
            {
                if (canBet && selectedBetBtn.GetComponent<ChipsButton>().canBet)
                {
                    setBtnBetEnable(selectedBetBtn);
                }
                else
                {
                    setBtnBetDisable(selectedBetBtn);
                }
            }
            selectedBetBtn = go;

            selectedBetNum = go.GetComponent<ChipsButton>().value;
            go.GetComponent<UISprite>().spriteName = "btn-pressed"; //被点击到
        }
        /// <summary>
        /// Keeps the current selection if it is still affordable. Otherwise it picks the
        /// highest-index enabled chip, scanning down and disabling the chips it skips. If nothing
        /// is enabled, the selection is cleared.
        /// </summary>
        private void setBtnBetSelectDefault()
        {
            if (selectedBetBtn == null || !selectedBetBtn.GetComponent<ChipsButton>().canBet)
            {
                bool flag = false;
                for (int i = buttonBets.Length - 1; i >= 0; --i)
                {
                    if (buttonBets[i].GetComponent<ChipsButton>().canBet)
                    {
                        setBtnBetSelect(buttonBets[i]);
                        flag = true;
                        break;
                    }
                    else
                    {
                        setBtnBetDisable(buttonBets[i]);
                    }
                }
                if (!flag)
                {
                    selectedBetBtn = null;
                    selectedBetNum = 0;
                }
            }
            else
            {
                // Re-selecting reapplies the pressed sprite, which the enable pass just overwrote
                // with the normal one.
                setBtnBetSelect(selectedBetBtn);
            }
        }
        /// <summary>
        /// Chooses one of six value tiers by current gold. For example, 1000000 gold falls below
        /// 2000000 and gives 1000, 5000, 10000 and 50000, labelled "1000", "5000", "1万" and "5万".
        /// </summary>
        public void  setBtnGoldNum()
        {
            long num1 = 0;
            long num2 = 0;
            long num3 = 0;
            long num4 = 0;
            long gold = User.Role.Gold;
            if (gold < 500000)
            {
                num1 = 100;
                num2 = 1000;
                num3 = 5000;
                num4 = 10000;
            }
            else if (gold < 2000000)
            {
                num1 = 1000;
                num2 = 5000;
                num3 = 10000;
                num4 = 50000;
            }
            else if (gold < 5000000)
            {
                num1 = 5000;
                num2 = 10000;
                num3 = 50000;
                num4 = 100000;
            }
            else if (gold < 20000000)
            {
                num1 = 10000;
                num2 = 50000;
                num3 = 100000;
                num4 = 500000;
            }
            else if (gold < 50000000)
            {
                num1 = 50000;
                num2 = 100000;
                num3 = 500000;
                num4 = 1000000;
            }
            else
            {
                num1 = 100000;
                num2 = 500000;
                num3 = 1000000;
                num4 = 5000000;
            }

            buttonBets[0].GetComponent<ChipsButton>().value = num1;
            buttonBets[1].GetComponent<ChipsButton>().value = num2;
            buttonBets[2].GetComponent<ChipsButton>().value = num3;
            buttonBets[3].GetComponent<ChipsButton>().value = num4;

            buttonBets[0].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num1);
            buttonBets[1].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num2);
            buttonBets[2].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num3);
            buttonBets[3].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num4);
        }
        public static long getVipBetMax()
        {
            long Vip_bet = 20000000;
            return Vip_bet;
        }
        /// <summary>
        /// Integer division drops the remainder, so 15000 shows as "1万" and 9999 stays as plain
        /// digits.
        /// </summary>
        public static string four2wan(long num)
       {
           if (num >= 10000) {
               return (num / 10000 ).ToString() +"万" ;
           }else
           {
               return num.ToString();
           }
        }
    }

}
