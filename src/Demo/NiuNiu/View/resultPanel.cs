using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.View
{
    /// <summary>
    /// Round settlement: my stake, my win or loss and my balance after the round. It opens once
    /// the four areas have been settled and closes itself before the next round starts.
    /// </summary>
    public class resultPanel : MonoBehaviour
    {
        public GameObject buttonClose;
        public GameObject winTitle;
        public GameObject lostTitle;
        public UILabel labelBetGold;
        public UILabel labelWinGold;
        public UILabel labelMyGold;

        private GameWinLostResult data;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = onClose;
        }

        public void setData(GameWinLostResult result)
        {
            data = result;
        }

        /// <summary>
        /// timeLeft is what clock 3 has left; the panel stays up until one second before it runs
        /// out.
        /// </summary>
        public void show(int timeLeft)
        {
            gameObject.SetActive(true);
            labelBetGold.text = data.myBetGold.ToString();
            labelWinGold.text = (data.myWinGold > 0 ? "+" : string.Empty) + data.myWinGold;
            labelMyGold.text = data.myGold.ToString();
            winTitle.SetActive(data.myWinGold >= 0);
            lostTitle.SetActive(data.myWinGold < 0);
            if (data.myWinGold > 0)
            {
                SoundNiuNiu.PlayWINSound();
            }
            else if (data.myWinGold < 0)
            {
                SoundNiuNiu.PlayLOSTSound();
            }
            CancelInvoke("autoClose");
            Invoke("autoClose", Mathf.Max(1, timeLeft - 1));
        }

        void autoClose()
        {
            onClose(null);
        }

        /// <summary>
        /// The GameObject argument is unused, so this can be called with null.
        /// </summary>
        public void onClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
    }
}
