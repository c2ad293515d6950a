/*
 * A FishBase subclass whose _init sets fishWidth 600 and fishHeight 240.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HongLong : FishBase
	{
		protected override void _init()
		{
			fishWidth = 600 ;
			fishHeight = 240 ;
		}
	}
}
