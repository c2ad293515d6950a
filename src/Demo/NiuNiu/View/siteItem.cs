using System.Collections;
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.View
{
    /// <summary>
    /// One seat of the table: site 1 is the banker, sites 2..5 are the four bet areas. A bet area
    /// sends the bet request with the selected chip when clicked, and keeps the local player's bet
    /// and the area's total; every seat shows its five cards and hand type.
    /// </summary>
    public class siteItem : MonoBehaviour
    {
        /// <summary>
        /// Seat number: 1 banker, 2..5 bet areas; set by sitePanel from the seat's index.
        /// </summary>
        public int siteId;
        /// <summary>
        /// My bet on this seat
        /// </summary>
        public long myBetvalue;
        /// <summary>
        /// All players' bet total on this seat
        /// </summary>
        public long allBetGold;

        public GameObject betArea;
        public UILabel labelMyBet;
        public UILabel labelAllBet;
        public UISprite[] pokers;
        public UISprite paixing;
        public UISprite paixingBG;
        public GameObject winFlag;
        public GameObject lostFlag;
        public UILabel labelMultiple;

        void Start()
        {
            // The banker seat takes no bets.
            if (betArea != null && siteId > 1)
            {
                UIEventListener.Get(betArea).onClick = onBet;
            }
        }

        /// <summary>
        /// Sends the bet only while betting is open and a chip is selected; the bet is counted
        /// when the server's BET_RESPONSE arrives (sitePanel.setMyBetGolds).
        /// </summary>
        public void onBet(GameObject go)
        {
            if (siteId <= 1 || !ChipsPanel.canBet || ChipsPanel.selectedBetNum <= 0)
            {
                return;
            }
            RequestSender.Instance.Send_BET_REQUEST(ChipsPanel.selectedBetNum, siteId);
        }

        public void clear()
        {
            myBetvalue = 0;
            allBetGold = 0;
            refreshBetLabels();
            for (int i = 0; i < pokers.Length; i++)
            {
                pokers[i].gameObject.SetActive(false);
            }
            paixing.gameObject.SetActive(false);
            paixingBG.gameObject.SetActive(false);
            winFlag.SetActive(false);
            lostFlag.SetActive(false);
            labelMultiple.gameObject.SetActive(false);
        }

        public void addMyBet(long gold)
        {
            myBetvalue += gold;
            // The area total includes my bet at once; the next GET_ALL_BET_GOLD_ARRAY_RESPONSE
            // replaces it with the server's figure.
            if (allBetGold < myBetvalue)
            {
                allBetGold = myBetvalue;
            }
            refreshBetLabels();
        }

        public void setAllBetGold(long gold)
        {
            allBetGold = gold;
            refreshBetLabels();
        }

        void refreshBetLabels()
        {
            labelMyBet.text = myBetvalue > 0 ? ChipsPanel.four2wan(myBetvalue) : string.Empty;
            labelAllBet.text = allBetGold > 0 ? ChipsPanel.four2wan(allBetGold) : string.Empty;
        }

        /// <summary>
        /// Deals the five cards face down now and turns them over after delay seconds, then shows
        /// the hand type with its background and sound.
        /// </summary>
        public void setPokers(int[] pokerValues, int pokerType, float delay)
        {
            for (int i = 0; i < pokers.Length; i++)
            {
                pokers[i].gameObject.SetActive(true);
                pokers[i].spriteName = "pai-beimian";
            }
            paixing.gameObject.SetActive(false);
            paixingBG.gameObject.SetActive(false);
            SoundNiuNiu.PlayFPSound();
            StartCoroutine(showPokers(pokerValues, pokerType, delay));
        }

        IEnumerator showPokers(int[] pokerValues, int pokerType, float delay)
        {
            yield return new WaitForSeconds(delay);
            SoundNiuNiu.PlayKPSound();
            for (int i = 0; i < pokers.Length && i < pokerValues.Length; i++)
            {
                NiuNiuData.setPaiImg(pokers[i], pokerValues[i]);
            }
            paixingBG.gameObject.SetActive(true);
            NiuNiuData.setPaiXingBG(paixingBG, pokerType);
            paixing.gameObject.SetActive(true);
            NiuNiuData.setPaiXingImg(paixing, pokerType);
            SoundNiuNiu.PlayPokerTypeSound(pokerType);
        }

        /// <summary>
        /// Marks the area won or lost against the banker, with the multiple.
        /// </summary>
        public void setResult(SelfBetResult result)
        {
            winFlag.SetActive(result.isWinLost == 1);
            lostFlag.SetActive(result.isWinLost != 1);
            labelMultiple.gameObject.SetActive(true);
            labelMultiple.text = "x" + result.multiple;
        }
    }
}
