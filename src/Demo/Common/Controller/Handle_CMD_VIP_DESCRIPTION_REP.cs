/*
 * Decodes the reply as a list of VipConfig records and stores it through
 * UserInfo.SetVipLevelConfig. The decoding depends only on VipConfig's layout, not on the
 * command's name.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// VIP level config (CMD_VIP_CONFIG_REP)
	/// </summary>
	public class Handle_CMD_VIP_DESCRIPTION_REP : ProcAbs
	{
		public Handle_CMD_VIP_DESCRIPTION_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<VipConfig> list = NetUtil.BytesToStructs<VipConfig>(np.GetContent(), 0, typeof(VipConfig));
			UserInfo.SetVipLevelConfig(list);
		}
	}
}
