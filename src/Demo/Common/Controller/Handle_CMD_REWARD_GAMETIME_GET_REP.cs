/*
 * Only logs the byte length of the reply body. The content is never decoded or stored.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Online time
	/// </summary>
	public class Handle_CMD_REWARD_GAMETIME_GET_REP : ProcAbs
	{
		public Handle_CMD_REWARD_GAMETIME_GET_REP () { }
		
		public override void Handle(NetPackage np)
		{
			DebugLog.Info("在线时长返回->长度:" + np.GetContent().Length);
		}
	}
}
