/*
 * Handles the ITEM_HECHENG reply. On success it asks the server for fresh bag items and user info.
 * In every case, if the HeCheng window is open, it starts that window's RefreshInfo coroutine with
 * 4 and the reply's reason.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	public class Handle_CMD_ITEM_HECHENG_REP : ProcAbs
	{
		public Handle_CMD_ITEM_HECHENG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponse response = (ResultResponse)NetUtil.BytesToStruct (np.GetContent(), 0, typeof(ResultResponse));
			if (response.isSuccessed) 
			{
				PackSender.Send_CMD_GET_BAGITEM_REQ ();
				PackSender.GetUserInfo (true);
			}
			if (Window_HeCheng.GetOne () != null)
				Window_HeCheng.GetOne ().StartCoroutine (Window_HeCheng.GetOne ().RefreshInfo (4, response.reason));
		}
	}
}
