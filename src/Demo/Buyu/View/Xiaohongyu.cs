/*
 * A FishBase subclass whose _init sets fishWidth 75 and fishHeight 45.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class Xiaohongyu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 75 ;
			fishHeight = 45 ;
		}
	}
}
