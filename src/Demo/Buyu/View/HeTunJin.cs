/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 135.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HeTunJin : FishBase
	{
		protected override void _init()
		{
			fishWidth = 135 ;
			fishHeight = 135 ;
		}
	}
}
