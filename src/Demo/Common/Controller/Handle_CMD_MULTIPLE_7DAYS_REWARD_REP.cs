/*
 * Writes an info log line, then decodes the packet body from offset 0 as a ResultResponseWithInt
 * struct.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	public class Handle_CMD_MULTIPLE_7DAYS_REWARD_REP : ProcAbs
	{
		public Handle_CMD_MULTIPLE_7DAYS_REWARD_REP () { }
		
		public override void Handle(NetPackage np)
		{
            DebugLog.Info("收到7日狂欢领奖结果");
            ResultResponseWithInt response = (ResultResponseWithInt)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponseWithInt));
		}
	}
}
