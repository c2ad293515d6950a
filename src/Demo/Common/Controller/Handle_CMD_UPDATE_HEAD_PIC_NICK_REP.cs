/*
 * Decodes the reply body with the BindPhone_REP layout and passes the record as decoded to
 * Window_UserInfo.onSubmitBack. It shows nothing itself.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Change avatar and nickname reply
	/// </summary>
	public class Handle_CMD_UPDATE_HEAD_PIC_NICK_REP : ProcAbs
	{
		public Handle_CMD_UPDATE_HEAD_PIC_NICK_REP () { }
		
		public override void Handle(NetPackage np)
		{
			BindPhone_REP result = (BindPhone_REP)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(BindPhone_REP));
			Window_UserInfo.onSubmitBack(result);
		}
	}
}
