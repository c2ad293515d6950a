/*
 * Shows a pearl progress popup for three seconds. The panel's Start hides the popup and stores the
 * component in a static field. The static Show then fills it in and schedules it to hide.
 */
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class ZhenZhuPanel : MonoBehaviour
    {
        public GameObject showGameObject;
        public UILabel labelNum;
        public UILabel labelComplete;

        public static ZhenZhuPanel instance;
        /// <summary>
        /// Not read or written by the shown code.
        /// </summary>
        private static GlobalTaskQueue.DelegateTask qd;
        private void Start()
        {
            this.showGameObject.SetActive(false);
            // Show depends on this assignment, so it can only be called after this panel's Start
            // has run.
            ZhenZhuPanel.instance = base.gameObject.GetComponent<ZhenZhuPanel>();
        }

        public static void Show()
        {
            // Below 300000 the popup shows how many pearls remain; for example, pearl 120000 shows
            // "180000". At 300000 or more it shows the complete label instead.
            if (UserInfo.Role.pearl < 300000L)
            {
                ZhenZhuPanel.instance.labelNum.text = (300000L - UserInfo.Role.pearl).ToString();
                ZhenZhuPanel.instance.labelNum.gameObject.SetActive(true);
                ZhenZhuPanel.instance.labelComplete.gameObject.SetActive(false);
            }
            else
            {
                ZhenZhuPanel.instance.labelNum.gameObject.SetActive(false);
                ZhenZhuPanel.instance.labelComplete.gameObject.SetActive(true);
            }

            ZhenZhuPanel.instance.showGameObject.SetActive(true);
            // Queued on GlobalTaskQueue for 3 seconds. Calling Show again before that adds another
            // hide task rather than replacing the first one.
            GlobalTaskQueue.AddTask(delegate
            {
                ZhenZhuPanel.instance.showGameObject.SetActive(false);
            }, 3f, string.Empty);
            SoundCommon.PlayZhenZhu();
        }

    }
      
}
