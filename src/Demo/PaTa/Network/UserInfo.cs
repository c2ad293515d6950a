using System.Runtime.InteropServices;

namespace Demo.PaTa.Network
{
    /// <summary>
    /// User info (GET_USER_INFO_RESPONSE and the 500 push).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserInfo
    {
        public int userId;
        public long gold;
        public long zuanshi;
    }
}
