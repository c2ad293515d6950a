/*
 * Decodes an activity-listing packet as UTF-16 text and hands it to the singleton, which keeps it
 * only if currently running.
 */
using Demo.Common.Controller;
using Demo.Lib;

namespace Demo.Common.Activity
{
	public class Handle_CMD_ACTIVITY_AVAILABLE_LIST_REP:ProcAbs
	{
		public Handle_CMD_ACTIVITY_AVAILABLE_LIST_REP()
		{
			
		}
		
		public override void Handle(NetPackage np)
		{

			string jsonData = System.Text.Encoding.Unicode.GetString(np.GetContent());
			Singleton<ActivityBaseModel>.Instance.SetCommonData(jsonData);
		}
	}
}
