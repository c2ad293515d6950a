/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 135.
 */
using UnityEngine ;

using Demo.Lib ;

namespace Demo.Buyu.View
{
	public class ShuiMu : FishBase
	{
		protected override void _init()
		{
			fishWidth =  135 ;
			fishHeight = 135 ;
		}
	}
}
