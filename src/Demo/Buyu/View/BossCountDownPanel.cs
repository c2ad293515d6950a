/*
 * Shows a countdown label for the boss and hides its panel when the time runs out. SetEndTime
 * turns the seconds left into an end tick on the ServerTime local clock. While an end tick is set,
 * Update calls Refresh every frame, and Refresh rewrites the label only when the whole-second
 * value changes. On reaching zero, Refresh calls SetEndTime(0), which clears the end tick and so
 * stops the per-frame refresh.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Countdown of the boss's time left. SetEndTime takes the seconds left (the 280 reply); 0
    /// means the boss is dead or gone, and the panel hides.
    /// </summary>
    public class BossCountDownPanel : MonoBehaviour
    {
        public GameObject panel;
        public UILabel labelTime;

        private static BossCountDownPanel instance = null;
        private long endTick = 0;
        private int lastSeconds = -1;

        /// <summary>
        /// Finds the scene object by path only while the fishing game is running, and caches it.
        /// Returns null outside the game or when the object is missing.
        /// </summary>
        public static BossCountDownPanel GetOne()
        {
            if (instance == null && Main.IsBuyuGaming())
            {
                GameObject go = GOManager.getOne().Get("UI Root/Resolution/2DUI/BossCountDownPanel");
                if (go != null)
                {
                    instance = go.GetComponent<BossCountDownPanel>();
                }
            }
            return instance;
        }

        /// <summary>
        /// Keeps the panel hidden at start unless an end time is already set.
        /// </summary>
        void Awake()
        {
            instance = this;
            if (endTick == 0 && panel != null)
            {
                panel.SetActive(false);
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void SetEndTime(float restSeconds)
        {
            // Zero or negative input is the stop case. Resetting lastSeconds to -1 makes the next
            // countdown redraw its label even if its first value equals the last one shown.
            if (restSeconds <= 0)
            {
                endTick = 0;
                lastSeconds = -1;
                if (panel != null)
                {
                    panel.SetActive(false);
                }
                return;
            }
            // The code counts 10000000 ticks per second, so 2.5 seconds becomes an end tick
            // 25000000 ticks after now.
            endTick = ServerTime.GetOne().GetLocalTimeTick() + (long)(restSeconds * 10000000);
            if (panel != null)
            {
                panel.SetActive(true);
            }
            Refresh();
        }

        /// <summary>
        /// Whole seconds left, 0 when there is no boss.
        /// </summary>
        public int GetRestSeconds()
        {
            if (endTick == 0)
            {
                return 0;
            }
            long rest = endTick - ServerTime.GetOne().GetLocalTimeTick();
            // Rounds up: 25000000 ticks left gives (25000000 + 9999999) / 10000000 = 3, so the
            // label reaches 0 only when the time is really over.
            return rest > 0 ? (int)((rest + 9999999) / 10000000) : 0;
        }

        void Update()
        {
            if (endTick != 0)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            int seconds = GetRestSeconds();
            // Compares with the last shown value so the label text is not rebuilt every frame.
            if (seconds != lastSeconds)
            {
                lastSeconds = seconds;
                if (labelTime != null)
                {
                    labelTime.text = TimeUtil.seconds2FormatStr(seconds);
                }
            }
            if (seconds == 0)
            {
                SetEndTime(0);
            }
        }
    }
}
