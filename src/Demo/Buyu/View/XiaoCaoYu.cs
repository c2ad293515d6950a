/*
 * A FishBase subclass whose _init sets fishWidth 90 and fishHeight 45.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class XiaoCaoYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 90 ;
			fishHeight = 45 ;
		}
	}
}
