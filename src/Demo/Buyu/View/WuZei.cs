/*
 * A FishBase subclass whose _init sets fishWidth 60 and fishHeight 120.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class WuZei : FishBase
	{
		protected override void _init()
		{
			fishWidth = 60 ;
			fishHeight = 120 ;
		}
	}
}
