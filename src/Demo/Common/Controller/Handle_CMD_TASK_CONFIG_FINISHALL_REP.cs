/*
 * Decodes a list of CommonItemNum records from offset 0 of the body and hands it unchanged to
 * Window_TaskData.setDaBaoXiangConfig. No checks or sorting happen here.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	/// <summary>
	/// Daily task big chest config (old version)
	/// </summary>
	public class Handle_CMD_TASK_CONFIG_FINISHALL_REP : ProcAbs
	{
		public Handle_CMD_TASK_CONFIG_FINISHALL_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<CommonItemNum> list = NetUtil.BytesToStructs<CommonItemNum>(np.GetContent(), 0, typeof(CommonItemNum));
			Window_TaskData.setDaBaoXiangConfig(list);
		}
	}
}
