namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// iOS pay receipt check reply; gold is credited only by CMD_DEP_GOLD_BY_RMB_REP
	/// </summary>
	public class Handle_CMD_apple_receipt2_REP : ProcAbs
	{
		public Handle_CMD_apple_receipt2_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			Window_Waiting.Close();
			MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
		}
	}
}
