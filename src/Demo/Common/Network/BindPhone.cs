/*
 * Byte-packed Unicode phone binding request. Within their fixed slots, Code, Phone and Psw keep at
 * most 19, 39 and 63 characters.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
	//绑定手机
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	public struct BindPhone
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string Code;                  //验证码
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
		public string Phone;                  //手机号
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string Psw;					//密码
	}
}
