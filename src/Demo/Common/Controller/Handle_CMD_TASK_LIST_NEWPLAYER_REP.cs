/*
 * Decodes the list of NewPlayerTaskConfig2 records but only logs how many there are. The list is
 * not stored or shown; Handle_CMD_NEWPLAYERTASK_GETNEXT_REP is the handler that passes a task to
 * the window.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	/// <summary>
	/// Newbie task list
	/// </summary>
	public class Handle_CMD_TASK_LIST_NEWPLAYER_REP : ProcAbs
	{
		public Handle_CMD_TASK_LIST_NEWPLAYER_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<NewPlayerTaskConfig2> list = NetUtil.BytesToStructs<NewPlayerTaskConfig2>(np.GetContent(), 0, typeof(NewPlayerTaskConfig2));
			DebugLog.Info("新手任务列表返回->" + list.Count);
		}
	}
}
