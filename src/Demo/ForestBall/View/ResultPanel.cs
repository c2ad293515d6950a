/*
 * Shows a round's settlement. SetData stores the results and immediately applies the local
 * player's new gold balance. Show fills the winner rows, shows the local player's stake and win,
 * plays a win or lose sound, and hides the panel after showTime seconds unless the close button
 * hides it first.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.View
{
    /// <summary>
    /// Settlement of a round: the top winners (rankItems, one row each with "nick" and "win"
    /// labels) and my own stake and win. My entry's balance becomes my gold.
    /// </summary>
    public class ResultPanel : MonoBehaviour
    {
        public GameObject[] rankItems;
        public UILabel labelMyBet;
        public UILabel labelMyWin;
        public GameObject buttonClose;

        private List<GameUserResult> data = new List<GameUserResult>();

        /// <summary>
        /// Seconds the panel stays up.
        /// </summary>
        private float showTime = 5f;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = onClose;
        }

        public void SetData(List<GameUserResult> list)
        {
            // The list is stored as given, not copied. Gold is updated here already, before Show
            // is called.
            data = list;
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].userId == Model.User.Role.Id)
                {
                    Model.User.Role.SetUserGold(data[i].userGold);
                }
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
            long myBet = 0;
            long myWin = 0;
            int row = 0;
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].userId == Model.User.Role.Id)
                {
                    myBet = data[i].betGold;
                    myWin = data[i].winGold;
                }
                // Rows are filled in list order, only for positive wins, until the rows run out.
                // This code does no sorting.
                if (row < rankItems.Length && data[i].winGold > 0)
                {
                    rankItems[row].SetActive(true);
                    rankItems[row].transform.Find("nick").GetComponent<UILabel>().text = data[i].nick;
                    rankItems[row].transform.Find("win").GetComponent<UILabel>().text = NumberUtil.ToWan(data[i].winGold);
                    row++;
                }
            }
            // Rows left over from a larger earlier result are hidden.
            for (; row < rankItems.Length; row++)
            {
                rankItems[row].SetActive(false);
            }
            labelMyBet.text = myBet.ToString();
            // Examples: a win of 300 shows "+300", -200 shows "-200", and 0 shows "0".
            labelMyWin.text = (myWin > 0 ? "+" : string.Empty) + myWin;
            // The lose sound plays only when the player actually bet. A player with no stake hears
            // nothing.
            if (myWin > 0)
            {
                SoundForestBall.PlayWin();
                SoundForestBall.PlayAddGold();
            }
            else if (myBet > 0)
            {
                SoundForestBall.PlayLose();
            }
            // Cancelling first means a second Show restarts the full timer instead of hiding the
            // panel early.
            CancelInvoke("Hide");
            Invoke("Hide", showTime);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void onClose(GameObject go)
        {
            Hide();
        }
    }
}
