/*
 * A FishBase subclass whose _init sets fishWidth and fishHeight to 165.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HongBao : FishBase
	{
		protected override void _init()
		{
			fishWidth = 165 ;
			fishHeight = 165 ;
		}
	}
}
