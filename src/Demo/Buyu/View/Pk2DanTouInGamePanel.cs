using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Head-to-head panel in the fishing room: total bullets and race length come
    /// from the race info (4); it shows the bullets left, which the shots count down on
    /// DaJiangInGamePanel as in the big prize (Pao.SendFireCMD, 216); auto fire stops once the
    /// countdown hits 0 or the server pushes race end (25). During the race it asks every few
    /// seconds for time left and ranking (26/28); the race end (25) asks for both once more.
    /// </summary>
    public class Pk2DanTouInGamePanel : MonoBehaviour
    {
        public static int TotalBulletNum = 0;   //bullets per player
        public static int TotalTime = 0;        //race length (seconds)

        public UILabel labelBulletNum;
        public UILabel labelTime;
        public GameObject finishPanel;

        public Pk2DanTouState raceState = Pk2DanTouState.normal;

        public const float RefreshInterval = 5f;

        private static Pk2DanTouInGamePanel instance = null;
        private long startTick;
        private int lastRemain = -1;
        private bool bulletsHanded = false;

        public static Pk2DanTouInGamePanel GetOne()
        {
            if (instance == null && Main.IsBuyuGaming() && Game.GetOne().isPlayingPk2DanTouType())
            {
                GameObject go = GOManager.getOne().Get("UI Root/Resolution/2DUI/Pk2DanTouInGamePanel");
                if (go != null)
                {
                    instance = go.GetComponent<Pk2DanTouInGamePanel>();
                }
            }
            return instance;
        }

        void Awake()
        {
            instance = this;
            startTick = ServerTime.GetOne().GetLocalTimeTick();
        }

        void Start()
        {
            if (finishPanel != null)
            {
                finishPanel.SetActive(false);
            }
            InvokeRepeating("RequestRaceState", 1f, RefreshInterval);
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Seconds left on the local countdown.
        /// </summary>
        public int GetRemainSeconds()
        {
            int passed = (int)((ServerTime.GetOne().GetLocalTimeTick() - startTick) / 10000000);
            return Mathf.Max(0, TotalTime - passed);
        }

        void RequestRaceState()
        {
            if (raceState == Pk2DanTouState.normal)
            {
                RequestSender.Pk2Dantou_Send_GET_RACE_LEAVE_TIME_REQUEST();
                RequestSender.Pk2Dantou_Send_GET_RACE_RANK_ARRAY_REQUEST();
            }
        }

        void Update()
        {
            // on the first Update: DaJiangInGamePanel's instance is set in its own Start
            if (!bulletsHanded && DaJiangInGamePanel.GetOne() != null)
            {
                bulletsHanded = true;
                DaJiangInGamePanel.GetOne().currentBulletNum = TotalBulletNum;
                DaJiangInGamePanel.GetOne().UpdateBulletNumInfo();
            }
            if (labelBulletNum != null && DaJiangInGamePanel.GetOne() != null)
            {
                labelBulletNum.text = DaJiangInGamePanel.GetOne().currentBulletNum.ToString();
            }
            int remain = raceState == Pk2DanTouState.finished ? 0 : GetRemainSeconds();
            if (remain != lastRemain)
            {
                lastRemain = remain;
                if (labelTime != null)
                {
                    labelTime.text = TimeUtil.seconds2FormatStr(remain);
                }
            }
            if (raceState == Pk2DanTouState.normal && TotalTime > 0 && remain == 0)
            {
                raceState = Pk2DanTouState.finished;
            }
            if (raceState == Pk2DanTouState.finished)
            {
                MousePos.SetAutoFire(false);
                MousePos.SetLockAutoFire(false);
                if (finishPanel != null && !finishPanel.activeSelf)
                {
                    finishPanel.SetActive(true);
                }
            }
        }

    }
}
