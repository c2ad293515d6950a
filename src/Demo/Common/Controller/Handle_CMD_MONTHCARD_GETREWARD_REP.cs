/*
 * Decodes a ResultResponse from the reply. On success it refreshes window_YueKa, then asks the
 * server again for user info and bag items so both are fetched fresh. On failure it only shows the
 * server's reason as a toast.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Claim monthly card reward reply
	/// </summary>
	public class Handle_CMD_MONTHCARD_GETREWARD_REP : ProcAbs
	{
		public Handle_CMD_MONTHCARD_GETREWARD_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			if (result.isSuccessed)
			{
				window_YueKa.UpdatePlane();
				PackSender.GetUserInfo(true);
				PackSender.Send_CMD_GET_BAGITEM_REQ();
			}
			else
			{
				MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
			}
		}
	}
}
