/*
 * Decodes a UserOtherInfo record and copies its monthly card overdue flag, reward-claimed flag and
 * limit time into window_YueKa, then calls setInfo. The steps are identical to
 * Handle_CMD_MONTHCARD_STATUS_REP.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Other user info (monthly card status)
	/// </summary>
	public class Handle_CMD_USEROTHERINFO_GET_REP : ProcAbs
	{
		public Handle_CMD_USEROTHERINFO_GET_REP () { }
		
		public override void Handle(NetPackage np)
		{
			UserOtherInfo info = (UserOtherInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(UserOtherInfo));
			window_YueKa.isOverdue = info.monthCardOverdue;
			window_YueKa.MonthCardRewardGet = info.monthCardRewardGet;
			window_YueKa.MonthCardLimitTime = info.monthCardLimitTime;
			window_YueKa.setInfo();
		}
	}
}
