/*
 * Sets 600 by 300 and registers its transform with BossSpeech. onTweenFinished removes the
 * TweenScale component.
 */
using UnityEngine ;

using Demo.Lib ;


namespace Demo.Buyu.View
{
	public class JixieBoss : FishBase
	{
		protected override void _init()
		{
			fishWidth =  600 ;
			fishHeight = 300 ;
			BossSpeech.SetBoss(this.transform);
		}

		private void onTweenFinished()
		{
			GameObject.Destroy(gameObject.GetComponent<TweenScale>());
		}
	}
}
