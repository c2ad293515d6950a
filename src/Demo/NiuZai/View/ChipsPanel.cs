using UnityEngine;
using Demo.Lib;
using Demo.NiuZai.Model;

namespace Demo.NiuZai.View
{
	/// <summary>
	/// Bet chip buttons. The four values are rescaled from the gold balance each round; a chip is
	/// enabled while betting is open and its value is covered by the gold left (the stake is taken
	/// from the shown gold as each bet is accepted).
	/// </summary>
	public class ChipsPanel : MonoBehaviour
	{
		public GameObject[] buttonBets;

		/// <summary>
		/// The chip value a click on a bet area sends; 0 when no chip is affordable.
		/// </summary>
		public static long selectedBetNum;
		public static bool canBet = false;

		private long[] betValues = new long[4];
		private int selectedIndex = -1;

		void Start()
		{
			for (int i = 0; i < buttonBets.Length; i++)
			{
				GameObjectData.Get(buttonBets[i]).SetValue(i);
				UIEventListener.Get(buttonBets[i]).onClick = onSelect;
			}
			setBtnGoldNum();
			setBtnBetStatus(false);
		}

		private bool isAffordable(int i)
		{
			return i >= 0 && i < betValues.Length && betValues[i] > 0 && betValues[i] <= User.Role.Gold;
		}

		/// <summary>
		/// With true the chips the player can cover are enabled and one stays selected (the current
		/// one if still covered, else the highest covered); with false every chip is disabled and
		/// betting is blocked.
		/// </summary>
		public void setBtnBetStatus(bool status)
		{
			canBet = status;
			for (int i = 0; i < buttonBets.Length; i++)
			{
				setBtnState(i, status && isAffordable(i));
			}
			if (!status)
			{
				return;
			}
			if (selectedIndex < 0 || !isAffordable(selectedIndex))
			{
				selectedIndex = -1;
				for (int i = buttonBets.Length - 1; i >= 0; --i)
				{
					if (isAffordable(i))
					{
						selectedIndex = i;
						break;
					}
				}
			}
			selectedBetNum = selectedIndex >= 0 ? betValues[selectedIndex] : 0;
			if (selectedIndex >= 0)
			{
				buttonBets[selectedIndex].GetComponent<UISprite>().spriteName = "btn-pressed";
			}
		}

		private void setBtnState(int i, bool enable)
		{
			buttonBets[i].GetComponent<BoxCollider>().enabled = enable;
			buttonBets[i].GetComponent<UISprite>().spriteName = enable ? "btn-normal" : "btn-disabled";
		}

		private void onSelect(GameObject go)
		{
			int i = (int)GameObjectData.Get(go).GetValue();
			if (!canBet || !isAffordable(i))
			{
				return;
			}
			if (selectedIndex >= 0)
			{
				setBtnState(selectedIndex, isAffordable(selectedIndex));
			}
			selectedIndex = i;
			selectedBetNum = betValues[i];
			go.GetComponent<UISprite>().spriteName = "btn-pressed";
		}

		/// <summary>
		/// Chip values by balance band, as in the other card game: under 500000 gives 100, 1000,
		/// 5000 and 10000, and each higher band steps the four values up.
		/// </summary>
		public void setBtnGoldNum()
		{
			long gold = User.Role.Gold;
			if (gold < 500000)
			{
				betValues = new long[] { 100, 1000, 5000, 10000 };
			}
			else if (gold < 2000000)
			{
				betValues = new long[] { 1000, 5000, 10000, 50000 };
			}
			else if (gold < 5000000)
			{
				betValues = new long[] { 5000, 10000, 50000, 100000 };
			}
			else if (gold < 20000000)
			{
				betValues = new long[] { 10000, 50000, 100000, 500000 };
			}
			else if (gold < 50000000)
			{
				betValues = new long[] { 50000, 100000, 500000, 1000000 };
			}
			else
			{
				betValues = new long[] { 100000, 500000, 1000000, 5000000 };
			}
			for (int i = 0; i < buttonBets.Length && i < betValues.Length; i++)
			{
				buttonBets[i].transform.Find("Label").GetComponent<UILabel>().text = four2wan(betValues[i]);
			}
			if (selectedIndex >= 0)
			{
				selectedBetNum = betValues[selectedIndex];
			}
		}

		/// <summary>
		/// Amounts of 10000 or more in units of ten thousand (integer division).
		/// </summary>
		public static string four2wan(long num)
		{
			if (num >= 10000)
			{
				return (num / 10000).ToString() + "万";
			}
			return num.ToString();
		}
	}
}
