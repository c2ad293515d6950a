/*
 * Byte-packed Unicode payment request with channel, user and id ints. The orderId keeps up to 29
 * characters, and the receipt slot is 5000 UTF-16 units.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    //IOS 支付2
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ApplePay2
    {
        public int channel_type;

        public uint UserID;

        public int CpsID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string orderId;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5000)]
        public string receipt;
    }
}
