/*
 * Byte-packed Unicode row of daily task settings with required and completed counts. Within their
 * fixed slots, reward fits 14 characters and taskName fits 29.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Model
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskConfigList
    {
        public int taskId;

        public int requirNum;

        public int completeNum;

        public int taskType;

        public int huoyueNum;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string reward;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string taskName;
    }
}
