/*
 * Writes an info log line, then decodes the packet body from offset 0 as an Activity_7day_Multiple
 * struct.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	public class Handle_CMD_MULTIPLE_7DAYS_CONFIG_REP : ProcAbs
	{
		public Handle_CMD_MULTIPLE_7DAYS_CONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
            DebugLog.Info("收到7日狂欢数据");
            Activity_7day_Multiple myConfig = (Activity_7day_Multiple)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(Activity_7day_Multiple));
		}
	}
}
