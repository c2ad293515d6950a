/*
 * A FishBase subclass whose _init sets fishWidth 150 and fishHeight 75.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class ShenXianYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 150 ;
			fishHeight = 75 ;
		}
	}
}
