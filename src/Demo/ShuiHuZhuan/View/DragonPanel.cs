/*
 * Plays the flying-dragon animation and its sound when shown, then queues EnterBonus for two
 * seconds later. EnterBonus hides this panel and calls BonusActive on the bonus game panel's
 * BonusLightPanel.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.ShuiHuZhuan.Model;
using Demo.Lib;


namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 进入（水浒传）老虎机背景界面
    /// </summary>
    public class DragonPanel : MonoBehaviour
    {
        public GameObject spriteAnimate;           //飞龙动画

        private static DragonPanel Instance;

        // Use this for initialization
        void Start()
        {
            Instance = gameObject.GetComponent<DragonPanel>();
        }

        public void Show()
        {
            gameObject.SetActive(true);
            PlaySequenceFrame m_anim = PlaySequenceFrame.GetAnimateCom(spriteAnimate);
            m_anim.Play();            //龙飞
            SoundSHZ.PlaySound("laohuji_feilong", 0);
            GlobalTaskQueue.AddTask(EnterBonus, 2.0f);
        }

        /// <summary>
        /// Reached through the task queue, not called directly, so each Show call leads to one
        /// switch into the bonus panel.
        /// </summary>
        private void EnterBonus()
        {
            Hide();
            ShuiHuZhuanController.Instance.panelBonusGame.GetComponent<BonusLightPanel>().BonusActive();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

    }
}
