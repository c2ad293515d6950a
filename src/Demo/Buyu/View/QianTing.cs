/*
 * A FishBase subclass whose _init sets fishWidth 390 and fishHeight 210.
 */
using UnityEngine ;

using Demo.Lib ;



namespace Demo.Buyu.View
{
	public class QianTing : FishBase
	{
		protected override void _init()
		{
			fishWidth = 390 ;
			fishHeight = 210 ;
		}
	}
}
