/*
 * Decodes a NewPlayerTaskReward and always shows its reason as a toast. Only when its result flag
 * is true does it re-request user info and bag items, so both are fetched again after the reward.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Newbie task reward reply
	/// </summary>
	public class Handle_CMD_TASK_REWARD_NEWPLAYER_REP : ProcAbs
	{
		public Handle_CMD_TASK_REWARD_NEWPLAYER_REP () { }
		
		public override void Handle(NetPackage np)
		{
			NewPlayerTaskReward data = (NewPlayerTaskReward)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(NewPlayerTaskReward));
			MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
			if (data.result)
			{
				PackSender.GetUserInfo(true);
				PackSender.Send_CMD_GET_BAGITEM_REQ();
			}
		}
	}
}
