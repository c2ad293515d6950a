/*
 * A FishBase subclass sized 225 by 225. On every 500th SubClassUpdate call it runs animateCute
 * when a 0–99 roll exceeds 30, which is 69 rolls in 100.
 */
using Demo.Lib;
using System;

namespace Demo.Buyu.View
{
	public class JinChan : FishBase
	{
		protected override void _init()
		{
			fishWidth = 225 ;
			fishHeight = 225 ;
		}

		private int subClassFrame = 0 ;
		
		protected override void SubClassUpdate()
		{
			subClassFrame ++ ;
			if(subClassFrame %500 == 0)
			{
				int ran = UnityEngine.Random.Range(0 , 100) ;
				if(ran > 30)
				{
					animateCute() ;
				}
			}
		}
	}
}
