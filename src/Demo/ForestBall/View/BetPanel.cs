/*
 * Sets up the bet spots and chip buttons in Start, tagging each object with an int so that one
 * click handler serves every spot and another serves every chip. Clicks only send requests. The
 * amounts shown on the spots change only when accepted bets come back through AddValueToThisBet
 * and table totals through setAllBetGolds. thisBet collects the current round's accepted bets, and
 * CopyThisBet turns them into lastBet. onXuYa replays lastBet once and then empties it. SetCanBet
 * gates all clicks and greys out chips the player's gold cannot cover.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.View
{
    /// <summary>
    /// The bet spots: animalBets are the twelve color × animal spots (index colorType * 4 +
    /// animalType), zxhBets the banker/player/tie spots (colorType 9). A click on a spot while
    /// betting is open sends the bet with the selected chip; re-bet repeats the last round's bets.
    /// </summary>
    public class BetPanel : MonoBehaviour
    {
        public GameObject[] animalBets;
        public GameObject[] zxhBets;
        public GameObject[] chipButtons;
        public GameObject buttonXuYa;

        [HideInInspector]
        public bool canBet = false;

        /// <summary>
        /// The chip amounts, indexed by button position. chipValue clamps the index, so any buttons
        /// past the fifth reuse the largest amount.
        /// </summary>
        private static long[] chipValues = new long[] { 100, 1000, 10000, 100000, 1000000 };
        /// <summary>
        /// Zero means no chip is usable. onBetSpot refuses to send while it is zero.
        /// </summary>
        private long selectedChip = 0;

        /// <summary>
        /// myBets and allBets are both keyed by spotKey, so animal spots use 0..11 and
        /// banker/player/tie spots use 100 and up.
        /// </summary>
        private Dictionary<int, long> myBets = new Dictionary<int, long>();
        private Dictionary<int, long> allBets = new Dictionary<int, long>();
        /// <summary>
        /// thisBet holds the current round's accepted bets. lastBet holds the previous round's bets
        /// for re-bet, and it survives Clear.
        /// </summary>
        private List<SLWHUserBet> thisBet = new List<SLWHUserBet>();
        private List<SLWHUserBet> lastBet = new List<SLWHUserBet>();
        private ForestImgData imgData = new ForestImgData();

        void Start()
        {
            // Each spot is tagged with its index. The sprite uses i / 4, which is the colorType,
            // so spots 4..7 all get the colorType-1 sprite.
            for (int i = 0; i < animalBets.Length; i++)
            {
                GameObjectData.Get(animalBets[i]).SetValue(i);
                UIEventListener.Get(animalBets[i]).onClick = onBetSpot;
                animalBets[i].GetComponent<UISprite>().spriteName = imgData.SetBetSprite(i / 4);
            }
            for (int i = 0; i < zxhBets.Length; i++)
            {
                // The offset of 100 keeps these keys apart from the animal keys 0..11, and
                // onBetSpot and spotObject rely on that split.
                GameObjectData.Get(zxhBets[i]).SetValue(100 + i);
                UIEventListener.Get(zxhBets[i]).onClick = onBetSpot;
                zxhBets[i].GetComponent<UISprite>().spriteName = imgData.SetBetSprite(9);
            }
            for (int i = 0; i < chipButtons.Length; i++)
            {
                GameObjectData.Get(chipButtons[i]).SetValue(i);
                UIEventListener.Get(chipButtons[i]).onClick = onChip;
                chipButtons[i].transform.Find("Label").GetComponent<UILabel>().text = NumberUtil.ToWan(chipValue(i));
            }
            UIEventListener.Get(buttonXuYa).onClick = onXuYa;
            // The smallest chip is selected by default until the player picks another one.
            selectedChip = chipValue(0);
        }

        private long chipValue(int i)
        {
            // Example: index 7 is clamped to 4 and returns 1000000.
            return chipValues[Mathf.Min(i, chipValues.Length - 1)];
        }

        /// <summary>
        /// Spot key: colorType * 4 + animalType for an animal, 100 + zxhType for banker/player/tie.
        /// </summary>
        private static int spotKey(int colorType, int animalType)
        {
            // Examples: colorType 2 with animalType 3 gives 11, and colorType 9 with animalType 1
            // gives 101.
            return colorType == 9 ? 100 + animalType : colorType * 4 + animalType;
        }

        private GameObject spotObject(int key)
        {
            if (key >= 100)
            {
                // A key with no matching object returns null, and refreshSpot then skips it.
                return key - 100 < zxhBets.Length ? zxhBets[key - 100] : null;
            }
            return key < animalBets.Length ? animalBets[key] : null;
        }

        private void onBetSpot(GameObject go)
        {
            // Gold is read at click time. A chip selected earlier but no longer affordable sends
            // nothing.
            if (!canBet || selectedChip <= 0 || selectedChip > Model.User.Role.Gold)
            {
                return;
            }
            int key = (int)GameObjectData.Get(go).GetValue();
            if (key >= 100)
            {
                RequestSender.Instance.Send_BET_REQUEST(9, key - 100, selectedChip);
            }
            else
            {
                // The key is split back into its parts, so key 6 becomes colorType 1 and
                // animalType 2.
                RequestSender.Instance.Send_BET_REQUEST(key / 4, key % 4, selectedChip);
            }
        }

        private void onChip(GameObject go)
        {
            int i = (int)GameObjectData.Get(go).GetValue();
            // An unaffordable chip is ignored, and the current selection and its highlight stay as
            // they were.
            if (!canBet || chipValue(i) > Model.User.Role.Gold)
            {
                return;
            }
            selectedChip = chipValue(i);
            for (int k = 0; k < chipButtons.Length; k++)
            {
                // Only the clicked chip's "Selected" child is left active.
                chipButtons[k].transform.Find("Selected").gameObject.SetActive(k == i);
            }
        }

        /// <summary>
        /// Re-bet: sends last round's bets again, as far as the gold covers them.
        /// </summary>
        private void onXuYa(GameObject go)
        {
            if (!canBet || lastBet.Count == 0)
            {
                return;
            }
            long gold = Model.User.Role.Gold;
            // Bets are replayed in order, and the loop stops at the first one the remaining gold
            // cannot cover. Example: with gold 1500 and last bets of 1000, 1000 and 100, only the
            // first is sent; the 100 is skipped even though it would fit.
            for (int i = 0; i < lastBet.Count; i++)
            {
                if (lastBet[i].betGold > gold)
                {
                    break;
                }
                // A local copy of the gold is reduced after each send, so the bets sent never
                // total more than the gold read at the start.
                gold -= lastBet[i].betGold;
                RequestSender.Instance.Send_BET_REQUEST(lastBet[i].colorType, lastBet[i].animalType, lastBet[i].betGold);
            }
            // Re-bet works once per saved round. After this, the button stays disabled until
            // CopyThisBet and SetCanBet supply new bets.
            lastBet.Clear();
            buttonXuYa.GetComponent<BoxCollider>().enabled = false;
        }

        /// <summary>
        /// Opens or closes betting; chips the gold does not cover are disabled.
        /// </summary>
        public void SetCanBet(bool status)
        {
            canBet = status;
            long gold = Model.User.Role.Gold;
            for (int i = 0; i < chipButtons.Length; i++)
            {
                // A chip is usable only while betting is open and its value fits the gold.
                // Unusable chips get the "_hui" sprite.
                bool enable = status && chipValue(i) <= gold;
                chipButtons[i].GetComponent<BoxCollider>().enabled = enable;
                chipButtons[i].GetComponent<UISprite>().spriteName = enable ? "chouma" + i : "chouma" + i + "_hui";
            }
            // If the selected chip is no longer affordable, the largest affordable chip is
            // selected instead. If none is affordable, the selection stays 0.
            if (selectedChip > gold)
            {
                selectedChip = 0;
                for (int i = chipButtons.Length - 1; i >= 0; i--)
                {
                    if (chipValue(i) <= gold)
                    {
                        selectedChip = chipValue(i);
                        break;
                    }
                }
            }
            buttonXuYa.GetComponent<BoxCollider>().enabled = status && lastBet.Count > 0;
        }

        /// <summary>
        /// A new round: no bets on any spot.
        /// </summary>
        public void Clear()
        {
            // lastBet is deliberately left alone, so re-bet still works in the new round.
            myBets.Clear();
            allBets.Clear();
            thisBet.Clear();
            for (int i = 0; i < animalBets.Length; i++)
            {
                refreshSpot(i);
            }
            for (int i = 0; i < zxhBets.Length; i++)
            {
                refreshSpot(100 + i);
            }
        }

        /// <summary>
        /// The odds of every spot from the round data.
        /// </summary>
        public void SetOdds()
        {
            for (int i = 0; i < animalBets.Length; i++)
            {
                // The odds come from round data at GAMEDATA_ODDS plus the spot index. A value of 0
                // or less shows an empty label.
                long odds = ForestBallController.GetGameData(ForestBallController.GAMEDATA_ODDS + i);
                animalBets[i].transform.Find("odds").GetComponent<UILabel>().text = odds > 0 ? "x" + odds : string.Empty;
            }
            for (int i = 0; i < zxhBets.Length; i++)
            {
                long odds = ForestBallController.GetGameData(ForestBallController.GAMEDATA_ZXH_ODDS + i);
                zxhBets[i].transform.Find("odds").GetComponent<UILabel>().text = odds > 0 ? "x" + odds : string.Empty;
            }
        }

        /// <summary>
        /// My accepted bet (BET_RESPONSE) counts on its spot and for re-bet.
        /// </summary>
        public void AddValueToThisBet(SLWHUserBet userBet)
        {
            int key = spotKey(userBet.colorType, userBet.animalType);
            thisBet.Add(userBet);
            // Repeated bets on one spot add up; for example, 100 then 1000 gives 1100.
            myBets[key] = (myBets.ContainsKey(key) ? myBets[key] : 0) + userBet.betGold;
            // The table total shown is raised to at least my own stake. It stays that way until
            // setAllBetGolds overwrites it.
            long all = allBets.ContainsKey(key) ? allBets[key] : 0;
            if (all < myBets[key])
            {
                allBets[key] = myBets[key];
            }
            refreshSpot(key);
        }

        public void setAllBetGolds(List<SLWHUserBet> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                int key = spotKey(data[i].colorType, data[i].animalType);
                // Each entry replaces the stored total rather than adding to it. Spots missing
                // from data keep their old value.
                allBets[key] = data[i].betGold;
                refreshSpot(key);
            }
        }

        /// <summary>
        /// The round's bets become the ones re-bet repeats next round.
        /// </summary>
        public void CopyThisBet()
        {
            // A round with no bets keeps the previous lastBet. The list is copied so that Clear
            // emptying thisBet does not empty it too.
            if (thisBet.Count > 0)
            {
                lastBet = new List<SLWHUserBet>(thisBet);
            }
        }

        private void refreshSpot(int key)
        {
            GameObject spot = spotObject(key);
            if (spot == null)
            {
                return;
            }
            // A missing or zero amount shows an empty label rather than 0.
            long my = myBets.ContainsKey(key) ? myBets[key] : 0;
            long all = allBets.ContainsKey(key) ? allBets[key] : 0;
            spot.transform.Find("myBet").GetComponent<UILabel>().text = my > 0 ? NumberUtil.ToWan(my) : string.Empty;
            spot.transform.Find("allBet").GetComponent<UILabel>().text = all > 0 ? NumberUtil.ToWan(all) : string.Empty;
        }
    }
}
