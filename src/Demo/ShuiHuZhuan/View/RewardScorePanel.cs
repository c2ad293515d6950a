using System.Collections;
using UnityEngine;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;

namespace Demo.ShuiHuZhuan.View
{
	/// <summary>
	/// Shown after a winning spin: collect the win or stake it on the dice (double-up). In auto
	/// mode the win is collected by itself and the next spin starts once it is paid.
	/// </summary>
	public class RewardScorePanel : MonoBehaviour
	{
		public UILabel labelWinGold;
		public GameObject buttonGain;
		public GameObject buttonBiBei;

		void Start ()
		{
			UIEventListener.Get(buttonGain).onClick = onGain;
			UIEventListener.Get(buttonBiBei).onClick = onBiBei;
		}

		public void show (long winGold)
		{
			gameObject.SetActive(true);
			labelWinGold.text = NumberUtil.ToWan(winGold);
			SoundSHZ.PlaySound("quanpanjiang");
			if (ShuiHuZhuanController.Instance.IsAutoState)
			{
				StartCoroutine(autoGain());
			}
		}

		private IEnumerator autoGain ()
		{
			yield return new WaitForSeconds(1.5f);
			RequestSender.Instance.Send_GAIN_GOLD_REQUEST();
			while (!ShuiHuZhuanController.Instance.OnceWorkDone)
			{
				yield return new WaitForSeconds(0.2f);
			}
			gameObject.SetActive(false);
			if (ShuiHuZhuanController.Instance.IsAutoState)
			{
				ShuiHuZhuanController.Instance.panelUI.onStart(null);
			}
		}

		/// <summary>
		/// Collect: the win is paid by the server (GAIN_GOLD_RESPONSE sets the gold).
		/// </summary>
		private void onGain (GameObject go)
		{
			StopAllCoroutines();
			RequestSender.Instance.Send_GAIN_GOLD_REQUEST();
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Double-up: the dice screen opens with the win as the stake.
		/// </summary>
		private void onBiBei (GameObject go)
		{
			StopAllCoroutines();
			gameObject.SetActive(false);
			ShuiHuZhuanController.Instance.ShowDice();
			// DiceGame.Instance is set only once the dice screen has started, so the component is
			// taken from the panel.
			ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame>().Begin();
		}
	}
}
