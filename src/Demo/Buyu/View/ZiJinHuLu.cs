/*
 * A FishBase subclass whose _init sets fishWidth 150 and fishHeight 120.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class ZiJinHuLu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 150 ;
			fishHeight = 120 ;
		}
	}
}
