/*
 * Logs only the length of the lottery config reply; nothing is stored from it.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Lottery config
	/// </summary>
	public class Handle_CMD_CHOUJIANG_GETCONFIG_REP : ProcAbs
	{
		public Handle_CMD_CHOUJIANG_GETCONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			DebugLog.Info("抽奖配置返回->长度:" + np.GetContent().Length);
		}
	}
}
