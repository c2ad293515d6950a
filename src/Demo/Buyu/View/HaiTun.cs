/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 105.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HaiTun : FishBase
	{
		protected override void _init()
		{
			fishWidth = 105 ;
			fishHeight = 105 ;
		}
	}
}
