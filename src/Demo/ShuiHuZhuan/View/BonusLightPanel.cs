/*
 * Runs the bonus light round. Show reads the round result held in maliResult and picks a landing
 * slot among myItems. It then tweens a single lit item around a 24-slot ring while the panels in
 * fourRunningPanelList spin. When the tween completes, the rolled icons are revealed and the ones
 * that match resultIcon are highlighted. JudgeAfterMali then uses isStop to either request another
 * round or show the total win, send the gain request and return to ShowLaoHuJi. Show must run only
 * after maliResult is filled, since every later step reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
	public class BonusLightPanel: MonoBehaviour
	{
		/// <summary>
		/// Assigned in Start, so it is null until this component's Start has run.
		/// </summary>
		public static BonusLightPanel instance;
		public BonusItemTypePanel[] myItems;
		public RunningPanel[] fourRunningPanelList;
		public ResultPanel[] resultPanelList;
		public ResultPanel[] fourResultPanelList;
		public UserMaLiResult maliResult = new UserMaLiResult();
		private List<int> getAnimal = new List<int>();
		/// <summary>
		/// JudgeIsStop sets this and JudgeAfterMali reads it: 0 requests the next round at once, 1
		/// clears the match highlights first, and 2 pays out and leaves the bonus.
		/// </summary>
		private int isStop = 0;
		public GameObject betGold;
		public GameObject totalGold;
		public GameObject times;
		public GameObject credit;
		public GameObject winNum;
		private int resultIcon = 0;
		/// <summary>
		/// GetGoal sets this to a myItems index, but ItemLight overwrites it with the lit item's
		/// rank on every tween update, so after landing it is the rank used as
		/// resultPanelList[currentGoal - 1].
		/// </summary>
		private int currentGoal = 0;
		/// <summary>
		/// Stays between 0 and 23 after updateCurrent and is kept between rounds, so the next spin
		/// starts from the last landing slot.
		/// </summary>
		private int currentIndex = 0;
		private int currentTime = 0;

		void Start ()
		{
			instance = gameObject.GetComponent<BonusLightPanel>();
			winNum.gameObject.SetActive(false);
		}

		public void BonusActive ()
		{
			ShuiHuZhuanController.Instance.ShowMaLi ();
			RequestSender.Instance.Send_MALI_REQUEST();
		}

		public void Show ()
		{
			resultIcon = maliResult.resultIcon;
			currentTime = maliResult.leaveCount;
			currentGoal = GetGoal(resultIcon);
			// getAnimal is cleared before CompareFourOne refills it, and JudgeIsStop must follow
			// CompareFourOne because it reads getAnimal.Count.
			getAnimal.Clear();
			times.GetComponent<UILabel>().text = currentTime.ToString();
			betGold.GetComponent<UILabel>().text = maliResult.betGold.ToString();
			credit.GetComponent<UILabel>().text = maliResult.userGold.ToString();

			CompareFourOne();
			JudgeIsStop ();

			StartCoroutine(RotateBonus());
		}
			
		IEnumerator RotateBonus ()
		{
			yield return new WaitForSeconds(0.1f);
			LightRotate(currentGoal);
			StartCoroutine(PlayMaLiSound ());
		}

		void LightRotate (int goal)
		{
			// 144 is six laps of the 24 slots, so the tween ends on the chosen slot: with goal 5
			// and currentIndex 0, the value runs from 0 to 149, and 149 % 24 = 5.
			goal = 144 + goal;

			// iTween calls updateCurrent and oncomplete on this GameObject by name, so renaming
			// either method stops the lights or the round from finishing.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", currentIndex,
				"to", goal,
				"time", 3f,
				"easetype", iTween.EaseType.easeOutSine,
				"onupdate", "updateCurrent",
				"oncomplete","oncomplete"
			));

			foreach (RunningPanel temppanel in fourRunningPanelList) {
				temppanel.BeginRunning ();
			}
		}

		IEnumerator PlayMaLiSound ()
		{
			// The five ticks 0.3 s apart take 1.5 s, and the next wait adds 1.3 s, so the last cue
			// lands 2.8 s into the 3 s spin.
			for (int i = 0; i < 5; i++) {
				SoundSHZ.PlaySound ("xiaomali_zhuandong02", 0);
				yield return new WaitForSeconds (0.3f);
			}

			SoundSHZ.PlaySound ("xiaomali_zhuandong01", 0);
			yield return new WaitForSeconds (1.3f);
			SoundSHZ.PlaySound ("xiaomali-ding", 0);
			yield return new WaitForSeconds (0.4f);
		}

		void oncomplete () {
			StartCoroutine (end ());
		}

		IEnumerator end ()
		{
			// fourRunningPanelList must hold at least as many entries as roolIcons; each panel
			// gets its final icon before EndRunning stops it, with 0.05 s between panels.
			int[] fourRunning = maliResult.roolIcons;
			for (int i = 0; i < fourRunning.Length; i ++) {
				fourRunningPanelList [i].SetShowData (fourRunning[i]);
			}

			foreach (RunningPanel temppanel in fourRunningPanelList) {
				yield return new WaitForSeconds (0.05f);
				temppanel.EndRunning ();
			}

			totalGold.GetComponent<UILabel>().text = maliResult.totalWinGold.ToString();
			credit.GetComponent<UILabel>().text = maliResult.userGold.ToString();

			MiddleIsPlayAnimal ();
		}

		public void MiddleIsPlayAnimal ()
		{
			int[] fourRunning = maliResult.roolIcons;
			// The slots equal to resultIcon are the same ones CompareFourOne put in getAnimal;
			// those get their result panels shown, and every other slot is darkened.
			for (int i = 0; i < fourRunning.Length; i++) {
				if (fourRunning[i] == resultIcon) {
					fourResultPanelList [i].SetShowData (resultIcon);
					fourResultPanelList [i].Show (true);
					fourResultPanelList [i].PlayAnimate (true);
				} else {
					fourRunningPanelList [i].SetDark ();
				}
			}

			if (getAnimal.Count > 0) {
				SoundSHZ.PlaySound (GetSoundMusic (resultIcon), 0);
				PlayCurrentAnimal ();
			}

			StartCoroutine (JudgeAfterMali ());
		}

		IEnumerator JudgeAfterMali ()
		{
			yield return new WaitForSeconds(0.3f);

			// isStop 1 holds the highlights for 3 s in total (0.3 + 2.7 s), then ends and hides
			// them before requesting the next round.
			if (isStop == 1) {
				yield return new WaitForSeconds(2.7f);

				for (int i = 0; i < getAnimal.Count; i ++) {
					fourResultPanelList [getAnimal[i]].EndAnimate ();
				}

				resultPanelList [currentGoal - 1].EndAnimate ();

				for (int i = 0; i < getAnimal.Count; i ++) {
					fourResultPanelList [getAnimal[i]].Hide ();
				}

				resultPanelList [currentGoal - 1].Hide ();
				yield return new WaitForSeconds(0.2f);
				RequestSender.Instance.Send_MALI_REQUEST();
			} else if (isStop == 2) {
				SoundSHZ.PlaySound("xiaomali_jiefen", 0);
				times.GetComponent<UILabel>().text = "0";
				winNum.GetComponent<UILabel>().text = "胜+" + NumberUtil.ToWan(maliResult.totalWinGold);
				winNum.gameObject.SetActive(true);
				winNum.GetComponent<TweenScale>().enabled = true;
				winNum.GetComponent<TweenScale>().duration = 0.3f;
				winNum.GetComponent<TweenScale>().ResetToBeginning();
				winNum.GetComponent<TweenScale>().PlayForward();
				StartCoroutine(Hide());
				RequestSender.Instance.Send_GAIN_GOLD_REQUEST();
			} else {
				RequestSender.Instance.Send_MALI_REQUEST();
			}
		}

		void PlayCurrentAnimal ()
		{
			resultPanelList [currentGoal - 1].SetShowData (resultIcon);
			resultPanelList [currentGoal - 1].Show (true);
			resultPanelList [currentGoal - 1].PlayAnimate (true);
		}

		IEnumerator Hide()
		{
			yield return new WaitForSeconds(2);
			winNum.GetComponent<TweenScale>().enabled = true;
			winNum.GetComponent<TweenScale>().duration = 0.3f;
			winNum.GetComponent<TweenScale>().PlayReverse();
			yield return new WaitForSeconds(0.5f);
			ShuiHuZhuanController.Instance.ShowLaoHuJi();
		}

		/// <summary>
		/// Maps icon types 0 to 7 to sound names; any other type, including 8, yields string.Empty.
		/// </summary>
		public string GetSoundMusic (int type)
		{
			string returnResult = string.Empty;
			switch (type) {
			case 0:
				returnResult = "laohuji_tiefu";
				break;
			case 1:
				returnResult =	"laohuji_yinqiang";
				break;
			case 2:
				returnResult =	"laohuji_jindao";
				break;
			case 3:
				returnResult =	"laohuji_luzhishen";
				break;
			case 4:
				returnResult =	"laohuji_linchong";
				break;
			case 5:
				returnResult =	"laohuji_songjiang";
				break;
			case 6:
				returnResult =	"laohuji_titianxingdao";
				break;
			case 7:
				returnResult =	"laohuji_zhongyitang";
				break;
			default:
				returnResult =	string.Empty;
				break;
			}

			return returnResult;
		}

		private void CompareFourOne ()
		{
			int[] fourRunning = maliResult.roolIcons;
			for (int i = 0; i < fourRunning.Length; i ++) {
				if (fourRunning[i] == resultIcon) {
					getAnimal.Add(i);
				}
			}
		}

		private void JudgeIsStop ()
		{
			// Type 8 on the last count ends the bonus; a type below 8 with at least one matching
			// roll gets 1; everything else, such as type 8 with counts left, gets 0.
			if (resultIcon == 8 && currentTime == 1) {
				isStop = 2;
			} else if (resultIcon < 8 && getAnimal.Count > 0) {
				isStop = 1;
			} else {
				isStop = 0;
			}
		}

		/// <summary>
		/// Returns a random myItems index whose itemType equals type; if none matches,
		/// Random.Range(0, 0) returns 0 and listTemp[0] throws.
		/// </summary>
		private int GetGoal (int type)
		{
			List<int> listTemp = new List<int>();
			for (int i=0; i<myItems.Length; i++) {
				if (type == myItems[i].itemType) {
				listTemp.Add(i);
				}
			}

			return listTemp[UnityEngine.Random.Range(0,listTemp.Count)];
		}

		void updateCurrent (float nowGoal) {
			ItemUnlight(currentIndex);
			// The tweened value passes 144, so % 24 wraps it onto the ring; the previous slot is
			// switched off first, so only one item is lit at a time.
			currentIndex = (int)nowGoal % 24;

			ItemLight(currentIndex);
		}

		void ItemUnlight (int type)
		{
			myItems[type].gameObject.SetActive(false);
		}

		void ItemLight (int type) {
			myItems[type].gameObject.SetActive(true);

			currentGoal = myItems[type].gameObject.GetComponent<BonusItemTypePanel>().rank;
		}
	}
}
