/*
 * A FishBase subclass sized 75 by 40 in _init, with si and huo object slots.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View ;

namespace Demo.Buyu.View
{
	public class Qinzuiyu : FishBase
	{
		public GameObject si ;
		public GameObject huo ;
		protected override void _init()
		{
			fishWidth = 75 ;
			fishHeight = 40 ;
		}
	}
}
