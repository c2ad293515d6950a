/*
 * Closes the waiting window first, then shows the failure reason as a toast.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Pay signing failed: no order is made
	/// </summary>
	public class Handle_CMD_DEP_GOT_SIGN_FAILED_REP : ProcAbs
	{
		public Handle_CMD_DEP_GOT_SIGN_FAILED_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			Window_Waiting.Close();
			MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
		}
	}
}
