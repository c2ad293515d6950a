using System.Runtime.InteropServices;

namespace Demo.Common.Model
{
    /// <summary>
    /// A title the player owns (CMD_TITLE_USERINFO_REP sends an array). limitTime is unix seconds.
    /// Size is 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserTitleInfo
    {
        public int titleId;
        public long limitTime;
    }
}
