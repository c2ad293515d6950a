/*
 * Decodes the charge popup status reply into one ChargePopupConfig struct. It logs the
 * popupStatus, popupMultiple and popupWeixin fields at error level and then keeps the struct in a
 * static field.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using Demo.Common.Model;
	public class Handle_CMD_CHARGEPOPUP_STATUS_REP : ProcAbs
	{
		/// <summary>
		/// Stays at the struct default until the first reply arrives, and each later reply
		/// overwrites it completely.
		/// </summary>
		public static  ChargePopupConfig chargePopupConfig = default (ChargePopupConfig);
		
		public Handle_CMD_CHARGEPOPUP_STATUS_REP () { }
		
		public override void Handle(NetPackage np)
		{
            ChargePopupConfig param = (ChargePopupConfig)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ChargePopupConfig));
            DebugLog.Error("收到充值弹窗状态->popupStatus:" + param.popupStatus + ",popupMultiple:" + param.popupMultiple + ",popupWeixin:" + param.popupWeixin);
            chargePopupConfig = param;
		}
	}
}
