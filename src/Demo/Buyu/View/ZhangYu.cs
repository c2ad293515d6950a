/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 375.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class ZhangYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 375 ;
			fishHeight = 375 ;
		}
	}
}
