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
		/// A chip lands on a bet area
		public static void PlayChip()
		{
			PlaySound("chip");
		}

		/// Chips fly back to the player
		public static void PlayChouMa()
		{
			PlaySound("chouma");
		}

		/// Deal
		public static void PlayFaPai()
		{
			PlaySound("fapai");
		}

		/// Cards turned over
		public static void PlayFanPai()
		{
			PlaySound("kaipai");
		}

		/// Showdown result
		public static void PlayWINSound()
		{
			PlaySound("win");
		}

		/// Trend refreshed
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
