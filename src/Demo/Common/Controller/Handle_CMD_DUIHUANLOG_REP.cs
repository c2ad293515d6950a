/*
 * Only logs the length of the exchange log reply; the payload is not parsed.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Exchange log
	/// </summary>
	public class Handle_CMD_DUIHUANLOG_REP : ProcAbs
	{
		public Handle_CMD_DUIHUANLOG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			DebugLog.Info("兑换记录返回->长度:" + np.GetContent().Length);
		}
	}
}
