using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Idle notice: warns after a long time without firing that the player will be sent out of
    /// the fishing room. Each shot (MousePos) calls MarkLastFire to restart the timer.
    /// Auto fire counts as firing.
    /// </summary>
    public class GetOutTips : MonoBehaviour
    {
        public GameObject tipPanel;
        public UILabel labelContent;

        public const long GetOutTime = 3000000000L;     //5 minutes (ticks)
        public const long WarningTime = 300000000L;     //warn in the last 30 seconds
        private const string tipsContent = "您很久没有开炮了，将被请出渔场，剩余";

        private long lastFireTick = 0;
        private bool lastShow = false;
        private bool gotOut = false;
        private int iframe = 0;

        public static GetOutTips GetOne()
        {
            GameObject go = GOManager.getOne().Get("GetOutTips");
            if (go != null)
            {
                return go.GetComponent<GetOutTips>();
            }
            return null;
        }

        void Start()
        {
            MarkLastFire();
        }

        public void MarkLastFire()
        {
            lastFireTick = ServerTime.GetOne().GetLocalTimeTick();
            gotOut = false;
        }

        /// <summary>
        /// Ticks left before being sent out.
        /// </summary>
        public long GetLeftTick()
        {
            long left = GetOutTime - (ServerTime.GetOne().GetLocalTimeTick() - lastFireTick);
            return left > 0 ? left : 0;
        }

        void Update()
        {
            if (iframe++ % 10 != 0)
            {
                return;
            }
            long left = GetLeftTick();
            bool show = left < WarningTime;
            if (show && labelContent != null)
            {
                labelContent.text = tipsContent + left / 10000000L + "秒";
            }
            if (lastShow != show)
            {
                lastShow = show;
                if (tipPanel != null)
                {
                    tipPanel.SetActive(show);
                }
            }
            if (left == 0 && !gotOut && Main.IsBuyuGaming())
            {
                gotOut = true;
                MenuPanel.QuitBuYuScene(null);
            }
        }
    }
}
