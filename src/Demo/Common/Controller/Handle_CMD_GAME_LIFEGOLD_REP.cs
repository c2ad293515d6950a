/*
 * Always shows the relief gold window with the reply; only a successful result also requests fresh
 * user info.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Relief gold reply
	/// </summary>
	public class Handle_CMD_GAME_LIFEGOLD_REP : ProcAbs
	{
		public Handle_CMD_GAME_LIFEGOLD_REP () { }
		
		public override void Handle(NetPackage np)
		{
			LifeGoldRep result = (LifeGoldRep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(LifeGoldRep));
			Window_JiuJiJin.show(result);
			if (result.result)
			{
				PackSender.GetUserInfo(true);
			}
		}
	}
}
