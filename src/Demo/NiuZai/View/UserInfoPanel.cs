/*
 * Shows the local player's avatar, nick and gold from User.Role, along with an online count and a
 * tip line, and floats a +amount label when the player wins.
 */
using UnityEngine;
using Demo.NiuZai.Model;
using Demo.Lib;

namespace Demo.NiuZai.View
{
	public class UserInfoPanel : MonoBehaviour
	{
		/// 头像
		public UISprite userAvatar;
		
		/// 昵称
		public UILabel labelNick;
		
		/// 金币数量
		public UILabel labelGold;
		
		/// 在线游戏人数
		public UILabel userCount;

		public UILabel labelTips;
		
		public GameObject labelAddGold;

		// Use this for initialization
		void Start () {
		
		}
		
		/// 刷新用户数据
		public void refreshUserInfo() {
			userAvatar.spriteName = User.Role.AvatarId.ToString ();
			labelNick.text = User.Role.Nick;
			labelGold.text = User.Role.Gold.ToString ();
		}
		
		/// 设置在线游戏人数
		public void setUserCount(int userNum) {
			userCount.text = "在线玩家：" + userNum + "人";
		}

		/// 设置提示文字
		public void setTips(string tips) {
			labelTips.text = tips;
		}

		/// 用户赢钱了的动画
		public void UserWinNumDonghua(long num) {
			// Refreshes first so the gold label shows the new total stored by
			// lateReportCountResult.
			refreshUserInfo();
			labelAddGold.GetComponent<UILabel> ().text = "+" + num;
			labelAddGold.SetActive (true);
			// The label rises 200 units over one second, and the task queued for that same second
			// hides it.
			TweenUtil.TweenMove(labelAddGold, 
			                    new Vector3(-620, -400), 
			                    new Vector3(-620, -200), 
			                    1f);
			GlobalTaskQueue.AddTask (new GlobalTaskQueue.DelegateTask (UserWinNumDonghuaEnd), 1f);
		}

		/// 用户赢钱了的动画
		private void UserWinNumDonghuaEnd()	{
			labelAddGold.SetActive (false);
		}

		public void Clear() {
			labelAddGold.SetActive (false);
		}
	}
}
