/*
 * Sized 252 by 150. On every 180th SubClassUpdate call, a 0–99 roll below 35 triggers animateCute,
 * which resets the counter to 1, plays "cute" and schedules lateAnimateNormal after 6.0.
 */
using UnityEngine ;

using Demo.Lib ;

namespace Demo.Buyu.View
{
	public class MeiRenYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 252 ;
			fishHeight = 150 ;
		}

		private int subClassFrame = 1 ;
		protected override void SubClassUpdate ()
		{
			subClassFrame ++ ;
			if(subClassFrame % 180 == 0)
			{
				int ran = UnityEngine.Random.Range(0 , 100) ;
				if(ran  < 35)
				{
					animateCute() ;
				}
			}
		}
		
		public override void animateCute()
		{
			subClassFrame = 1 ;
			animate("cute") ;
			StartCoroutine(lateAnimateNormal(6.0f)) ;
		}
	}
}
