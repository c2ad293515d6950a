namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Sync current cannon reply: only a failure is shown
	/// </summary>
	public class Handle_CMD_SYNCANNON_REP : ProcAbs
	{
		public Handle_CMD_SYNCANNON_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			if (!result.isSuccessed)
			{
				MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
			}
		}
	}
}
