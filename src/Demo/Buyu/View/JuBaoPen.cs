/*
 * A FishBase subclass whose _init sets fishWidth 300 and fishHeight 270.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class JuBaoPen : FishBase
	{
		protected override void _init()
		{
			fishWidth = 300 ;
			fishHeight = 270 ;
		}
	}
}
