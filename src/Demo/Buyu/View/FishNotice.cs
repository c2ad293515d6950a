/*
 * Shows a short-lived three-part notice and keeps at most one referenced through a static field.
 * GetOne first kills any current notice. It then instantiates the prefab under the Water node at
 * (-960, 740) and stores the message on the new component. Start runs after GetOne has returned,
 * splits that message into the three labels and schedules killself three seconds later. killself
 * clears the static field before destroying the object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib ;

namespace Demo.Buyu.View
{
	//鱼通知
	public class FishNotice : MonoBehaviour
	{
		public UILabel labelFishName ;
		public UILabel labelMulti ;
		public UILabel labelAward ;
		private UISprite fishImg ;
		
		private static GameObject notice = null  ;
		
		private string fishMessage = string.Empty ;
		
		void Start()
		{
			StartCoroutine(lateKill()) ;
			// The message must have at least three '|'-separated parts, such as "name|x10|500", or
			// indexing mess throws.
			string[] mess = fishMessage.Split('|');
			labelFishName.text = mess[0] ;
			labelMulti.text = mess[1] ;
			labelAward.text = mess[2] ;
		}
		
		IEnumerator lateKill()
		{
			yield return new WaitForSeconds(3.0f) ;
			killself() ;
		}
		
		private void killself()
		{
			FishNotice.notice = null ;
			
			Destroy(this.gameObject) ;
		}
		
		public static void GetOne(int fishType , string message)
		{
			if(FishNotice.notice != null)
			{
				FishNotice.notice.GetComponent<FishNotice>().killself() ;
			}
			
			var obj = ResManager.getOne().Load(ResKey.Buyu_Common_FishNotice , string.Empty) as GameObject ;
			FishNotice.notice = GameObject.Instantiate(obj) as GameObject ;
			FishNotice.notice.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			FishNotice.notice.transform.localPosition =  new Vector3(-960,  740) ;
			FishNotice.notice.transform.localScale = Vector3.one ;
			FishNotice.notice.transform.localEulerAngles = Vector3.zero ;

			FishNotice.notice.GetComponent<FishNotice>().fishMessage = message ;
		}
	}
}
