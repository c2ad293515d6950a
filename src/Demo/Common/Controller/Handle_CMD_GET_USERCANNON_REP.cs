/*
 * Decodes the reply body into a list of owned-cannon records and rebuilds the UserCannons store
 * from it. The store is cleared first, so a cannon left over from an earlier reply does not
 * survive if this reply omits it.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// Cannons the player owns
	/// </summary>
	public class Handle_CMD_GET_USERCANNON_REP : ProcAbs
	{
		public Handle_CMD_GET_USERCANNON_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<UserCannonInfo> list = NetUtil.BytesToStructs<UserCannonInfo>(np.GetContent(), 0, typeof(UserCannonInfo));
			UserCannons.ClearCannons();
			foreach (UserCannonInfo cannon in list)
			{
				UserCannons.SetCannon(cannon.cannonId, cannon.limitTime);
			}
		}
	}
}
