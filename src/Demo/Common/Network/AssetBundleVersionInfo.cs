/*
 * Byte-packed Unicode asset bundle entry. The name and assetName fields keep 63 characters and
 * downloadUrl keeps 255, followed by the version and clientVersion ints.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct AssetBundleVersionInfo
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string downloadUrl;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string assetName;
		public int version;
		public int clientVersion;
	}
}
