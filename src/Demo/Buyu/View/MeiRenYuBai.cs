/*
 * A FishBase subclass whose _init sets fishWidth 252 and fishHeight 150.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class MeiRenYuBai : FishBase
	{
		protected override void _init()
		{
			fishWidth = 252 ;
			fishHeight = 150 ;
		}
	}
}
