/*
 * Wires the mall, exit and lock buttons and manages the fish lock state held in Role, Aim and
 * MousePos. suodingFish aims at a fish and also stores it in Role.cacheLockFishId. The lock button
 * can later restore that target while it is still in FishBase.fishMap. CancelSuoDing drops the
 * lock but keeps the cached id.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.View;
using Demo.Lib;
using static Demo.PaTa.Model.User;

namespace Demo.PaTa.View
{
	public class FunctionPanel : MonoBehaviour
	{

		public GameObject ButtonMall;

		public GameObject ButtonGetOut;

		public GameObject ButtonSuoDing;

		public static FunctionPanel Instance;

		void Start()
		{
			Instance = gameObject.GetComponent<FunctionPanel>();

			UIEventListener.Get(ButtonMall).onClick = onMall;
			UIEventListener.Get(ButtonGetOut).onClick = onGetOut;
			UIEventListener.Get(ButtonSuoDing).onClick = onSuoDing;
		}

		private void onMall(GameObject go)
		{
			Window_Mall.AutoShow(2);
		}

		private void onGetOut(GameObject go)
		{
			// The game is left only after the player confirms the dialog, and StopGame(false) runs
			// before showStart.
			MessageBox.Show(string.Empty, "确定要退出挑战吗?", 3, "取消", null, null, "退出", delegate(GameObject aaa)
			{
				Director.Instance.StopGame(false);
				Director.Instance.showStart();
			}, null);
		}


		private void onSuoDing(GameObject go)
		{
			Role.IsLocked = true;
			Role.lockFishId = -1;
			MousePos.SetLockAutoFire(false);
			
			// Re-locks the last target if it still exists. Otherwise the lock flag stays on with
			// no target, and both auto-fire modes are turned off.
			if (FishBase.fishMap.ContainsKey(Role.cacheLockFishId))
			{
				this.suodingFish(Role.cacheLockFishId);
			}
			else
			{
				Aim.HideAim(false);
				Role.lockFishId = -1;
				MousePos.SetLockAutoFire(false);
				MousePos.SetAutoFire(false);
			}
		}
		
		public void suodingFish(int fishId)
		{		
			Aim.Show(fishId); //锁定瞄准星
			Role.lockFishId = fishId;
			Role.cacheLockFishId = fishId;
			
			MousePos.SetLockAutoFire(true); //设置自动锁定鱼
		}
		
		public void CancelSuoDing()
		{	
			Role.IsLocked = false;
			Role.lockFishId = -1;
			Aim.HideAim(false);
			MousePos.SetLockAutoFire(false);
		}
	}
}
