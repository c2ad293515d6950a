/*
 * Byte-packed Unicode broadcast record of three strings. The nick and xunbaoName fields keep 19
 * characters, prizeName keeps 49, and longer values are truncated.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
	//广播可得物品
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct ChoujiangBroadCast
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string nick;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string xunbaoName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string prizeName;
	}
}
