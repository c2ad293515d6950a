/*
 * Byte-packed Unicode title definition: six ints, then titleName and titleRequir. Within their
 * fixed slots, titleName keeps at most 9 characters and titleRequir keeps 29.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Model
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TitleConfig
    {
        public int type;
        public int sortId;
        public int titleId;
        public int requirNum;
        public int limitHours;
        public int imgId;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string titleName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string titleRequir;
    }
}
