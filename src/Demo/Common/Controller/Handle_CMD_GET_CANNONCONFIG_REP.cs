/*
 * Reads the cannon base config array and stores it in Cannons, where getCannonById looks up the
 * cannon names the change window shows.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// Cannon config
	/// </summary>
	public class Handle_CMD_GET_CANNONCONFIG_REP : ProcAbs
	{
		public Handle_CMD_GET_CANNONCONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<CannonBaseConfig> list = NetUtil.BytesToStructs<CannonBaseConfig>(np.GetContent(), 0, typeof(CannonBaseConfig));
			Cannons.setCannonList(list);
		}
	}
}
