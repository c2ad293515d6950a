/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 255.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class SanDaiYi2 : FishBase
	{
		protected override void _init()
		{
			fishWidth = 255 ;
			fishHeight = 255 ;
		}
	}
}
