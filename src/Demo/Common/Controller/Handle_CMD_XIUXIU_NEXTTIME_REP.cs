/*
 * Only logs the byte length of the reply body. The content is never decoded or stored.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// XiuXiu next time
	/// </summary>
	public class Handle_CMD_XIUXIU_NEXTTIME_REP : ProcAbs
	{
		public Handle_CMD_XIUXIU_NEXTTIME_REP () { }
		
		public override void Handle(NetPackage np)
		{
			DebugLog.Info("咻咻下次时间返回->长度:" + np.GetContent().Length);
		}
	}
}
