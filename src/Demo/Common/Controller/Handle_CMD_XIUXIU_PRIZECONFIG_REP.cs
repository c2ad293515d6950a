/*
 * Only logs the byte length of the reply body. Nothing is decoded, stored or shown to the player.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// XiuXiu prize config
	/// </summary>
	public class Handle_CMD_XIUXIU_PRIZECONFIG_REP : ProcAbs
	{
		public Handle_CMD_XIUXIU_PRIZECONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			DebugLog.Info("咻咻奖品配置返回->长度:" + np.GetContent().Length);
		}
	}
}
