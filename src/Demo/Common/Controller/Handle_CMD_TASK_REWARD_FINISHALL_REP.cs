namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Daily task big chest reward reply (old version)
	/// </summary>
	public class Handle_CMD_TASK_REWARD_FINISHALL_REP : ProcAbs
	{
		public Handle_CMD_TASK_REWARD_FINISHALL_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse data = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			Window_TaskData.setFinishAll(data);
		}
	}
}
