using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.View;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.View
{
    /// <summary>
    /// Scene controller of Forest Ball: the round runs bet (REPORT_STRAT_BET) -> spin to the result
    /// (REPORT_SEND_RESULT) -> settlement (REPROT_COUNT_RESULT). The panels do the showing.
    /// </summary>
    public class ForestBallController : MonoBehaviour
    {
        public static ForestBallController instance;

        /// <summary>
        /// The round's data by dateType (GameData), kept across scenes as the server sent it.
        /// </summary>
        public static Dictionary<int, long> dicGameData = new Dictionary<int, long>();

        /// dateType: 0 waiting, 1 betting, 2 spinning or settling
        public const int GAMEDATA_STATE = 0;
        /// dateType: seconds left in the current phase
        public const int GAMEDATA_TIME = 1;
        /// dateType: odds of the animal spot, 10 + colorType * 4 + animalType
        public const int GAMEDATA_ODDS = 10;
        /// dateType: odds of banker/player/tie, 30 + zxhType
        public const int GAMEDATA_ZXH_ODDS = 30;

        public const int STATE_WAIT = 0;
        public const int STATE_BET = 1;
        public const int STATE_RUN = 2;

        /// <summary>
        /// Betting time when the round data names none.
        /// </summary>
        private const int defaultBetTime = 20;

        public RotatePanel rotatePanel;
        public BetPanel betPanel;
        public ResultPanel resultPanel;
        public RecordPanel recordPanel;
        public FuncMenuPanel funcMenuPanel;
        public BackLightingPanel backLightingPanel;
        public UILabel labelTime;
        public UILabel labelTips;

        private List<GameResult> resultData = new List<GameResult>();
        private int betTimeLeft = 0;

        public static ForestBallController GetOne()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            Window_Loading.OnClose(0.5f, 0);
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
            RequestSender.Instance.Send_GET_INIT_GAMEDATE_REQ();
            RequestSender.Instance.Send_GET_GAME_PEOPLE_COUNT_REQUEST();
            RequestSender.Instance.Send_GET_GAME_RECORD_REQUEST();
            betPanel.SetCanBet(false);
            labelTips.text = "请等待下一局开始";
            SoundForestBall.PlayWaitting(0);
        }

        public static long GetGameData(int dateType, long defaultValue = 0)
        {
            if (dicGameData.ContainsKey(dateType))
            {
                return dicGameData[dateType];
            }
            return defaultValue;
        }

        public void RefreUserInfo()
        {
            funcMenuPanel.RefreshUserInfo();
        }

        /// <summary>
        /// Just entered: joins the round where it is. During betting the player can still bet for
        /// the time left; otherwise the next round is awaited.
        /// </summary>
        public void EnterTable()
        {
            betPanel.SetOdds();
            if (GetGameData(GAMEDATA_STATE) == STATE_BET)
            {
                StartBet();
            }
            else
            {
                betPanel.SetCanBet(false);
                labelTips.text = "请等待下一局开始";
            }
        }

        /// <summary>
        /// A new round opens for bets for GAMEDATA_TIME seconds; every second the spots' totals are
        /// refreshed.
        /// </summary>
        public void StartBet()
        {
            StopCoroutine("BetClock");
            resultPanel.Hide();
            betPanel.Clear();
            betPanel.SetOdds();
            betPanel.SetCanBet(true);
            labelTips.text = "请押注";
            StartCoroutine(SoundForestBall.PlayDangDang());
            SoundForestBall.PlayWaitting(Random.Range(0, 4));
            betTimeLeft = (int)GetGameData(GAMEDATA_TIME, defaultBetTime);
            StartCoroutine("BetClock");
        }

        private IEnumerator BetClock()
        {
            while (betTimeLeft > 0)
            {
                labelTime.text = betTimeLeft.ToString();
                if (betTimeLeft <= 5)
                {
                    SoundForestBall.PlayClock2(betTimeLeft);
                }
                RequestSender.Instance.Send_GET_ALL_BET_GOLD_ARRAY_REQUEST();
                yield return new WaitForSeconds(1f);
                betTimeLeft--;
            }
            labelTime.text = "0";
            betPanel.SetCanBet(false);
            labelTips.text = "停止押注";
        }

        public void SetResultData(List<GameResult> data)
        {
            resultData = data;
        }

        /// <summary>
        /// Betting is over: the wheel turns to the result that was set with SetResultData.
        /// </summary>
        public void ShowRotateByResult()
        {
            StopCoroutine("BetClock");
            betTimeLeft = 0;
            labelTime.text = string.Empty;
            betPanel.SetCanBet(false);
            labelTips.text = "开奖中...";
            if (resultData.Count > 0)
            {
                rotatePanel.ShowRotate(resultData[0]);
            }
        }

        /// <summary>
        /// My bet was accepted: the stake leaves the shown gold (the settlement sets the server's
        /// balance) and the spot shows it.
        /// </summary>
        public void OnUserBeted(int colorType, int animalType, long betGold)
        {
            Model.User.Role.Gold -= betGold;
            RefreUserInfo();
            betPanel.SetCanBet(betPanel.canBet);
        }

        public void ShowResultPanel()
        {
            labelTips.text = "请等待下一局开始";
            resultPanel.Show();
            RefreUserInfo();
            RequestSender.Instance.Send_GET_GAME_RECORD_REQUEST();
            RequestSender.Instance.Send_GET_GAME_PEOPLE_COUNT_REQUEST();
        }

        /// <summary>
        /// The wheel shakes on a big three/big four.
        /// </summary>
        public void Shake()
        {
            iTween.ShakePosition(rotatePanel.gameObject, iTween.Hash("isLocal", true, "x", 30, "y", 30, "time", 1.5f));
        }
    }
}
