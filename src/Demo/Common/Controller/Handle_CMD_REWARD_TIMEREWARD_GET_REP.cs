/*
 * Decodes a ResultResponse and always shows its reason as a toast, whether or not the claim
 * succeeded. Only on success does it re-request user info with GetUserInfo(true).
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Claim online reward reply
	/// </summary>
	public class Handle_CMD_REWARD_TIMEREWARD_GET_REP : ProcAbs
	{
		public Handle_CMD_REWARD_TIMEREWARD_GET_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
			if (result.isSuccessed)
			{
				PackSender.GetUserInfo(true);
			}
		}
	}
}
