namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Bind phone reply
	/// </summary>
	public class Handle_CMD_BIND_PHONE_REP : ProcAbs
	{
		public Handle_CMD_BIND_PHONE_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
			// A bound phone changes the self info (cPhoneNum), so it is fetched again.
			if (result.isSuccessed)
			{
				PackSender.GetUserInfo(true);
			}
		}
	}
}
