/*
 * A FishBase subclass whose _init sets fishWidth 225 and fishHeight 150.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HuaFeiPingZi : FishBase
	{
		protected override void _init()
		{
			fishWidth = 225 ;
			fishHeight = 150 ;
		}
	}
}
