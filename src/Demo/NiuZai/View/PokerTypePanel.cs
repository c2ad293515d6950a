/*
 * Shows the hand type of the red and blue sides after a reveal. The type value indexes two
 * sprite-name lists, one normal and one grey, so it must lie between 0 and 10. The winner argument
 * picks which side is highlighted. The background behind a highlighted side appears half a second
 * later through GlobalTaskQueue.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuZai.Model;
using Demo.Lib;

namespace Demo.NiuZai.View
{
	public class PokerTypePanel : MonoBehaviour {
		
		public GameObject redUserType;
		public GameObject blueUserType;
		public GameObject redBg;
		public GameObject blueBg;
		public GameObject redFx;
		public GameObject blueFx;
		
		/// <summary>
		/// Index 0 is empty so the type value can be used directly as the index.
		/// </summary>
		private List<string> userPokerSkin = new List<string> {
			string.Empty, 
			"zi-gaopai", 
			"zi-duizi", 
			"zi-liangdui", 
			"zi-santiao", 
			"zi-shunzi", 
			"zi-tonghua", 
			"zi-hulu", 
			"zi-jingang", 
			"zi-tonghuashun",
			"zi-huangjiatonghuashun"
		};

		private List<string> userPokerSkinGrey = new List<string> {
			string.Empty, 
			"zi-gaopai1", 
			"zi-duizi1", 
			"zi-liangdui1", 
			"zi-santiao1", 
			"zi-shunzi1", 
			"zi-tonghua1", 
			"zi-hulu1", 
			"zi-jingang1", 
			"zi-tonghuashun1",
			"zi-huangjiatonghuashun"
		};

		/// <summary>
		/// Hides the whole panel; showUserPokerTypeAnimate reactivates it.
		/// </summary>
		public void Clear() {
			gameObject.SetActive (false);
		}

		/// 显示动画
		public void showUserPokerTypeAnimate(int redUserTypeValue, int blueUserTypeValue, int winner) {
			SoundNiuZai.PlayWINSound();
			gameObject.SetActive (true);
			redUserType.SetActive (true);
			blueUserType.SetActive (true);
			redFx.SetActive (false);
			blueFx.SetActive (false);
			redBg.SetActive (false);
			blueBg.SetActive (false);
			
			// winner 1 highlights red and greys blue, and winner 3 does the reverse; any other
			// value highlights both with normal sprites.
			if (winner == 1) {
				redFx.SetActive(true);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showRedBg), 0.5f);
				redUserType.GetComponent<UISprite>().spriteName = userPokerSkin[redUserTypeValue];
				blueUserType.GetComponent<UISprite>().spriteName = userPokerSkinGrey[blueUserTypeValue];
			}
			else if(winner == 3) {
				blueFx.SetActive(true);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showBlueBg), 0.5f);
				redUserType.GetComponent<UISprite>().spriteName = userPokerSkinGrey[redUserTypeValue];
				blueUserType.GetComponent<UISprite>().spriteName = userPokerSkin[blueUserTypeValue];
			} 
			else {
				redFx.SetActive(true);
				blueFx.SetActive(true);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showRedBg), 0.5f);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showBlueBg), 0.5f);
				redUserType.GetComponent<UISprite>().spriteName = userPokerSkin[redUserTypeValue];
				blueUserType.GetComponent<UISprite>().spriteName = userPokerSkin[blueUserTypeValue];
			}

			// The int type value is cast to PokerType, so its numbering must match that enum. Only
			// HuangJiaTongHuaShun gets the wider 376 width; every other type gets 158.
			SetTypeWH(redUserType.GetComponent<UISprite>(), (PokerType)redUserTypeValue);
			SetTypeWH(blueUserType.GetComponent<UISprite>(), (PokerType)blueUserTypeValue);
		}

		private void SetTypeWH(UISprite sprite, PokerType type) {
			if (type == PokerType.TongHuaShun) {
				sprite.width = 158;
				sprite.height = 80;
			} else if (type == PokerType.HuangJiaTongHuaShun) {
				sprite.width = 376;
				sprite.height = 80;
			} else {
				sprite.width = 158;
				sprite.height = 80;
			}
		}

		private void showRedBg()
		{
			redBg.SetActive(true);
		}

		private void showBlueBg()
		{
			blueBg.SetActive (true);
		}
	}
}
