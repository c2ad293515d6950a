namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Whether button clicks are reported: 1 = UserCommitBtn reports clicks
	/// </summary>
	public class Handle_CMD_GET_USERACTION_REP : ProcAbs
	{
		public static int isQ = 0;

		public Handle_CMD_GET_USERACTION_REP () { }
		
		public override void Handle(NetPackage np)
		{
			isQ = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
		}
	}
}
