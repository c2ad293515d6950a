/*
 * Drives an in-game menu of NGUI buttons. Start collapses the menu and wires each click handler.
 * The more button toggles whether the sound, card-type and exit buttons are shown, while the mall
 * button stays visible. The sound button flips one flag and writes it to both the music and sound
 * settings. The remaining handlers open the mall window, ask NiuZaiController to show its
 * card-type panel, or show a loading window and send a leave request.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
using Demo.NiuZai.Network;

namespace Demo.NiuZai.View
{
	public class FunctionMenuPanel : MonoBehaviour
	{
		public GameObject buttonMall;
		
		public GameObject buttonMore;
		
		public GameObject buttonSound;

		public GameObject buttonPaiXing;
		
		public GameObject buttonExit;
		
		/// <summary>
		/// Whether the collapsible part of the menu is shown; false matches the setMenuState(false)
		/// call in Start.
		/// </summary>
		private bool isOpen;
		
		private bool isSoundOn = true;

		// Use this for initialization
		void Start () 
		{
			setMenuState (false);

			UIEventListener.Get (buttonMall).onClick = onMall;
			UIEventListener.Get (buttonMore).onClick = onMore;
			UIEventListener.Get (buttonSound).onClick = onSound;
			UIEventListener.Get (buttonPaiXing).onClick = onPaiXing;
			UIEventListener.Get (buttonExit).onClick = onExit;

			// The icon follows the music switch only; onSound writes one value to both switches,
			// so they match after the first toggle.
			isSoundOn = Demo.Common.View.Window_Setting.GetMusicSwith ();

			if (isSoundOn) {
				buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
			} else {
				buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
			}
		}

		/// More按钮事件处理
		private void onMore(GameObject go) {
			isOpen = !isOpen;
			setMenuState(isOpen);
		}
		
		/// 商城按钮事件处理
		private void onMall(GameObject go) {
			Demo.Common.View.Window_Mall.show(2);
		}
		
		/// 音量按钮事件处理
		private void onSound(GameObject go) {
			isSoundOn = !isSoundOn;
			Demo.Common.View.Window_Setting.SetMusicSwith(isSoundOn);
			Demo.Common.View.Window_Setting.SetSoundSwith(isSoundOn);

			if (isSoundOn) {
				go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
			} else {
				go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
			}
		}
		
		/// 牌型按钮事件处理
		private void onPaiXing(GameObject go) {
			NiuZaiController.GetOne().showPaiXingPanel ();
		}
		
		/// 退出按钮事件处理
		private void onExit(GameObject go) {
			Window_Loading.show(0f, string.Empty);
			RequestSender.Instance.leaveGameFieldReq ();
		}
		
		/// 设置菜单状态
		private void setMenuState(bool isOpen) {
			// The child sprite of the more button is turned 180 degrees while the menu is open and
			// reset to 0 when it closes.
			buttonMore.transform.Find ("Sprite").localEulerAngles = new Vector3 (0, 0, isOpen ? 180 : 0);
			buttonSound.SetActive (isOpen);
			buttonPaiXing.SetActive (isOpen);
			buttonExit.SetActive (isOpen);
		}
	}
}
