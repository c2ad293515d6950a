/*
 * Reads the array of UserSkin records pushed by the server and passes them to UserCannons. Its
 * skinList is what the skin tab of the cannon change window lists.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	using Demo.Buyu.Network;
	/// <summary>
	/// Server push: the cannon skins the player owns
	/// </summary>
	public class Handle_CMD_CLIENT_REPORT_CANNONSKIN : ProcAbs
	{
		public Handle_CMD_CLIENT_REPORT_CANNONSKIN () { }
		
		public override void Handle(NetPackage np)
		{
			List<UserSkin> skins = NetUtil.BytesToStructs<UserSkin>(np.GetContent(), 0, typeof(UserSkin));
			UserCannons.SetSkinList(skins);
		}
	}
}
