/*
 * Imports GetUserInfo from the native x86XiaoBingDll, which fills a Unicode StringBuilder and
 * returns an int.
 */
using System.Runtime.InteropServices;
using System.Text;
public class xiaobingDll
{
    [DllImport("x86XiaoBingDll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "GetUserInfo")]
    public static extern int GetUserInfo(StringBuilder str);
}
