/*
 * Decodes a ResultResponse and always shows its reason. On success it re-requests, in this order,
 * the owned cannons, the user info and the bag items. The cannon reply then rebuilds UserCannons
 * through Handle_CMD_GET_USERCANNON_REP.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Upgrade cannon reply
	/// </summary>
	public class Handle_CMD_UPGRADECANNON_REP : ProcAbs
	{
		public Handle_CMD_UPGRADECANNON_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
			if (result.isSuccessed)
			{
				PackSender.Send_CMD_GET_USERCANNON_REQ();
				PackSender.GetUserInfo(true);
				PackSender.Send_CMD_GET_BAGITEM_REQ();
			}
		}
	}
}
