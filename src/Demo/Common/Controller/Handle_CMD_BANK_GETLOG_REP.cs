/*
 * Only logs the length of the bank log reply; the payload is not parsed or shown anywhere.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Bank log
	/// </summary>
	public class Handle_CMD_BANK_GETLOG_REP : ProcAbs
	{
		public Handle_CMD_BANK_GETLOG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			DebugLog.Info("银行记录返回->长度:" + np.GetContent().Length);
		}
	}
}
