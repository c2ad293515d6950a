/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 120.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class PangXie : FishBase
	{
		protected override void _init()
		{
			fishWidth = 120 ;
			fishHeight = 120 ;
		}
	}
}
