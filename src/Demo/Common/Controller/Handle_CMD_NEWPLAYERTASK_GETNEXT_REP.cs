/*
 * Decodes one NewPlayerTaskConfig2 record from the reply and passes it to
 * Window_BeginnersXuanShang.setCurrentTask. Nothing is kept in this handler.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Newbie bounty: next task
	/// </summary>
	public class Handle_CMD_NEWPLAYERTASK_GETNEXT_REP : ProcAbs
	{
		public Handle_CMD_NEWPLAYERTASK_GETNEXT_REP () { }
		
		public override void Handle(NetPackage np)
		{
			NewPlayerTaskConfig2 task = (NewPlayerTaskConfig2)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(NewPlayerTaskConfig2));
			Window_BeginnersXuanShang.setCurrentTask(task);
		}
	}
}
