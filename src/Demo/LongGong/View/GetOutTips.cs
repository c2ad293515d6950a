/*
 * Counts down the player's remaining stay and warns before the forced removal. Start reads the
 * stay length in seconds for the player's VIP level and game mode, converts it to 100 ns ticks and
 * records the starting tick. Every tenth Update computes the ticks left, and below 30 s it shows
 * the panel with the whole seconds remaining.
 */
using UnityEngine;
using DG.Tweening;
using Demo.Common.Model;
using Demo.Buyu.Logic;
using Demo.Lib;

namespace Demo.LongGong.View
{
    public class GetOutTips : MonoBehaviour
    {
        public GameObject tipPanel;//警告ui位置
        public UILabel labelContent;

        // 倒计时离开的时间
        long getOutTime = 1800000000; //默认3min
        string tipsContent = "每次龙宫开放只有3分钟，你将要被强制离开，剩余";

        private long lastTick = 0;
        /// <summary>
        /// 300,000,000 ticks is 30 s at 10,000,000 ticks per second.
        /// </summary>
        private const long warningTime = 300000000;

        int iframe;
        bool lastShow;

        void Start()
        {
            int num = GameCommonConfig.GetLonggongJBKeepTime(UserInfo.Role.viplv);
            if (Game.GetOne().GetGameType() == GameType.LongGong_DaoJu)
            {
                num = GameCommonConfig.GetLonggongDJKeepTime(UserInfo.Role.viplv);
            }
            // This uses integer division, so a 150 s stay reads as 2 minutes.
            tipsContent = "每次龙宫开放只有" + num / 60 + "分钟，你将要被强制离开，剩余";

            // 转换成tick的形式，1小时有36000000000
            getOutTime = num * 10000000L;

            lastTick = ServerTime.GetOne().GetLocalTimeTick();
        }

        void Update()
        {
            if (iframe++ % 10 == 0)
            {
                // 剩余的tick数
                long _leftSecond = getOutTime - (ServerTime.GetOne().GetLocalTimeTick() - lastTick);
                _leftSecond = _leftSecond > 0L ? _leftSecond : 0L;
                bool show = false;
                if (_leftSecond < warningTime)
                {
                    labelContent.text = tipsContent + _leftSecond / 10000000L + "秒";
                    show = true;
                }
                else
                {
                    show = false;
                }

                // The panel is switched only when its visibility changes, not on every check.
                if (lastShow != show)
                {
                    lastShow = show;
                    tipPanel.SetActive(show);
                }
            }
        }

        public static GetOutTips GetOne()
        {
            GameObject go = GOManager.getOne().Get("GetOutTips");
            if (go != null)
            {
                return go.GetComponent<GetOutTips>();
            }
            return null;
        }
    }
}
