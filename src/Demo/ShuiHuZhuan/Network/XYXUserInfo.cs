using System;
using System.Runtime.InteropServices;

namespace Demo.ShuiHuZhuan.Network
{
    /// <summary>
    /// Small-game user info (GET_XYX_USER_INFO_RESPONSE / REPORT_XYX_USER_INFO). Same bytes as
    /// the other small games' record; the ids are int here because this game's User keeps them
    /// as int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XYXUserInfo
    {
        public int userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String nick;
        public int headImg;
        public long gold;
    }
}
