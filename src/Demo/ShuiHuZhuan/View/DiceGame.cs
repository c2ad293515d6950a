/*
 * Drives one dice round. Begin takes the controller's winGold as the stake, and delayBegin plays
 * the shake, then opens betting and plays PlayCuiCu every 6 s while betting stays open. Kai
 * reveals resultData, writes its winGold back to the controller, plays a lose or win reaction and
 * re-enables the main UI buttons.
 */
using System;
using System.Collections;
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
	public class DiceGame : MonoBehaviour
	{
		public static DiceGame Instance;
		public RecordPanel panelRecord;
		public ShaiZiPanel panelShaiZi;
		public HeGuanPanel panelHeGuan;
		public BetPanel panelBet;
		public DiceResultPanel panelResult;
		public DiceMainUIPanel panelMainUI;
		public UserShaiZiResult resultData = new UserShaiZiResult();
		public long DiceBetNum;
		public long DiceTotalGainNum;
		public long canBetTicks;
		public bool canBetState = true;

		void Start ()
		{
			Instance = gameObject.GetComponent<DiceGame>();
			Clear();
		}

		public void Clear ()
		{
			panelResult.Hide();
			panelShaiZi.Hide();
			panelBet.yuanBao.SetActive(false);
		}

		public void Begin ()
		{
			DiceBetNum = ShuiHuZhuanController.Instance.winGold;
			panelMainUI.UpdateUserInfo ();

			canBetState = false;
			StartCoroutine(delayBegin());
		}

		private IEnumerator delayBegin ()
		{
			Clear();
			panelMainUI.ChangeUIState(DiceMainUIPanel.UIState.Disable);
			panelHeGuan.PlayYao();

			// Matches the shake animation: PlayYao runs 29 frames at HeGuanPanel's 10 frames per
			// second, which is 2.9 s.
			yield return new WaitForSeconds (2.9f);

			SoundSHZ.PlaySound ("bibei_yaowanshaizi");
			panelHeGuan.PlayMo();
			canBetState = true;
			canBetTicks = DateTime.Now.Ticks;
			panelBet.BeginBetFlash();

			for (;;) {
				yield return new WaitForSeconds (6f);

				// Ticks count 100 ns, so dividing by 10,000,000 gives whole seconds; the nag plays
				// only while betting is open and more than 2 s have passed since canBetTicks, and
				// otherwise the loop ends.
				bool isIgnore = ((DateTime.Now.Ticks - canBetTicks) / 10000000) > 2;

				if (canBetState && isIgnore) {
					SoundSHZ.PlayCuiCu();
				} else {
					break;
				}
			}
		}

		public void Kai ()
		{
			StartCoroutine(delayKai());
		}

		private IEnumerator delayKai ()
		{
			panelShaiZi.SetValue(resultData.shaizi1, resultData.shaizi2);
			panelShaiZi.ShowShangShai();
			panelHeGuan.PlayDaKai();

			// 打开瓢
			yield return new WaitForSeconds (1f);

			panelRecord.AddRecord((SzTypeEnum) resultData.betType);
			panelShaiZi.ShowQianShai((SzTypeEnum) resultData.betType);

			// 更新数据
			ShuiHuZhuanController.Instance.winGold = resultData.winGold;
			DiceTotalGainNum = resultData.winGold;
			panelMainUI.UpdateUserInfo ();

			// A zero or negative winGold counts as a loss and sets OnceWorkDone; a positive one
			// picks PlayNu or PlayKu through CalcUtil.isRandomDo(50) and returns to PlayMo after 2
			// s.
			if (resultData.winGold <= 0) {
				// 开心（输钱）
				panelHeGuan.PlayKaiXin ();

				panelResult.Show (resultData.winGold);
				ShuiHuZhuanController.Instance.OnceWorkDone = true;
				yield return new WaitForSeconds (2f);
			} else {
				// 哭/怒（赢钱）
				panelResult.Show (resultData.winGold);
				if (CalcUtil.isRandomDo (50)) {
					panelHeGuan.PlayNu ();
				} else {
					panelHeGuan.PlayKu ();
				}

				// 中奖背景质变
				panelBet.WinAnimate (resultData.betType, resultData.beishu);

				yield return new WaitForSeconds (2f);

				panelHeGuan.PlayMo ();
			}

			// 显示继续按钮
			panelMainUI.ChangeUIState(DiceMainUIPanel.UIState.Normal);

			yield break;
		}
	}
}
