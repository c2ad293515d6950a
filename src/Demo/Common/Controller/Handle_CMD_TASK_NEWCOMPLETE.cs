namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Daily task progress push (old version): itemId = taskId, itemNum = completeNum
	/// </summary>
	public class Handle_CMD_TASK_NEWCOMPLETE : ProcAbs
	{
		public Handle_CMD_TASK_NEWCOMPLETE () { }
		
		public override void Handle(NetPackage np)
		{
			CommonItemNum data = (CommonItemNum)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonItemNum));
			Window_TaskData.setUpdateData(data);
		}
	}
}
