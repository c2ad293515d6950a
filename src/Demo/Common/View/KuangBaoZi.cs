/*
 * Show instantiates the effect centred at (960, 540, 0) under the Water node and keeps it in a
 * static field. The static Destroy removes whichever instance Show assigned last, and does nothing
 * when none exists.
 */
using UnityEngine;
using Demo.Lib ;

namespace Demo.Common.View
{
	public class KuangBaoZi : MonoBehaviour
	{
		private static GameObject instance = null ;

		void Start()
		{

		}

		public static void Destroy()
		{
			if(instance != null)
			{
				GameObject.Destroy(instance) ;
			}
		}

		public static void Show()
		{
			
			var obj = ResManager.getOne().Load(ResKey.Buyu_FX_KuangBaoZi , string.Empty) as GameObject ;
			
			instance = GameObject.Instantiate(obj) as GameObject ;
			
			instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			instance.transform.localPosition = new Vector3( 960,  540,0) ;
			instance.transform.localScale = Vector3.one ;
			instance.transform.localEulerAngles = Vector3.zero ;

		}

	}
}
