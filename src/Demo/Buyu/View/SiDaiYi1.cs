/*
 * A FishBase subclass whose _init sets fishWidth 270 and fishHeight 225.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class SiDaiYi1 : FishBase
	{
		protected override void _init()
		{
			fishWidth = 270 ;
			fishHeight = 225 ;
		}
	}
}
