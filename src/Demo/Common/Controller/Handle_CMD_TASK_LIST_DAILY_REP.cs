/*
 * Decodes a list of DailyTaskConfig records from the reply and passes the whole list to
 * Window_TaskData.setCurrentTask. Nothing is kept in this handler.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	/// <summary>
	/// Daily task list (old version)
	/// </summary>
	public class Handle_CMD_TASK_LIST_DAILY_REP : ProcAbs
	{
		public Handle_CMD_TASK_LIST_DAILY_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<DailyTaskConfig> list = NetUtil.BytesToStructs<DailyTaskConfig>(np.GetContent(), 0, typeof(DailyTaskConfig));
			Window_TaskData.setCurrentTask(list);
		}
	}
}
