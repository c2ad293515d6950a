/*
 * A FishBase subclass whose _init sets fishWidth 330 and fishHeight 150.
 */
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class Shayu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 330 ;
			fishHeight = 150 ;
		}
	}
}
