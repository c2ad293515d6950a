namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Mall purchase reply: reasonCode carries the goods id
	/// </summary>
	public class Handle_CMD_MALL_BUY_REP : ProcAbs
	{
		public Handle_CMD_MALL_BUY_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
			if (result.isSuccessed)
			{
				PackSender.GetUserInfo(true);
				PackSender.Send_CMD_GET_BAGITEM_REQ();
				// Runs the callback a fast buy registered for these goods, if any.
				Window_Mall.receivedBuyFinish(result.reasonCode);
			}
		}
	}
}
