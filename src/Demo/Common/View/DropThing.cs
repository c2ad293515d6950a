/*
 * Holds references to a dropped item's sprite and its background.
 */
using UnityEngine;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.Common.View
{
	public class DropThing :	MonoBehaviour
	{
		public UISprite thing;
		public GameObject bg;
	}
}
