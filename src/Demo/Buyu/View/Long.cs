/*
 * A FishBase subclass whose _init sets fishWidth 750 and fishHeight 405.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class Long : FishBase
	{
		protected override void _init()
		{
			fishWidth = 750 ;
			fishHeight = 405 ;
		}
	}
}
