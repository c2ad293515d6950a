/*
 * Decodes a ResultResponse and forwards it whole to Window_BeginnersXuanShang.TaskReward, success
 * or not. This handler shows no toast and sends no follow-up request itself.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Newbie bounty reward reply
	/// </summary>
	public class Handle_CMD_NEWPLAYERTASK_GETREWARD_REP : ProcAbs
	{
		public Handle_CMD_NEWPLAYERTASK_GETREWARD_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
			Window_BeginnersXuanShang.TaskReward(result);
		}
	}
}
