namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	/// <summary>
	/// Today's used entries of the two dragon-palace rooms: the body is two ints, the gold room's
	/// count then the item room's. They are shown on the entry panel when it is up.
	/// </summary>
	public class Handle_CMD_LONGGONG_CONGIF : ProcAbs
	{
		public Handle_CMD_LONGGONG_CONGIF () { }

		public override void Handle(NetPackage np)
		{
			int jinbiAlreadyTimes = (int)NetUtil.BytesToStruct (np.GetContent (), 0, typeof(int));
			int daojuAlreadyTimes = (int)NetUtil.BytesToStruct (np.GetContent (), 4, typeof(int));
			if (EnterPanel.Instance != null)
			{
				EnterPanel.Instance.SetRequirement (jinbiAlreadyTimes, daojuAlreadyTimes);
			}
		}
	}
}
