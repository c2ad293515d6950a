/*
 * A FishBase subclass whose _init sets fishWidth 165 and fishHeight 75.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HuJing : FishBase
	{
		protected override void _init()
		{
			fishWidth = 165 ;
			fishHeight = 75 ;
		}
	}
}
