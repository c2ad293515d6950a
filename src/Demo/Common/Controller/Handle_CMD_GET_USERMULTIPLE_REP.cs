namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using Demo.Common.Model;
	/// <summary>
	/// The player's current top cannon multiple
	/// </summary>
	public class Handle_CMD_GET_USERMULTIPLE_REP : ProcAbs
	{
		public Handle_CMD_GET_USERMULTIPLE_REP () { }
		
		public override void Handle(NetPackage np)
		{
			UserInfo.MyCurrentMaxPaoBeishu = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
			// an open forge window shows the step from the new multiple
			Window_ForgePao.refresh();
		}
	}
}
