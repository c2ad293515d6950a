/*
 * A FishBase subclass whose _init sets fishWidth 60 and fishHeight 30.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class Xiaohuangyu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 60 ;
			fishHeight = 30 ;
		}
	}
}
