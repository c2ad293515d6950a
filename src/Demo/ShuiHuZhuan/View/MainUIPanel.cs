using UnityEngine;
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;

namespace Demo.ShuiHuZhuan.View
{
	/// <summary>
	/// Bottom bar of the slot screen: user info, the stake per spin, start, auto, help and exit.
	/// Start runs the spin (ShuiHuZhuanController.DoIt) and sends the bet.
	/// </summary>
	public class MainUIPanel : MonoBehaviour
	{
		public enum UIState
		{
			/// Ready to start
			Normal = 0,
			/// Spinning, the result is in
			CanStop = 1
		}

		public UILabel labelGold;
		public UILabel labelNick;
		public UILabel labelBet;
		public UISprite spriteAvatar;
		public GameObject buttonStart;
		public GameObject buttonAuto;
		public GameObject buttonAddBet;
		public GameObject buttonSubBet;
		public GameObject buttonHelp;
		public GameObject buttonExit;

		/// <summary>
		/// Stakes the +/- buttons step through.
		/// </summary>
		private static long[] betList = new long[] { 100, 500, 1000, 5000, 10000, 50000, 100000 };
		private int betIndex = 0;
		private UIState state = UIState.Normal;

		void Start ()
		{
			UIEventListener.Get(buttonStart).onClick = onStart;
			UIEventListener.Get(buttonAuto).onClick = onAuto;
			UIEventListener.Get(buttonAddBet).onClick = onAddBet;
			UIEventListener.Get(buttonSubBet).onClick = onSubBet;
			UIEventListener.Get(buttonHelp).onClick = onHelp;
			UIEventListener.Get(buttonExit).onClick = onExit;
			UpdateUserInfo();
		}

		public long GetBetNum ()
		{
			return betList[betIndex];
		}

		/// <summary>
		/// Starts one spin. Ignored while a spin or its win handling (score, double-up, bonus) is
		/// still going on; without enough gold the auto mode stops and the mall opens.
		/// </summary>
		public void onStart (GameObject go)
		{
			ShuiHuZhuanController ctrl = ShuiHuZhuanController.Instance;
			if (ctrl.IsAllRunning || !ctrl.OnceWorkDone || state != UIState.Normal)
			{
				return;
			}
			long bet = GetBetNum();
			if (User.Role.Gold < bet)
			{
				SetAutoStateUI(false);
				SoundSHZ.PlaySound("laohuji_yazhuchaochushangxian");
				MessageToast.Show("金币不足");
				Window_Mall.show(0);
				return;
			}
			// The spin starts (and clears the last result) before the request goes out, so the
			// reply cannot be wiped by DoIt's Clear.
			ctrl.currentBetNum = bet;
			ctrl.StartCoroutine(ctrl.DoIt());
			RequestSender.Instance.Send_START_SHZ_REQUEST(bet);
			// The stake leaves the shown gold now; a win comes back with GAIN_GOLD_RESPONSE.
			User.Role.Gold -= bet;
			UpdateUserInfo();
			setStartButton(false, "btn_stop");
		}

		public void ChangeUIState (UIState uiState)
		{
			state = uiState;
			if (uiState == UIState.Normal)
			{
				setStartButton(true, "btn_start");
			}
			else
			{
				setStartButton(false, "btn_stop");
			}
		}

		private void setStartButton (bool enable, string spriteName)
		{
			buttonStart.GetComponent<BoxCollider>().enabled = enable;
			buttonStart.GetComponent<UISprite>().spriteName = spriteName;
			buttonAddBet.GetComponent<BoxCollider>().enabled = enable;
			buttonSubBet.GetComponent<BoxCollider>().enabled = enable;
		}

		/// <summary>
		/// Sets the auto mode and its button; turning it on while idle starts a spin.
		/// </summary>
		public void SetAutoStateUI (bool isAuto)
		{
			ShuiHuZhuanController.Instance.IsAutoState = isAuto;
			buttonAuto.GetComponent<UISprite>().spriteName = isAuto ? "btn_auto_on" : "btn_auto";
		}

		private void onAuto (GameObject go)
		{
			bool isAuto = !ShuiHuZhuanController.Instance.IsAutoState;
			SetAutoStateUI(isAuto);
			if (isAuto)
			{
				onStart(null);
			}
		}

		private void onAddBet (GameObject go)
		{
			if (betIndex < betList.Length - 1)
			{
				betIndex++;
			}
			UpdateUserInfo();
		}

		private void onSubBet (GameObject go)
		{
			if (betIndex > 0)
			{
				betIndex--;
			}
			UpdateUserInfo();
		}

		private void onHelp (GameObject go)
		{
			ShuiHuZhuanController.Instance.panelHelp.Show();
		}

		/// <summary>
		/// The loading overlay stays up until LEAVE_GAME_TABLE_RESPONSE.
		/// </summary>
		private void onExit (GameObject go)
		{
			if (ShuiHuZhuanController.Instance.IsAllRunning || !ShuiHuZhuanController.Instance.OnceWorkDone)
			{
				MessageToast.Show("请等待本局结束");
				return;
			}
			SetAutoStateUI(false);
			Window_Loading.show(0f, string.Empty);
			RequestSender.Instance.leaveGameFieldReq();
		}

		public void UpdateUserInfo ()
		{
			labelNick.text = User.Role.Nick;
			spriteAvatar.spriteName = User.Role.AvatarId.ToString();
			labelGold.text = NumberUtil.ToWan(User.Role.Gold);
			labelBet.text = GetBetNum().ToString();
		}
	}
}
