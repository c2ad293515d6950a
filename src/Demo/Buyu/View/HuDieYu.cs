/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 60.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HuDieYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 60 ;
			fishHeight = 60 ;
		}
	}
}
