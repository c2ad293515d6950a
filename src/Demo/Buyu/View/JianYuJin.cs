/*
 * A FishBase subclass whose _init sets fishWidth 250 and fishHeight 125.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class JianYuJin : FishBase
	{
		protected override void _init()
		{
			fishWidth = 250 ;
			fishHeight = 125 ;
		}
	}
}
