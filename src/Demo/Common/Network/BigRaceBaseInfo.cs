/*
 * Byte-packed Unicode summary of a user's score and rank in a match, with last week's winner. The
 * weekWinnerNick field keeps only 9 characters.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BigRaceBaseInfo
	{
		public int score;      //当前用户的积分
		public int rank;       //当前用户的排名
		public bool newMatch;  //是否是第一次或自动为用户报名
		public int matchCost;  //报名需要的话费
		public int weekWinnerScore;  //上周冠军得分
		public bool BRIsDayReward;  //奖励是否可以领取
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		public string weekWinnerNick;  //上周冠军昵称
		/// <summary>
		/// Six UTF-16 units leave five characters before the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		public string startTime;  //活动开始时间(北京时间)

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		public string endTime;    //活动结束时间(北京时间)
	}
}
