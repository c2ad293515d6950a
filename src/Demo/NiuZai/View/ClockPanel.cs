using UnityEngine;
using Demo.NiuZai.Network;

namespace Demo.NiuZai.View
{
	/// <summary>
	/// Betting countdown. Every whole second it asks for the areas' bet totals; at zero betting
	/// closes.
	/// </summary>
	public class ClockPanel : MonoBehaviour
	{
		public UILabel labelTime;

		private float timeLeft = 0;
		private int shownSecond = -1;
		private bool running = false;

		/// Start the countdown
		public void CountDownStart(int second)
		{
			gameObject.SetActive(true);
			timeLeft = second;
			shownSecond = -1;
			running = true;
			showSecond(second);
		}

		void Update()
		{
			if (!running)
			{
				return;
			}
			timeLeft -= Time.deltaTime;
			int second = Mathf.Max(0, Mathf.CeilToInt(timeLeft));
			if (second != shownSecond)
			{
				showSecond(second);
			}
			if (timeLeft <= 0)
			{
				running = false;
				NiuZaiController.GetOne().panelChips.setBtnBetStatus(false);
				NiuZaiController.GetOne().panelUserInfo.setTips("停止押注，等待开牌...");
				gameObject.SetActive(false);
			}
		}

		private void showSecond(int second)
		{
			shownSecond = second;
			labelTime.text = second.ToString();
			//refresh the bet totals every second
			RequestSender.Instance.Send_GET_ALL_BET_GOLD_ARRAY_REQUEST();
		}

		/// Clear
		public void Clear()
		{
			running = false;
			timeLeft = 0;
			gameObject.SetActive(false);
		}
	}
}
