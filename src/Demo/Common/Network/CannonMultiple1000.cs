/*
 * Byte-packed Unicode entry holding a multiple with Pre and Next ints and costs. NeedCaiLiao keeps
 * 39 characters and DefiniteSucCost keeps 14.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct CannonMultiple1000
	{
		public int Multiple; // 倍率
		public long NeedZuanshi;

		public int Pre;

		public int Next;

		public int CostGold;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
		public string NeedCaiLiao;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
		public string DefiniteSucCost;
	}
}
