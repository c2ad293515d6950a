/*
 * Force-closes a listed model whose id is read as an int from the start of the packet; unknown ids
 * are ignored.
 */
using Demo.Common.Controller;
using Demo.Lib;

namespace Demo.Common.Activity
{
	public class Handle_CMD_ACTIVITY_CLOSE:ProcAbs
	{
		public Handle_CMD_ACTIVITY_CLOSE()
		{
			
		}
		
		public override void Handle(NetPackage np)
		{
			int activityId = (int)(NetUtil.BytesToStruct(np.GetContent(),0,typeof(int)));
			if(!Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId))
			{
				return;
			}

			Singleton<ActivityBaseModel>.Instance.activityModelMap [activityId].isForceClosed = true;
		}
	}
}
