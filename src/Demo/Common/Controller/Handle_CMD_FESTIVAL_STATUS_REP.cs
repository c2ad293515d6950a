/*
 * Reads an int flag from the packet body and logs it. FunctionMenu's active alert is turned on
 * only when the value is exactly 1; 0, 2 or any other value turns it off.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	public class Handle_CMD_FESTIVAL_STATUS_REP : ProcAbs
	{
		public Handle_CMD_FESTIVAL_STATUS_REP () { }
		
		public override void Handle(NetPackage np)
		{
            int param = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
            DebugLog.Info("收到活动小红点" + param);
            FunctionMenu.showActiveAlert = param == 1;
		}
	}
}
