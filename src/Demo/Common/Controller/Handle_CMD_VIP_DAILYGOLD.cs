/*
 * Handles two VIP gold replies. DAYFREEGOLD reads an int amount, shows a message box built from
 * the role's viplv and that amount, and then requests fresh user info. DAILYPRESENTS pops the VIP
 * presents in the sign-in panel, with the reply's reason text, only when the ResultResponse
 * succeeded.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using Demo.Common.Model;
	public class Handle_CMD_VIP_DAYFREEGOLD : ProcAbs
	{
		public Handle_CMD_VIP_DAYFREEGOLD () { }
		
		public override void Handle(NetPackage np)
		{
			int param = (int)NetUtil.BytesToStruct (np.GetContent(), 0, typeof(int));
			// The same amount fills both places in the message, and viplv is read from the cached
			// role.
			MessageBox.Show ("提示", "尊贵的贵族" + UserInfo.Role.viplv + "玩家，您的金币不足" + param + "，系统自动补足至" + param + "。"
				, 1, "返回", null, null, "确认", null, null, string.Empty, 0, 0);
			PackSender.GetUserInfo (true);
		}
		
	}

    public class Handle_CMD_VIP_DAILYPRESENTS : ProcAbs{
        public Handle_CMD_VIP_DAILYPRESENTS(){}

        public override void Handle(NetPackage np)
        {
            ResultResponse response = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(),0, typeof(ResultResponse));

            if (response.isSuccessed)
            {
                Window_SignInPanel.PopVipPresents(response.reason);
            }
        }
    }
}
