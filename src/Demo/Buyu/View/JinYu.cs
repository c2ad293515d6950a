/*
 * A FishBase subclass whose _init sets fishWidth 75 and fishHeight 120.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class JinYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 75 ;
			fishHeight = 120 ;
		}
	}
}
