/*
 * Byte-packed Unicode snapshot of a seven-day activity: remaining days, a window flag, a
 * claimed-state string, then six int multiples and six reward strings numbered 1 to 6. Fields are
 * laid out in declared order, so moving one shifts every later offset.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Activity_7day_Multiple
    {
        public int remainDays;

        /// <summary>
        /// As a struct field, bool marshals by default as a 4-byte value, so it takes 4 bytes here.
        /// </summary>
        public bool showWindow;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string alreadyGet;

        public int multiple_1;
        public int multiple_2;
        public int multiple_3;
        public int multiple_4;
        public int multiple_5;
        public int multiple_6;

        /// <summary>
        /// Each reward slot is 40 UTF-16 units (80 bytes) and holds at most 39 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_1;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_3;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_4;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_5;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_6;
    }
}
