/*
 * A FishBase subclass sized 150 by 150. On every 1000th SubClassUpdate call it logs a 0–99 roll
 * and calls animateCute when the roll exceeds 80.
 */
using Demo.Lib;
using System;
using UnityEngine;

namespace Demo.Buyu.View
{
	public class HaiGui : FishBase
	{
		private int subClassFrame = 0 ;
		protected override void _init()
		{
			fishWidth = 150 ;
			fishHeight = 150 ;
		}
		
		protected override void SubClassUpdate()
		{
			subClassFrame ++ ;
			if(subClassFrame %1000 == 0)
			{
				int ran = UnityEngine.Random.Range(0 , 100) ;
				DebugLog.Info("=====卖萌卖萌=========  " + ran ) ;
				if(ran > 80)
				{
					animateCute() ;
				}
			}
		}
	}
}
