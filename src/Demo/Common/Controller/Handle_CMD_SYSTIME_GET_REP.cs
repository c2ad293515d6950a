namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Server time (DateTime ticks); the local clock until the first push
	/// </summary>
	public class Handle_CMD_SYSTIME_GET_REP : ProcAbs
	{
		public static long SYSTIME = System.DateTime.Now.Ticks;

		public Handle_CMD_SYSTIME_GET_REP () { }
		
		public override void Handle(NetPackage np)
		{
			SYSTIME = (long)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(long));
		}
	}
}
