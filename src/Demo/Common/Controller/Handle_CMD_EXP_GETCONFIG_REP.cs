/*
 * Reads the array of experience level entries from the payload and stores them through
 * UserInfo.SetExpLevelConfig.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// Experience level config
	/// </summary>
	public class Handle_CMD_EXP_GETCONFIG_REP : ProcAbs
	{
		public Handle_CMD_EXP_GETCONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<ExpLevelConfig> list = NetUtil.BytesToStructs<ExpLevelConfig>(np.GetContent(), 0, typeof(ExpLevelConfig));
			UserInfo.SetExpLevelConfig(list);
		}
	}
}
