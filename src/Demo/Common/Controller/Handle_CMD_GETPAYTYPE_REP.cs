/*
 * Stores the payType and vipLevel from a ClientPayType reply in two static fields that other code
 * can read. Until a reply arrives, these fields keep their initial values of 2 and 999.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.Model;
	using Demo.Common.View;
	public class Handle_CMD_GETPAYTYPE_REP : ProcAbs
	{
		public static int ApplePayType = 2;
		public static int AndroidPayVipLevel = 999;


		public Handle_CMD_GETPAYTYPE_REP () { }
		
		public override void Handle(NetPackage np)
		{
            ClientPayType param = (ClientPayType)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ClientPayType));
            DebugLog.Info("拉取渠道支付方式" + param.payType + "_" + param.vipLevel);
            ApplePayType = param.payType;
			AndroidPayVipLevel = param.vipLevel;
		}
	}
}
