/*
 * A FishBase subclass whose _init sets fishWidth 270 and fishHeight 240.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class SiDaiYi2 : FishBase
	{
		protected override void _init()
		{
			fishWidth = 270 ;
			fishHeight = 240 ;
		}
	}
}
