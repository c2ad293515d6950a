namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Buy cannon reply
	/// </summary>
	public class Handle_CMD_BUY_NOLIMITCANNON_REP : ProcAbs
	{
		public Handle_CMD_BUY_NOLIMITCANNON_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
			if (result.isSuccessed)
			{
				// The cannon list, the diamonds and the bag all change with a purchase.
				PackSender.Send_CMD_GET_USERCANNON_REQ();
				PackSender.GetUserInfo(true);
				PackSender.Send_CMD_GET_BAGITEM_REQ();
			}
		}
	}
}
