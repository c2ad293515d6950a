/*
 * Reads a lottery broadcast struct from the payload and builds a level 0 notice from the winner's
 * nick, the draw's name and the prize name. The notice is then queued with Window_Notice.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Lottery broadcast: shown in the marquee
	/// </summary>
	public class Handle_CMD_CHOUJIANG_BROADCAST_REP : ProcAbs
	{
		public Handle_CMD_CHOUJIANG_BROADCAST_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ChoujiangBroadCast broad = (ChoujiangBroadCast)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ChoujiangBroadCast));
			CMDNOTICE notice = new CMDNOTICE();
			notice.level = 0;
			notice.notice = "恭喜 " + broad.nick + " 在" + broad.xunbaoName + "中获得 " + broad.prizeName;
			Window_Notice.addNotice(notice);
		}
	}
}
