/*
 * Handles daily task replies by decoding each packet body from offset 0 and handing the result to
 * the TaskModel singleton. The task list reply stores the raw config list, builds the task data,
 * and then requests the HUOYUE list. The HUOYUE reply stores and builds the active config data, so
 * the two lists are loaded in that order. The two reward replies follow one pattern. On failure
 * they show a toast with the reason and stop. On success they open a gift window with the reason
 * text, update the model and show the task window again.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.Model;
	using Demo.Common.View;
	public class Handle_CMD_DAILYTASK_LIST_REP : ProcAbs
	{
		public Handle_CMD_DAILYTASK_LIST_REP () { }
		
		public override void Handle(NetPackage np)
		{
            Singleton<TaskModel>.Instance.rawDailyTaskConfigList = NetUtil.BytesToStructs<DailyTaskConfigList>(np.GetContent(), 0, typeof(DailyTaskConfigList));
            Singleton<TaskModel>.Instance.SetTaskConfigData();
            // Sent only after SetTaskConfigData has run, so the HUOYUE list is requested once the
            // task config is already built.
            PackSender.Send_CMD_DAILYTASK_HUOYUE_LIST_REQ();
		}
	}

    public class Handle_CMD_DAILYTASK_HUOYUE_LIST_REP : ProcAbs
    {
        public Handle_CMD_DAILYTASK_HUOYUE_LIST_REP() { }

        public override void Handle(NetPackage np)
        {
            Singleton<TaskModel>.Instance.rawDailyTaskActiveConfigList = NetUtil.BytesToStructs<DailyTaskHuoyueConfig>(np.GetContent(), 0, typeof(DailyTaskHuoyueConfig));
            Singleton<TaskModel>.Instance.SetActiveConfigData();
        }
    }

    public class Handle_CMD_DAILYTASK_COMPLETE : ProcAbs
    {
        public Handle_CMD_DAILYTASK_COMPLETE() { }

        public override void Handle(NetPackage np)
        {
            DailyTaskNewComplete completeData = (DailyTaskNewComplete)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(DailyTaskNewComplete));
            Singleton<TaskModel>.Instance.OnDailyTaskNewComplete(completeData);
        }
    }

    public class Handle_CMD_DAILYTASK_GETREWARD_REP : ProcAbs
    {
        public Handle_CMD_DAILYTASK_GETREWARD_REP() { }

        public override void Handle(NetPackage np)
        {
            DailyTaskGetRewardRep repData = (DailyTaskGetRewardRep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(DailyTaskGetRewardRep));
            // A failed claim returns before the gift window and before the model call, so this
            // handler leaves TaskModel untouched in that case.
            if (!repData.isSuccess)
            {
                MessageToast.Show(repData.reason);
                return;
            }
            Window_OpenGift.show(repData.reason, "领取成功", string.Empty, 0, null, Window_OpenGift.titleType.congregation, "领 取");

            // The reward is applied to the model before Window_Task.show is called.
            Singleton<TaskModel>.Instance.OnDailyTaskGetReward(repData);
            Demo.Common.View.Window_Task.show();
        }
    }

    public class Handle_CMD_DAILYTASK_HUOYUE_GETREWARD_REP : ProcAbs
    {
        public Handle_CMD_DAILYTASK_HUOYUE_GETREWARD_REP() { }

        public override void Handle(NetPackage np)
        {
            DailyTaskGetHuoyueReward repData = (DailyTaskGetHuoyueReward)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(DailyTaskGetHuoyueReward));
            // Same failure path as the daily reward reply: the reason is toasted and neither the
            // gift window nor OnWeeklyActiveGetReward runs.
            if (!repData.isSuccess)
            {
                MessageToast.Show(repData.reason);
                return;
            }
            Window_OpenGift.show(repData.reason, "领取成功", string.Empty, 0, null, Window_OpenGift.titleType.congregation, "领 取");

            Singleton<TaskModel>.Instance.OnWeeklyActiveGetReward(repData);
            Demo.Common.View.Window_Task.show();
        }
    }
}
