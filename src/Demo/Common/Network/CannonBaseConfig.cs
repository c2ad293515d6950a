using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
	/// <summary>
	/// The embedded array means a SynCannonConfig layout change alters this record's size too.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CannonBaseConfig
	{
		public int cannonId; // 炮台ID
		public int itemId; // 道具ID

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string name;

		public int type; // 类型
		public int starLevel; // 星数
		public int maxLevel; // 达上限多少倍

		/// <summary>
		/// This is a long value, 8 bytes wide.
		/// </summary>
		public long NoLimitReward; // 若不受客户端下发的倍率限制，可打到的最大倍率
		public long NoLimitWorth; // 不受限制的最大历史价格
		public int PreLevelID; // 前一级
		public int NextLevelID; // 后一级
		public int imageId; // 炮台图片

		public int luckPointRate; // 凝聚幸运值比率

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string description; // 描述

		/// <summary>
		/// It is always exactly 4 elements, and the array must have length 4 when the record is
		/// marshalled out.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public SynCannonConfig[] sccs;
	}

	/// <summary>
	/// One material of a cannon merge: the item and how many of it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct SynCannonConfig
	{
		public int itemId; // Material item id
		public int itemNum; // Count needed
	}
}
