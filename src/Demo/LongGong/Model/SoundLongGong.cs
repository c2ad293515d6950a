/*
 * Plays the four skill sounds and any other named sound. PlaySound loads the prefab at
 * "SoundList/" plus the name through GOManager and plays its AudioSource through Sound.PlayPrefab.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.LongGong.Model
{
	public static class SoundLongGong
	{
		private static string basePath = "Buyu/sound/";

		public static void PlayHuoJianQiang()
		{
			SoundLongGong.PlaySound("huojianqiang");
		}
		
		public static void PlayQianKunQuan()
		{
			SoundLongGong.PlaySound("qiankunquan");
		}
		 
		public static void PlayLingLongTa()
		{
			SoundLongGong.PlaySound("linglongta");
		}

		public static void PlayJinGuBang()
		{
			SoundLongGong.PlaySound("jingubang");
		}
		/// <summary>
		/// delay defaults to 0 and is passed on to PlayPrefab unchanged.
		/// </summary>
		public static void PlaySound(string sName,float delay = 0.0f)
		{
			GameObject goItem = GOManager.getOne().Get("SoundList/" + sName, string.Empty, true);
			AudioSource audio = goItem.GetComponent<AudioSource>();
			Demo.Lib.Sound.PlayPrefab(audio, delay, 1f, false);


		}



	}

}
