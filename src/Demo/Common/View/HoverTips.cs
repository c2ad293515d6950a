/*
 * Shows a tips widget with the configured text and position while the pointer is over this object,
 * and cancels it when the pointer leaves.
 */
using UnityEngine;

namespace Demo.Common.View
{
    public class HoverTips : MonoBehaviour {

        public bool showArrow = true;
        public Vector3 position;
        public string content;
        private TipsWidget tips;

        void OnHover(bool isOver)
        {
            if (isOver)
            {
                tips = TipsWidget.Show(position, content, TipsWidget.speed.normal, showArrow);
                // Takes the current shared panel depth and sorting order 400, the same order
                // MessageBox uses.
                tips.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                tips.GetComponent<UIPanel>().sortingOrder = 400;
            }
            else
            {
                // The null check keeps a leave event with no matching show from cancelling
                // anything.
                if (tips != null)
                {
                    tips.OnCancel(null);
                    tips = null;
                }
            }
        }
    }
}
