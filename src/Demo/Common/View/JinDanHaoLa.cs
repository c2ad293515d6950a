/*
 * Every Show call instantiates a new copy centred at (960, 540, 0) under the Water node, with no
 * effect-switch check. Each copy destroys itself keepTime (6) seconds after Start.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib ;

namespace Demo.Common.View
{
	/*
	 * 金蛋号啦
	 */
	public class JinDanHaoLa : MonoBehaviour
	{
		private float keepTime = 6.0f ;
		void Start()
		{
			StartCoroutine(lateDestroy()) ;
		}

		IEnumerator lateDestroy()
		{
			yield return new WaitForSeconds(keepTime) ;
			Destroy(this.gameObject) ;
		}

		public static void Show()
		{
			
			var obj = ResManager.getOne().Load(ResKey.Buyu_FX_JinDanHaoLa , string.Empty) as GameObject ;
			
			GameObject ins = GameObject.Instantiate(obj) as GameObject ;
			
			ins.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			ins.transform.localPosition = new Vector3( 960,  540,0) ;
			ins.transform.localScale = Vector3.one ;
			ins.transform.localEulerAngles = Vector3.zero ;
		}
	}
}
