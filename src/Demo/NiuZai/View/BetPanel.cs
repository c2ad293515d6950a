using System.Collections.Generic;
using Demo.Lib;
using UnityEngine;
using Demo.NiuZai.Network;
using Demo.NiuZai.Model;

namespace Demo.NiuZai.View
{
	/// <summary>
	/// The eight bet areas, indexed 0..7 (area number - 1): 0 red, 1 tie, 2 blue, 3..7 the
	/// winner's hand-type areas. Clicking an area while betting is open sends the bet with the
	/// selected chip; each area shows my bet and the total, and the winning areas light up.
	/// </summary>
	public class BetPanel : MonoBehaviour
	{
		/// <summary>
		/// One per area; each has the children "myBet" and "allBet" (UILabel) and "win".
		/// </summary>
		public GameObject[] betAreas;

		private long[] myBetValues;
		private long[] allBetValues;

		void Awake()
		{
			myBetValues = new long[betAreas.Length];
			allBetValues = new long[betAreas.Length];
		}

		void Start()
		{
			for (int i = 0; i < betAreas.Length; i++)
			{
				GameObjectData.Get(betAreas[i]).SetValue(i);
				UIEventListener.Get(betAreas[i]).onClick = onBet;
			}
		}

		/// <summary>
		/// The bet counts only when BET_RESPONSE comes back (NiuZaiController.OnUserBeted).
		/// </summary>
		private void onBet(GameObject go)
		{
			if (!ChipsPanel.canBet || ChipsPanel.selectedBetNum <= 0)
			{
				return;
			}
			int area = (int)GameObjectData.Get(go).GetValue();
			RequestSender.Instance.Send_BET_REQUEST(ChipsPanel.selectedBetNum, area + 1);
		}

		/// Clear
		public void Clear()
		{
			for (int i = 0; i < betAreas.Length; i++)
			{
				myBetValues[i] = 0;
				allBetValues[i] = 0;
				refreshArea(i);
				betAreas[i].transform.Find("win").gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// My bet on an area, by index 0..7.
		/// </summary>
		public long GetMyBetValue(int site)
		{
			if (site < 0 || site >= myBetValues.Length)
			{
				return 0L;
			}
			return myBetValues[site];
		}

		/// <summary>
		/// siteNum is the area number 1..8 as on the wire.
		/// </summary>
		public void SetMyBetGold(long goldNum, int siteNum)
		{
			int i = siteNum - 1;
			if (i < 0 || i >= myBetValues.Length)
			{
				return;
			}
			myBetValues[i] += goldNum;
			// The total includes my bet at once; the next bet-array refresh replaces it.
			if (allBetValues[i] < myBetValues[i])
			{
				allBetValues[i] = myBetValues[i];
			}
			refreshArea(i);
		}

		public void SetAllBetGold(List<UserBet> data)
		{
			for (int k = 0; k < data.Count; k++)
			{
				int i = data[k].userId - 1;
				if (i < 0 || i >= allBetValues.Length)
				{
					continue;
				}
				allBetValues[i] = data[k].betGold;
				refreshArea(i);
			}
		}

		private void refreshArea(int i)
		{
			betAreas[i].transform.Find("myBet").GetComponent<UILabel>().text = myBetValues[i] > 0 ? ChipsPanel.four2wan(myBetValues[i]) : string.Empty;
			betAreas[i].transform.Find("allBet").GetComponent<UILabel>().text = allBetValues[i] > 0 ? ChipsPanel.four2wan(allBetValues[i]) : string.Empty;
		}

		/// <summary>
		/// Lights the side area (winSite1) and the hand-type area (winSite2); -1 lights nothing.
		/// </summary>
		public void showWinAnimate(int winSite1, int winSite2)
		{
			for (int i = 0; i < betAreas.Length; i++)
			{
				betAreas[i].transform.Find("win").gameObject.SetActive(i == winSite1 || i == winSite2);
			}
		}
	}
}
