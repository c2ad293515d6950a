/*
 * A FishBase subclass whose _init sets fishWidth 180 and fishHeight 90.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class JixieXiaoJin : FishBase
	{
		protected override void _init()
		{
			fishWidth = 180 ;
			fishHeight = 90 ;
		}
	}
}
