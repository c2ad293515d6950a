/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 540.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class ShiRenYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 540 ;
			fishHeight = 540 ;
		}
	}
}
