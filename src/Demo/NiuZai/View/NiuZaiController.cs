/*
 * Coordinates the view for one round of the card game. It holds every panel, resets them between
 * rounds, and runs the reveal sequences as coroutines. Outside callers drive the round.
 * ReportFirstPoker clears and deals, ReportStartBet opens betting with a 15-second clock, and
 * OnUserBeted records each local bet. ReportCountResult derives the two winning areas into
 * winSite1 and winSite2, where GoldPanel and TrendPanel read them, then plays timed reveal and
 * payout steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuZai.Network;
using Demo.NiuZai.Model;
using System.Collections;
using Demo.Lib;

namespace Demo.NiuZai.View
{
	public class NiuZaiController : MonoBehaviour
	{
		public static NiuZaiController instance;

		public UserInfoPanel panelUserInfo;

		public BeginAnimatePanel panelBeginAnimate;
		
		public ChuZhanAnimatePanel panelChuZhan;
		
		public TrendPanel panelTrend;
		
		public PokerPanel panelPoker;
		
		public PokerTypePanel panelPokerType;
		
		public BetPanel panelBet;
		
		public PaiXingPanel panelPaiXing;

		public ChipsPanel panelChips;

		public FunctionMenuPanel panelFunctionMenu;
		
		public GameObject panelWaitNext;
		
		public ClockPanel panelClock;

		public GoldPanel panelGold;

		/// <summary>
		/// Zero-based winning bet areas for the current round; -1 means none, and clearGame
		/// restores it.
		/// </summary>
		public int winSite1 = -1;
		public int winSite2 = -1;

		void Start()
		{
			//请求玩家数据
			RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST ();
			Demo.Common.View.Window_Loading.OnClose (0.5f, 0);
			// instance is set only here, so GetOne returns null until this Start has run.
			instance = this.gameObject.GetComponent<NiuZaiController> ();
			// clearGame hides panelWaitNext, so it must run before the next line shows that panel
			// again.
			clearGame ();

			panelWaitNext.SetActive (true);
		}
		
		public static NiuZaiController GetOne()
		{
			return instance;
		}
		
		public void showPaiXingPanel() {
			panelPaiXing.gameObject.SetActive (true);
		}
		
		#region 清理游戏
		/// 清理游戏状态
		public void clearGame() {
			panelBet.Clear ();
			panelClock.Clear ();
			panelPoker.Clear ();
			panelPokerType.Clear ();
			panelWaitNext.SetActive (false);
			panelGold.Clear ();
			panelUserInfo.Clear ();
			winSite1 = -1;
			winSite2 = -1;
		}
		#endregion

		#region 分发第一张牌
		/// 报告玩家的第一张牌
		public void ReportFirstPoker(int pokerId) { 
			StartCoroutine (showFirstPoker (pokerId));
		}
		
		/// 显示第一张牌
		private IEnumerator showFirstPoker(int pokerId) {
			clearGame ();
			panelBeginAnimate.BeginAnimate ();
			yield return new WaitForSeconds (1f);
			panelPoker.FapaiAnimate (pokerId);
			yield return new WaitForSeconds (2f);
			panelChuZhan.ChuZhan ();
		}
		#endregion

		#region 开始押注
		/// 报告开始押注
		public void ReportStartBet() { 
			panelUserInfo.setTips ("请押注...");
			panelChips.setBtnGoldNum ();
			panelChips.setBtnBetStatus (true);
			panelClock.CountDownStart(15);
		}

		/// 押注了之后通知
		public void OnUserBeted(long goldNum, int siteNum) { 
			panelBet.SetMyBetGold (goldNum, siteNum);
			// siteNum is one-based while GoldPanel areas are zero-based, so site 1 maps to area 0.
			panelGold.createSomeCM (1, siteNum - 1, goldNum);
			// Gold is reduced locally at once; lateReportCountResult later overwrites it with the
			// server's userGold.
			User.Role.Gold -= goldNum;
			panelUserInfo.refreshUserInfo ();
			panelChips.setBtnBetStatus (ChipsPanel.canBet);
		}

		public void SetAllBetGold(List<UserBet> data) { 
			panelBet.SetAllBetGold (data);
		}
		#endregion
		

		#region 计算结果
		/// 报告计算结果
		public void ReportCountResult(NiuzaiCountResult data) { 
			StartCoroutine (lateReportCountResult (data));
		}
		
		/// 显示结果
		private IEnumerator lateReportCountResult(NiuzaiCountResult data) {
			panelChips.setBtnBetStatus (false);
			int[] pokerValueList = data.pokerList;
			int[] winPokerValueList = data.winPokerList;
			int redType = data.redType;
			int blueType = data.blueType;
			int winner = data.winner;
			long winGold = data.winGold;
			User.Role.Gold = data.userGold;
			panelUserInfo.setTips ("正在开牌...");
			
			// winner 1 gives area 0 and winner 3 gives area 2. winSite2 picks area 3 to 7 from the
			// winning side's hand type; for example, type 7 gives area 6. A type outside 1 to 10
			// leaves winSite2 at 0.
			winSite1 = winner - 1;
			winSite2 = 0;
			int winnerType = winner==1 ? redType : blueType;
			if(winnerType == 1 || winnerType == 2)
			{
				winSite2 = 3;
			}
			else if(winnerType == 3)
			{
				winSite2 = 4;
			}
			else if(winnerType == 4 || winnerType == 5 || winnerType == 6)
			{
				winSite2 = 5;
			}
			else if(winnerType == 7)
			{
				winSite2 = 6;
			}
			else if(winnerType == 8 || winnerType == 9 || winnerType == 10)
			{
				winSite2 = 7;
			}

			panelChuZhan.KaiZhan();
			yield return new WaitForSeconds (2f);
			panelPoker.ShowResult (pokerValueList);
			yield return new WaitForSeconds (2f);
			panelPokerType.showUserPokerTypeAnimate (redType, blueType, winner);
			panelPoker.showPokerGrey (winPokerValueList);
			panelUserInfo.setTips ("游戏即将开始，请稍等...");
			yield return new WaitForSeconds (0.7f);
			panelBet.showWinAnimate (winSite1, winSite2);
			yield return new WaitForSeconds (0.8f);
			// Coins leave 5.5 seconds after the reveal starts, which is the sum of the waits
			// above.
			panelGold.GoldDonghua5 ();
			yield return new WaitForSeconds (0.5f);
			
			// 玩家金币变化动画
			if (winGold > 0) {
				panelUserInfo.UserWinNumDonghua (winGold);
			} 

			RequestSender.Instance.Send_GET_GAME_RECORD_REQUEST ();
			RequestSender.Instance.Send_GET_GAME_PEOPLE_COUNT_REQUEST ();
		}
		#endregion
	}
}
