/*
 * Keeps one lock marker per user id in a static dictionary, parented under the Water node. The
 * fish-id Show reuses or creates the user's marker, sets its target and zeroes pos, and for the
 * local role also starts the intro tweens. The position Show sets pos instead. Update treats an
 * all-zero pos as follow mode and tracks the target fish each frame; any other pos pins the marker
 * there. HideAim destroys the marker and removes its entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib ;

namespace Demo.Common.View
{
	/*
	 *锁定
	 */
	public class Aim : MonoBehaviour
	{
		/// <summary>
		/// Show reuses an existing entry for the user, so repeated calls move one marker rather
		/// than stacking new ones.
		/// </summary>
		private static Dictionary<uint ,GameObject> instances = new Dictionary<uint, GameObject>() ;
		public ParticleSystem[] partis ;

		//锁住目标
		public int targetId ;
		private uint ownerId ;

		//位置
		public Vector3 pos = new Vector3();
		
		public static void Show(int fishId , uint userId)
		{
			var obj = ResManager.getOne().Load(ResKey.Buyu_FX_Aim , string.Empty) as GameObject ;

			if(!instances.ContainsKey(userId))
			{
				instances[userId] = GameObject.Instantiate(obj) as GameObject ;
			}

			instances[userId].transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			instances[userId].transform.localScale = Vector3.one ;
			instances[userId].transform.localEulerAngles = Vector3.zero ;

			var comp = instances[userId].GetComponent<Aim>() ;
			comp.targetId = fishId ;
			comp.pos = Vector3.zero ;
			comp.ownerId = userId ;

			// Only the marker of the local role gets the scale, alpha and "Sprite" rotation
			// tweens.
			if(userId == Model.UserInfo.Role.Id)
			{
				//锁定动画
				TweenUtil.TweenScale(instances[userId] , Vector3.one * 10 , Vector3.one , 0.5f , 0.0f ,UITweener.Style.Once , UITweener.Method.EaseOut) ;
				TweenUtil.TweenAlpha(instances[userId] ,0.0f ,1.0f , 0.5f , 0.0f , UITweener.Style.Once , UITweener.Method.Linear) ;
				TweenUtil.TweenRotation(instances[userId].transform.Find("Sprite").gameObject, 0.0f ,360.0f, 2f , 0.5f , UITweener.Style.Loop , UITweener.Method.Linear) ;
			}
		}
		
		public static void HideAim(uint userId , bool isEnd = false)
		{
			if(instances.ContainsKey(userId))
			{
				GameObject.Destroy(instances[userId]) ;
				
				instances.Remove(userId) ;
			}
		}
		
		void Update()
		{
			//检测目标鱼是否还活着 ,是否还有自己
			if(pos.x ==0.0f && pos.y == 0.0f && pos.z == 0.0f )
			{
				var fishBase = Buyu.View.FishBase.GetOne(targetId) ;
				
				// The marker is hidden once the fish lookup returns null or the owner has left
				// UserMap. The return stops any further use of the destroyed marker this frame.
				if(fishBase == null || !Buyu.Model.UserData.UserMap.ContainsKey(ownerId))
				{
					HideAim(this.ownerId) ;
					return ;
				}
				
				Vector3 fishVector = Buyu.View.FishBase.GetOne(targetId).GetFishPos() ;			
				// Takes the fish's x and y and sets z to 0.
				this.transform.localPosition = new Vector3( fishVector.x, fishVector.y , 0);
			}
			else //鱼跑了
			{
				this.transform.localPosition = pos;
			}
		}
		
		/// <summary>
		/// Pins the marker at a fixed point. Calling the fish-id version later clears pos, so
		/// the marker follows the fish again.
		/// </summary>
		public static  void Show(Vector3 pos , uint userId)
		{
			var obj = ResManager.getOne().Load(ResKey.Buyu_FX_Aim , string.Empty) as GameObject ;
			
			if(!instances.ContainsKey(userId))
			{
				instances[userId] = GameObject.Instantiate(obj) as GameObject ;
			}
			
			instances[userId].transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water") .transform ;
			instances[userId].transform.localEulerAngles = Vector3.zero ;
			instances[userId].transform.localScale = Vector3.one ;
			
			var comp = instances[userId].GetComponent<Aim>() ;
			comp.pos = pos ;
			comp.ownerId = userId ;		
		}
	}
}
