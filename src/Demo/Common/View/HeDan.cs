/*
 * Shows the HeDan effect at the given local position under the Water node and plays the bomb
 * sound. Nothing is shown when the effect switch is off. Each instance destroys itself three
 * seconds after Start.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib ;

namespace Demo.Common.View
{
	/*
	 * 核弹
	 */
	public class HeDan : MonoBehaviour
	{
		void Start()
		{
			StartCoroutine(Suicide()) ;
		}

		IEnumerator Suicide()
		{
			yield return new WaitForSeconds(3.0f) ;
			Destroy(this.gameObject) ;
		}

		public static void Show(Vector3 pos)
		{
			
			if(!Window_Setting.GetTexiaoSwith())
			{
				return ;
			}
			
			var obj = ResManager.getOne().Load(ResKey.Buyu_FX_HeDan , string.Empty) as GameObject ;
			
			var ins =  GameObject.Instantiate(obj) as GameObject ;
			ins.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			ins.transform.localPosition = pos ;
			ins.transform.localEulerAngles = Vector3.zero ;
			ins.transform.localScale = Vector3.one ;

			Model.SoundCommon.PlayBomb() ;
		}
	}
}
