using Demo.Lib;
using UnityEngine;

namespace Demo.NiuZai.Model
{
	/// <summary>
	/// Sounds of this game, played through the AudioSource prefabs found by name under
	/// "SoundList/", as the other small games do.
	/// </summary>
	public static class SoundNiuZai
	{
		/// 筹码落到下注区域
		public static void PlayChip()
		{
			PlaySound("chip");
		}

		/// 筹码飞回玩家
		public static void PlayChouMa()
		{
			PlaySound("chouma");
		}

		/// 发牌
		public static void PlayFaPai()
		{
			PlaySound("fapai");
		}

		/// 翻牌
		public static void PlayFanPai()
		{
			PlaySound("kaipai");
		}

		/// 比牌结果
		public static void PlayWINSound()
		{
			PlaySound("win");
		}

		/// 走势刷新
		public static void PlayTrendWin()
		{
			PlaySound("trendwin");
		}

		public static void PlaySound(string sName, float delay = 0)
		{
			Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(), delay);
		}
	}
}
