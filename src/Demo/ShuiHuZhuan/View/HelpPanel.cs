/*
 * Pages a horizontal help view. Left and right clicks move a page index up or down and spring the
 * scroll view to x = index × 1136. Closing resets the index to zero and deactivates the panel, and
 * Show only reactivates it.
 */
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 水浒传游戏帮助界面
    /// </summary>
    public class HelpPanel : MonoBehaviour
    {
        public GameObject buttonClose;          //关闭按钮
        public GameObject buttonLeft;           //左移动按钮
        public GameObject buttonRight;          //右移动按钮

        public GameObject scrollView;

        private int currentIndex = 0;          //当前帮助界面索引
        /// <summary>
        /// The width of one page step on x. For example, an index of 2 targets x = 2272 and an
        /// index of -1 targets x = -1136.
        /// </summary>
        private int offsetUnit = 1136;         //屏幕修改归一化坐标值

        
        // Use this for initialization
        void Start()
        {
            // The handlers are attached in Start, so the buttons respond only after this
            // component's Start has run.
            UIEventListener.Get(buttonClose).onClick = onClose;
            UIEventListener.Get(buttonLeft).onClick = onLeft;
            UIEventListener.Get(buttonRight).onClick = onRight;
        }



        /// <summary>
        ///  帮助界面向左移动
        /// </summary>
        public void onLeft(GameObject go)
        {
            // Raising the index moves the spring target 1136 further along positive x.
            currentIndex++;
          SpringPanel.Begin(scrollView, new Vector3(currentIndex * offsetUnit, 0, 0), 8f);
        }

        /// <summary>
        /// 帮助界面向右移动
        /// </summary>
        public void onRight(GameObject go)
        {
            currentIndex--;
            SpringPanel.Begin(scrollView, new Vector3(currentIndex * offsetUnit, 0, 0), 8f);
        }

        /// <summary>
        /// 关闭帮助界面
        /// </summary>
        public void onClose(GameObject go)
        {
            // Only the index is reset here; the scroll view is not sprung back, so the next press
            // moves to a page next to zero.
            currentIndex = 0;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示帮助界面
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }
    }

}
