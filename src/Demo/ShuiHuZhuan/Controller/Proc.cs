/*
 * Dispatches server packets for the ShuiHuZhuan game. Init clears ProcMap and registers one
 * handler per secondary command. Handle looks up the packet's secondary command and passes the
 * content bytes to the matching handler. Each handler decodes a struct from offset 0 and updates
 * User.Role, ShuiHuZhuanController, DiceGame or BonusLightPanel. Entering a game is a chain: a
 * successful server selection sends the enter-table request, and a successful enter loads the
 * SmallGame scene. GetOne returns one shared, lazily created instance, and Init must run before
 * Handle can handle any command.
 */
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using Demo.ShuiHuZhuan.View;
using UnityEngine;


namespace Demo.ShuiHuZhuan.Controller
{
	public class Proc : ProcSmallGame
	{

		public Proc()
		{

		}


		/// <summary>
		/// Creates the shared instance on the first call. Later calls return the same object, whose
		/// ProcMap keeps whatever Init registered.
		/// </summary>
		public static Proc GetOne()
		{
			if (instance == null)
				instance = new Proc();

			return instance;
		}

		public void Init()
		{
			// Clearing first lets Init run again without leaving stale handlers. A later
			// assignment to the same key replaces the earlier one.
			ProcMap.Clear();
			AddCommonProcMethods();
			AddCoreProcMethods();
		}

		public override void Handle(NetPackage np)
		{
			uint cmdSec = np.GetSecCmd();

			// A command without a registered handler is dropped without any message.
			if (ProcMap.ContainsKey(cmdSec))
			{
				ProcMap[cmdSec](np.GetContent(), np.GetContentLength());
			}
		}

		private void AddCommonProcMethods()
		{
			ProcMap[(uint)GBCmdSC.SELECT_GAME_SERVER_RESPONSE] = Proc_SELECT_GAME_SERVER_RESPONSE;
			ProcMap[(uint)GBCmdSC.REPORT_RECOVER_GAME_SCENE] = Proc_REPORT_RECOVER_GAME_SCENE;
			ProcMap[(uint)GBCmdSC.ENTER_GAME_TABLE_RESPONSE] = Proc_ENTER_GAME_TABLE_RESPONSE;
			ProcMap[(uint)GBCmdSC.LEAVE_GAME_TABLE_RESPONSE] = Proc_LEAVE_GAME_TABLE_RESPONSE;
			ProcMap[(uint)GBCmdSC.REPORT_USER_LEAVE_TABLE] = Proc_REPORT_USER_LEAVE_TABLE;
			ProcMap[(uint)GBCmdSC.LEAVE_GAME_SERVER_RESPONSE] = Proc_LEAVE_GAME_SERVER_RESPONSE;
			ProcMap[(uint)GBCmdSC.GET_XYX_USER_INFO_RESPONSE] = Proc_GET_XYX_USER_INFO_RESPONSE;
			ProcMap[(uint)GBCmdSC.REPORT_XYX_USER_INFO] = Proc_REPORT_XYX_USER_INFO;
			ProcMap[(uint)GBCmdSC.REPORT_USER_INFO] = Proc_REPORT_USER_INFO;
		}

		private void AddCoreProcMethods()
		{
			ProcMap[(uint)GBCmdSC.SHZ_LINE_LIST_RESPONSE] = Proc_SHZ_LINE_LIST_RESPONSE;
			ProcMap[(uint)GBCmdSC.START_SHZ_RESPONSE] = Proc_START_SHZ_RESPONSE;

			ProcMap[(uint)GBCmdSC.GAIN_GOLD_RESPONSE] = Proc_GAIN_GOLD_RESPONSE;
			ProcMap[(uint)GBCmdSC.SHAIZI_YAZHU_RESPONSE] = Proc_SHAIZI_YAZHU_RESPONSE;
			ProcMap[(uint)GBCmdSC.MALI_RESPONSE] = Proc_MALI_RESPONSE;
		}

		private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));

			// The waiting window closes on both outcomes. On failure the loading window also
			// closes and the reason code is shown, and no table request is sent.
			Window_Waiting.Close();
			if (!result.isSuccessed)
			{
				Window_Loading.OnClose();
				MessageBox.ShowResultReasonCode(result, "进入游戏失败");
				return;
			}
			Network.RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
		}

		private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
		{

			Window_Waiting.Close();

			// A recovered session loads the SmallGame scene directly, without the enter-table
			// step, and then requests user info to refresh gold and profile.
			SceneManager.GetOne().LoadScene("SmallGame", true);

			Network.RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
		}

		private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));

			if (!result.isSuccessed)
			{

				Window_Loading.OnClose();
				MessageBox.ShowResultReasonCode(result, "进入游戏失败");
				return;
			}
			SceneManager.GetOne().LoadScene("SmallGame", true);
		}

		private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));

			if (!result.isSuccessed)
			{
				MessageToast.Show(result.reason);
				return;
			}
			// Clears the controller reference, refreshes user info and loads the main scene with
			// the small game panel shown.
			ShuiHuZhuanController.Instance = null;
			PackSender.GetUserInfo(true);
			SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_SmallGame, false);
		}

		private void Proc_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
		{
			PackSender.GetUserInfo(true);
			// Resets the current game type and id when the server reports that the user left the
			// table.
			Game.GetOne().SetGameType(GameType.NULL);
			Game.GetOne().SetGameId(0);
		}

		private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
		}
		private void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)
		{
			XYXUserInfo userInfo = (XYXUserInfo)NetUtil.BytesToStruct(response, 0, typeof(XYXUserInfo));
			User.Role.SetUserInfo(userInfo);
			ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
		}
		private void Proc_REPORT_XYX_USER_INFO(byte[] response, int length)
		{
			XYXUserInfo userInfo = (XYXUserInfo)NetUtil.BytesToStruct(response, 0, typeof(XYXUserInfo));
			User.Role.SetUserInfo(userInfo);
			ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
		}
		private void Proc_REPORT_USER_INFO(byte[] response, int length)
		{
			UserCommonInfo userCommonInfo = (UserCommonInfo)NetUtil.BytesToStruct(response, 0, typeof(UserCommonInfo));
			// Reports can be about other users. Only a report whose id matches the local role
			// updates it, and the id is widened to long for the comparison.
			if ((long)userCommonInfo.userId == User.Role.Id)
			{
				User.Role.SetUserInfo(userCommonInfo);
				ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
			}
		}

		private void Proc_SHZ_LINE_LIST_RESPONSE(byte[] response, int length)//获取线列表
		{
			// Decodes the whole response as a sequence of SingleLine structs.
			List<SingleLine> allData = NetUtil.BytesToStructs<SingleLine>(response, 0, typeof(SingleLine));
			ShuiHuZhuanController.Instance.SetLineData(allData);
		}

		private void Proc_START_SHZ_RESPONSE(byte[] response, int length)//下注
		{
			SHZResult shzResult = (SHZResult)NetUtil.BytesToStruct(response, 0, typeof(SHZResult));
			ShuiHuZhuanController.Instance.SetPosData(shzResult.GameIcon);
			ShuiHuZhuanController.Instance.nextScene = shzResult.NextScene;
			ShuiHuZhuanController.Instance.winGold = shzResult.winGold;

			// A win of zero or less ends the round at this point. With a positive win,
			// OnceWorkDone stays as it is until GAIN_GOLD_RESPONSE sets it.
			if (shzResult.winGold <= 0)
			{
				ShuiHuZhuanController.Instance.OnceWorkDone = true;
			}


			ShuiHuZhuanController.Instance.panelUI.ChangeUIState(MainUIPanel.UIState.CanStop);
		}

		private void Proc_GAIN_GOLD_RESPONSE(byte[] response, int length)
		{
			GainGold gainGold = (GainGold)NetUtil.BytesToStruct(response, 0, typeof(GainGold));
			// Gold is written through User.Gold, which stores it in the shared common user info.
			User.Role.Gold = gainGold.userGold;
			ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
			ShuiHuZhuanController.Instance.OnceWorkDone = true;
		}

		private void Proc_SHAIZI_YAZHU_RESPONSE(byte[] response, int length)//筛子下注
		{
			UserShaiZiResult shaiziResult = (UserShaiZiResult)NetUtil.BytesToStruct(response, 0, typeof(UserShaiZiResult));
			// Stores the dice result before Kai is called, so the result is already in place when
			// Kai runs.
			DiceGame.Instance.resultData = shaiziResult;
			DiceGame.Instance.Kai();
		}

		private void Proc_MALI_RESPONSE(byte[] response, int length)
		{
			UserMaLiResult maliResult = (UserMaLiResult)NetUtil.BytesToStruct(response, 0, typeof(UserMaLiResult));
			User.Role.Gold = maliResult.userGold;
			// Stores the result on the panel before Show is called.
			BonusLightPanel.instance.maliResult = maliResult;
			BonusLightPanel.instance.Show();
		}

		public static Proc instance = null;
	}
}
