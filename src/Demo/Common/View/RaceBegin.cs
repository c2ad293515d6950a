/*
 * Plays a countdown. Show instantiates the prefab centred at (960, 540) under the Water node. The
 * coroutine started in Start plays PlayRaceBegin3 down to PlayRaceBegin0 at 1.3-second gaps, then
 * destroys the object 1.3 seconds after the last sound, about 5.2 seconds in total.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib ;

namespace Demo.Common.View
{
	/*
	 * 竞赛倒计时
	 */
	public class RaceBegin : MonoBehaviour
	{
		void Start()
		{
			StartCoroutine(Suicide()) ;
		}

		IEnumerator Suicide()
		{
			Model.SoundCommon.PlayRaceBegin3();
			yield return new WaitForSeconds(1.3f) ;
			Model.SoundCommon.PlayRaceBegin2();
			yield return new WaitForSeconds(1.3f) ;
			Model.SoundCommon.PlayRaceBegin1();
			yield return new WaitForSeconds(1.3f) ;
			Model.SoundCommon.PlayRaceBegin0();
			yield return new WaitForSeconds(1.3f) ;
			Destroy(this.gameObject) ;
		}

		public static void Show()
		{
			var obj = ResManager.getOne().Load(ResKey.Buyu_RaceBegin , string.Empty) as GameObject ;
			
			var ins =  GameObject.Instantiate(obj) as GameObject ;
			
			ins.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			ins.transform.localPosition = new Vector3( 960,  540) ;
			ins.transform.localEulerAngles = Vector3.zero ;
			ins.transform.localScale = Vector3.one ;
		}
	}
}
