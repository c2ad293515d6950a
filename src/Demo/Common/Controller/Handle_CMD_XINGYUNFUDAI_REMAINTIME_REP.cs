/*
 * Decodes the whole body as a single long, the seconds remaining, and hands it unchanged to
 * Window_bydjsLuckyBagPanel.setAllowBuyTime. The 0 and -1 cases are left to that method.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Lucky bag seconds left (0 resets, -1 closes)
	/// </summary>
	public class Handle_CMD_XINGYUNFUDAI_REMAINTIME_REP : ProcAbs
	{
		public Handle_CMD_XINGYUNFUDAI_REMAINTIME_REP () { }
		
		public override void Handle(NetPackage np)
		{
			long remainSec = (long)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(long));
			Window_bydjsLuckyBagPanel.setAllowBuyTime(remainSec);
		}
	}
}
