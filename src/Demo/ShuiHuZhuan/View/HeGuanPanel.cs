/*
 * Plays the HeGuan sprite animations on animateSprite through PlaySequenceFrame at a fixed 10
 * frames per second, some preceded by a sound. Mo and KaiXin loop and the rest play once, so each
 * one-shot lasts its frame count divided by 10; for example, Yao's 29 frames last 2.9 s.
 */
using Demo.Common.View;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
	public class HeGuanPanel : MonoBehaviour
	{
		static int constFramePerSec = 10;
		public GameObject animateSprite;

		public void PlayMo ()
		{
			playHeGuanAnimate ("heguan_mo_", 8, PlayType.Loop);
		}

		public void PlayYao ()
		{
			SoundSHZ.PlaySound ("bibei_yaoshaizi", 0.8f);
			playHeGuanAnimate ("heguan_yao_", 29);
		}

		public void PlayDaKai ()
		{
			playHeGuanAnimate ("heguan_dakai_", 14);
		}

		public void PlayKu ()
		{
			SoundSHZ.PlaySound ("bibei_win");
			playHeGuanAnimate ("heguan_ku_", 26);
		}

		public void PlayKaiXin ()
		{
			SoundSHZ.PlaySound ("bibei_lost");
			playHeGuanAnimate ("heguan_kaixin_", 7, PlayType.Loop);
		}

		public void PlayNu ()
		{
			SoundSHZ.PlaySound ("bibei_win");
			playHeGuanAnimate ("heguan_nu_", 26);
		}

		private void playHeGuanAnimate (string prefix, int maxFrame, PlayType type = PlayType.Once)
		{
			PlaySequenceFrame.PlayAnimate (animateSprite, prefix, maxFrame, constFramePerSec, type);	
		}

		public void StopAnimate ()
		{
			// Removes the animation component from animateSprite, which stops whichever sequence
			// is playing.
			PlaySequenceFrame.RemoveAnimateCom (animateSprite);	
		}
	}
}
