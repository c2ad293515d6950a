/*
 * Shows the result of a dice round. A positive winGold reveals the win label with "+" and the
 * amount. Otherwise the lose label shows "-" plus the dice game's current DiceBetNum, and two
 * tasks are queued two seconds ahead: one calls the controller's ShowLaoHuJi and the dealer
 * panel's PlayMo, and the other hides this panel.
 */
using UnityEngine;
using Demo.ShuiHuZhuan.Model;
using Demo.Lib;

namespace Demo.ShuiHuZhuan.View
{
    public class DiceResultPanel : MonoBehaviour
    {

        private static DiceResultPanel Instance;

        public GameObject labelWin;
        public GameObject labelLose;

        // Use this for initialization
        void Start()
        {
            Instance = gameObject.GetComponent<DiceResultPanel>();
        }

        /// <summary>
        /// 显示骰子结果
        /// </summary>
        public void Show(long winGold)
        {
            gameObject.SetActive(true);
            // Zero counts as a loss, so a winGold of 0 shows the lose label with the bet amount
            // rather than "+0".
            if (winGold > 0)
            {
                labelLose.SetActive(false);
                labelWin.SetActive(true);
                labelWin.GetComponent<UILabel>().text = "+" + winGold;

            }
            else
            {
                labelWin.SetActive(false);
                labelLose.SetActive(true);
                labelLose.GetComponent<UILabel>().text = "-" + ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame>().DiceBetNum;
                // Only the losing branch queues these tasks; on a win nothing in this class hides
                // the panel again.
                GlobalTaskQueue.AddTask(gotoLaoHuJi, 2f);
                GlobalTaskQueue.AddTask(Hide, 2f);
            }

        }

        /// <summary>
        /// 返回老虎机界面
        /// </summary>
        public void gotoLaoHuJi()
        {
            ShuiHuZhuanController.Instance.ShowLaoHuJi();    //老虎机界面
            DiceGame.Instance.panelHeGuan.PlayMo();
        }

        /// <summary>
        ///   隐藏骰子结果
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }

}
