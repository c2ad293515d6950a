/*
 * Binary user record decoded from server packets. The fields are laid out in order with no
 * padding, and the nick is stored as fixed-size Unicode text.
 */
using System;
using System.Runtime.InteropServices;

namespace Demo.ForestBall.Network
{
    /// <summary>
    /// 用户信息，其中未用到的属性为保持与服务端统一设置。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XYXUserInfo
    {
        private uint _userId;
        public uint userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Fixed at 30 UTF-16 characters including the terminator, which is 60 bytes of the packed
        /// record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String nick;
        public uint headImg;
        public long gold;
    }
}
