/*
 * Shows the dice screen's user info and handles its two buttons. onGain sends the gain and user
 * info requests, then queues ShowLaoHuJi after 0.3 s. onContinue carries the last winGold into the
 * next stake and restarts DiceGame. Both handlers disable the buttons first, and DiceGame
 * re-enables them through ChangeUIState once a reveal finishes.
 */
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
	public class DiceMainUIPanel : MonoBehaviour
	{
		public enum UIState
		{
			Normal = 0,
			Disable = 1
		}

		public UILabel labelGold;
		public UILabel labelNick;
		public UILabel labelTotalGainNum;
		public UILabel labelTotalBetNum;
		public UISprite spriteAvatar;
		public GameObject ButtonGain;
		public GameObject ButtonContinue;

		void Start ()
		{
			UIEventListener.Get(ButtonGain).onClick = onGain;
			UIEventListener.Get(ButtonContinue).onClick = onContinue;
		}

		void onGain (GameObject go)
		{
			DiceGame.Instance.panelHeGuan.PlayMo();
			RequestSender.Instance.Send_GAIN_GOLD_REQUEST();
			RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST ();

			// 清空
			DiceGame.Instance.panelResult.Hide();

			labelTotalGainNum.text = "0";

			// 设置UI状态为禁用
			ChangeUIState(UIState.Disable);

			// 添加延时执行任务
			GlobalTaskQueue.AddTask (new GlobalTaskQueue.DelegateTask (ShuiHuZhuanController.Instance.ShowLaoHuJi), 0.3f, string.Empty);
		}

		void onContinue (GameObject go)
		{
			// 从结果恢复待下注钱
			ShuiHuZhuanController.Instance.winGold = DiceGame.Instance.resultData.winGold;

			// Begin also copies winGold into DiceBetNum; setting it here lets the labels show the
			// new stake before the shake starts.
			ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame> ().DiceBetNum = ShuiHuZhuanController.Instance.winGold;
			labelTotalGainNum.text = NumberUtil.ToWan (ShuiHuZhuanController.Instance.winGold);
			labelTotalBetNum.text = NumberUtil.ToWan (ShuiHuZhuanController.Instance.winGold);

			DiceGame.Instance.panelResult.Hide();
			ChangeUIState(UIState.Disable);

			// 再玩一次
			DiceGame.Instance.Begin ();
		}

		public void SetUserNick (string nick)
		{
			labelNick.text = nick;
		}
		
		public void SetUserAvatar (int avatarId = 1)
		{
			spriteAvatar.spriteName = avatarId.ToString ();
		}

		public void SetUserGold (long gold)
		{
			labelGold.text = NumberUtil.ToWan (gold);
		}

		public void UpdateUserInfo ()
		{
			// 更新当前用户信息
			labelNick.text = User.Role.Nick;
			spriteAvatar.spriteName = User.Role.AvatarId.ToString ();
			labelGold.text = NumberUtil.ToWan (User.Role.Gold);

			// 更新摇色子总投注额
			labelTotalBetNum.text = NumberUtil.ToWan (ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame> ().DiceBetNum);
			labelTotalGainNum.text = NumberUtil.ToWan (ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame> ().DiceTotalGainNum);
		}

		public void ChangeUIState (UIState state = UIState.Normal)
		{
			// Disable moves each BoxCollider's center to 10000 on every axis so clicks miss, and
			// Normal resets it to zero, so zero must be the authored center. The ButtonGainFaker
			// and ButtonContinueFaker children are found by name and shown only while the buttons
			// are disabled.
			if (state == UIState.Normal) {
				ButtonGain.GetComponent<BoxCollider> ().center = Vector3.zero;
				ButtonContinue.GetComponent<BoxCollider> ().center = Vector3.zero;
				ButtonGain.transform.Find ("ButtonGainFaker").gameObject.SetActive (false);
				ButtonContinue.transform.Find ("ButtonContinueFaker").gameObject.SetActive (false);

			} else if (state == UIState.Disable) {
				ButtonGain.GetComponent<BoxCollider> ().center = Vector3.one * 10000;
				ButtonContinue.GetComponent<BoxCollider> ().center = Vector3.one * 10000;
				ButtonGain.transform.Find ("ButtonGainFaker").gameObject.SetActive (true);
				ButtonContinue.transform.Find ("ButtonContinueFaker").gameObject.SetActive (true);
			}
		}
	}
}
