/*
 * Shows a two-second banner centred at (960, 540) under the Water node. Show instantiates it and
 * stores type on the component. Start runs after that assignment, activates begin for type 0 or
 * finish for any other value, then starts the coroutine that destroys the object after two
 * seconds.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib ;

namespace Demo.Common.View
{
	/*
	 * 大奖
	 */
	public class DaJiangBegin : MonoBehaviour
	{
		public GameObject begin ;
		public GameObject finish ;
		private int type = 0 ;
		
		void Start()
		{
			if(type == 0)
			{
				begin.SetActive(true) ;
				finish.SetActive(false) ;
			}
			else
			{
				begin.SetActive(false) ;
				finish.SetActive(true) ;
			}
			
			StartCoroutine(Suicide()) ;
		}
		
		IEnumerator Suicide()
		{
			yield return new WaitForSeconds(2.0f) ;
			Destroy(this.gameObject) ;
		}
		
		public static void Show(int type = 0)
		{
			var obj = ResManager.getOne().Load(ResKey.Buyu_DaJiangBegin , string.Empty) as GameObject ;
			
			var ins =  GameObject.Instantiate(obj) as GameObject ;
			
			ins.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			ins.transform.localPosition = new Vector3( 960,  540) ;
			ins.transform.localEulerAngles = Vector3.zero ;
			ins.transform.localScale = Vector3.one ;
			ins.GetComponent<DaJiangBegin>().type = type ;
		}
	}
}
