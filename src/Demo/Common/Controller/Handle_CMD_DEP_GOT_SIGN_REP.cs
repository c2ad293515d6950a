namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Pay signature reply: a UTF-16 JSON string for the pay SDK
	/// </summary>
	public class Handle_CMD_DEP_GOT_SIGN_REP : ProcAbs
	{
		public Handle_CMD_DEP_GOT_SIGN_REP () { }
		
		public override void Handle(NetPackage np)
		{
			string json = System.Text.Encoding.Unicode.GetString(np.GetContent()).TrimEnd('\0');
			DebugLog.Info("支付签名返回:" + json);
			global::SdkConnect.SdkPay.SignPayBack(json);
		}
	}
}
