/*
 * Decodes a NewPlayerTaskReward record and passes it to Window_TaskData.setFinishOne. No toast or
 * follow-up request is made here, unlike Handle_CMD_TASK_REWARD_NEWPLAYER_REP.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Daily task reward reply (old version)
	/// </summary>
	public class Handle_CMD_TASK_REWARD_DAILY_REP : ProcAbs
	{
		public Handle_CMD_TASK_REWARD_DAILY_REP () { }
		
		public override void Handle(NetPackage np)
		{
			NewPlayerTaskReward data = (NewPlayerTaskReward)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(NewPlayerTaskReward));
			Window_TaskData.setFinishOne(data);
		}
	}
}
