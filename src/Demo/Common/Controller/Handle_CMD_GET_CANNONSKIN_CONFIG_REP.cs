/*
 * Reads the cannon skin config array and stores it in Cannons, where getSkinById looks up the skin
 * names the change window shows.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// Cannon skin config
	/// </summary>
	public class Handle_CMD_GET_CANNONSKIN_CONFIG_REP : ProcAbs
	{
		public Handle_CMD_GET_CANNONSKIN_CONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<CannonSkinConfig> list = NetUtil.BytesToStructs<CannonSkinConfig>(np.GetContent(), 0, typeof(CannonSkinConfig));
			Cannons.setSkinList(list);
		}
	}
}
