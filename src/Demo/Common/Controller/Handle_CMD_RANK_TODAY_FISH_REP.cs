/*
 * Decodes a list of RankToday records and gives it to Window_RankingPanel.SetRankList, with the
 * constant 1 as the first argument and the list as decoded.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	/// <summary>
	/// Today's fishing ranking
	/// </summary>
	public class Handle_CMD_RANK_TODAY_FISH_REP : ProcAbs
	{
		public Handle_CMD_RANK_TODAY_FISH_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<RankToday> list = NetUtil.BytesToStructs<RankToday>(np.GetContent(), 0, typeof(RankToday));
			Window_RankingPanel.SetRankList(1, list);
		}
	}
}
