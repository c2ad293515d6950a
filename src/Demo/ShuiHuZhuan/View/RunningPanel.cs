using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
	/// <summary>
	/// One slot cell. While running it flicks through the symbols; EndRunning stops it on the
	/// symbol set by SetShowData (the server's result for this cell).
	/// </summary>
	public class RunningPanel : MonoBehaviour
	{
		public UISprite spriteIcon;

		/// <summary>
		/// Data shown once stopped
		/// </summary>
		public int showData;

		private bool isRunning = false;
		private float nextChange = 0;
		private int runIndex = 0;
		/// <summary>
		/// Seconds between two symbols while running.
		/// </summary>
		private float changeStep = 0.05f;
		private int iconCount = 9;

		public void SetShowData(int spriteIndex)
		{
			showData = spriteIndex;
			if (!isRunning)
			{
				spriteIcon.spriteName = "result_" + showData;
			}
		}

		public void BeginRunning()
		{
			isRunning = true;
			runIndex = Random.Range(0, iconCount);
			nextChange = 0;
			SetNormal();
		}

		public void EndRunning()
		{
			isRunning = false;
			spriteIcon.spriteName = "result_" + showData;
		}

		void Update()
		{
			if (!isRunning)
			{
				return;
			}
			nextChange -= Time.deltaTime;
			if (nextChange <= 0)
			{
				nextChange = changeStep;
				runIndex = (runIndex + 1) % iconCount;
				spriteIcon.spriteName = "result_" + runIndex;
			}
		}

		/// <summary>
		/// Show greyed out
		/// </summary>
		public void SetDark()
		{
			spriteIcon.color = new Color(0.4f, 0.4f, 0.4f);
		}

		public void SetNormal()
		{
			spriteIcon.color = new Color(1f, 1f, 1f);
		}
	}
}
