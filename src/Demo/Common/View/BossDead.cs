/*
 * Plays one of three explosion children and recycles the effect objects through a static pool.
 * Show takes the oldest pooled object or, when the pool is empty and the Water node exists,
 * instantiates one. PlayFx activates the child chosen by type, plays the boom sound and queues
 * closeAll after DeadTime (5). closeAll deactivates that child, parks the object at x 10000 and
 * returns it to the pool, destroying it instead once five are cached.
 */
using UnityEngine;
using System.Collections.Generic ;
using Demo.Lib ;

namespace Demo.Common.View
{
	public class BossDead : MonoBehaviour
	{
		static List<GameObject> bossDeadList = new List<GameObject>();

		public GameObject bossBaoZha ;
		public GameObject JiangJinyuBaoZha ;
		public GameObject DayuBaoZha ;

		//什么样爆炸，boss ，将军 ，大鱼
		public int type = 2 ;
		
		private bool type1 ;
		private bool type2 ;
		private bool type3 ;

		private float DeadTime = 5.0f ;
		private int maxCacheNum = 5;

		private void closeAll()
		{
			if(type1)
			{
				type1 = false ;
				bossBaoZha.SetActive(type1) ;
			}

			if(type2)
			{
				type2 = false;
				JiangJinyuBaoZha.SetActive(type2) ;
			}
			
			if(type3)
			{
				type3 = false;
				DayuBaoZha.SetActive(type3) ;
			}
			
			this.transform.localPosition = new Vector3(10000.0f ,0.0f ,0.0f) ;

			if(bossDeadList.Count < maxCacheNum)
			{
				bossDeadList.Add(this.gameObject);
			}
			else
			{
				Destroy(this.gameObject) ;
			}
		}

		private void PlayFx()
		{
			// A type other than 1, 2 or 3 activates no child, yet the sound and the closeAll task
			// still run.
			if(type == 1)
			{
				type1 = true ;
				bossBaoZha.SetActive(type1) ;
			}
			else if(type == 2)
			{
				type2 = true;
				JiangJinyuBaoZha.SetActive(type2) ;
			}
			else if(type == 3)
			{
				type3 = true;
				DayuBaoZha.SetActive(type3) ;
			}

			Model.SoundCommon.PlayBoom() ;

			GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(closeAll) , DeadTime , string.Empty) ;
		}

		public static void ClearAll()
		{
			// Only empties the list; the cached objects themselves are not destroyed here.
			bossDeadList.Clear();
		}

		public static void Show(Vector3 pos , int type = 1 , bool isSelf = true)
		{
			
			var obj = ResManager.getOne().Load(ResKey.Buyu_FX_BossDead , string.Empty) as GameObject ;
			
			GameObject ins  = null;

			if(bossDeadList.Count > 0)
			{
				ins = bossDeadList[0];
				bossDeadList.RemoveAt(0);
			}
			else
			{
				if(GOManager.getOne().Get("3DGameObject/Water") == null)
				{
					return ;
				}

				ins = GameObject.Instantiate(obj) as GameObject ;
				ins.transform.parent = GOManager.getOne().Get("3DGameObject/Water") .transform ;
				ins.transform.localScale = Vector3.one;
				ins.transform.localEulerAngles = Vector3.zero ;
			}
			
			ins.transform.localPosition = new Vector3( pos.x,  pos.y) ;
			ins.GetComponent<BossDead>().type = type ;
			ins.GetComponent<BossDead>().PlayFx() ;
		}

	}
}
