/*
 * A FishBase subclass sized 240 by 240, with deadAnimateTime set to 1.0.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class SanDaiYi1 : FishBase
	{
		protected override void _init()
		{
			fishWidth = 240 ;
			fishHeight = 240 ;
			deadAnimateTime = 1.0f ;
		}
	}
}
