/*
 * A FishBase subclass whose _init sets fishWidth 300 and fishHeight 150.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class WuLianZhen1 : FishBase
	{
		protected override void _init()
		{
			fishWidth = 300 ;
			fishHeight = 150 ;
		}
	}
}
