/*
 * Only logs the byte length of the reply body. Nothing is decoded, stored or shown to the player.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Online reward config
	/// </summary>
	public class Handle_CMD_REWARD_TIMECONFIG_GET_REP : ProcAbs
	{
		public Handle_CMD_REWARD_TIMECONFIG_GET_REP () { }
		
		public override void Handle(NetPackage np)
		{
			DebugLog.Info("在线奖励配置返回->长度:" + np.GetContent().Length);
		}
	}
}
