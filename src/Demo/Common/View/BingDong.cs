/*
 * Plays a freeze effect. Show returns early when the effect switch is off; otherwise it
 * instantiates the prefab centred at (960, 540) under the Water node and plays the ice sound. Each
 * instance destroys itself BingDongTime (10) seconds after Start.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib ;

namespace Demo.Common.View
{
	/*
	 * 冻结
	 */
	public class BingDong : MonoBehaviour
	{
		private float BingDongTime = 10.0f ;

		void Start()
		{
			StartCoroutine(lateDestroy()) ;
		}

		IEnumerator lateDestroy()
		{
			yield return new WaitForSeconds(BingDongTime) ;
			DebugLog.Info("------------------") ;
			Destroy(gameObject) ;
		}

		public static void Show()
		{
			if(!Window_Setting.GetTexiaoSwith())
			{
				return ;
			}
			
			var obj = ResManager.getOne().Load(ResKey.Buyu_FX_BingDong , string.Empty) as GameObject ;
			
			GameObject ins = GameObject.Instantiate(obj) as GameObject ;
			
			ins.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			ins.transform.localPosition = new Vector3( 960,  540) ;
			ins.transform.localScale = Vector3.one ;
			ins.transform.localEulerAngles = Vector3.zero ;
			
			Model.SoundCommon.PlayIce() ;
		}
	}
}
