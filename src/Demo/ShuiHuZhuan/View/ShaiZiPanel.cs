using UnityEngine;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;

namespace Demo.ShuiHuZhuan.View
{
	/// <summary>
	/// The two dice of the double-up: shown on the dealer's table when the bowl opens, then the
	/// outcome (small, tie, big) with the total called out.
	/// </summary>
	public class ShaiZiPanel : MonoBehaviour
	{
		public UISprite spriteShaiZi1;
		public UISprite spriteShaiZi2;
		public UISprite spriteResult;

		private int value1 = 1;
		private int value2 = 1;

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void SetValue(int shaizi1, int shaizi2)
		{
			value1 = shaizi1;
			value2 = shaizi2;
			spriteShaiZi1.spriteName = "shaizi_" + value1;
			spriteShaiZi2.spriteName = "shaizi_" + value2;
		}

		/// <summary>
		/// Dice up: the dice appear as the bowl is lifted, without the outcome yet.
		/// </summary>
		public void ShowShangShai()
		{
			gameObject.SetActive(true);
			spriteShaiZi1.gameObject.SetActive(true);
			spriteShaiZi2.gameObject.SetActive(true);
			spriteResult.gameObject.SetActive(false);
		}

		/// <summary>
		/// Dice result: shows the outcome and calls out the dice total.
		/// </summary>
		public void ShowQianShai(SzTypeEnum type)
		{
			gameObject.SetActive(true);
			spriteResult.gameObject.SetActive(true);
			if (type == SzTypeEnum.BUY_BIG)
			{
				spriteResult.spriteName = "bibei_da";
			}
			else if (type == SzTypeEnum.BUY_SMALL)
			{
				spriteResult.spriteName = "bibei_xiao";
			}
			else
			{
				spriteResult.spriteName = "bibei_he";
			}
			SoundSHZ.PlayShaiZiDianShu(value1 + value2);
		}
	}
}
