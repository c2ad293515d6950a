/*
 * Every frame, rewrites the gold and ZuanShi labels from User.Role, so they follow any change
 * without needing events.
 */
using UnityEngine;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
	public class UserInfoView:MonoBehaviour
	{
		public UILabel labelCurrGold;
		public UILabel labelCurrZuan;

		// Update is called once per frame
		void Update () {
			labelCurrGold.text = User.Role.Gold.ToString();
			labelCurrZuan.text = User.Role.ZuanShi.ToString();
		}
	}
}
