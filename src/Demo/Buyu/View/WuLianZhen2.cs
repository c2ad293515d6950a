/*
 * A FishBase subclass whose _init sets fishWidth 300 and fishHeight 90.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class WuLianZhen2 : FishBase
	{
		protected override void _init()
		{
			fishWidth = 300 ;
			fishHeight = 90 ;
		}
	}
}
