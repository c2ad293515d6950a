/*
 * A FishBase subclass whose _init sets fishWidth 210 and fishHeight 270.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class JinGui : FishBase
	{
		protected override void _init()
		{
			fishWidth = 210 ;
			fishHeight = 270 ;
		}
	}
}
