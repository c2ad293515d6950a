/*
 * A FishBase subclass whose _init sets fishWidth 255 and fishHeight 84.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class JianYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 255 ;
			fishHeight = 84 ;
		}
	}
}
