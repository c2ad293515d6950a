/*
 * A FishBase subclass sized 120 by 60, with deadAnimateTime set to 0.66666666.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class Qinzuiyu2 : FishBase
	{
		protected override void _init()
		{
			fishWidth = 120 ;
			fishHeight = 60 ;
			deadAnimateTime = 0.66666666f ;
		}

	}
}
