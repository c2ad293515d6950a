using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 获取某个活动玩家数据请求 (CMD_ACTIVITY_USERINFO_REQ). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActivityInfo
    {
        public int activityId;          //活动ID
        public int activityType;        //活动类型
    }

    /// <summary>
    /// 对某个活动进行操作请求 (CMD_ACTIVITY_USER_OPERATION_REQ). otherRequir carries the goods id or
    /// tier id as text. Size is 3×4 + 100 = 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActivityUserOperation
    {
        public int activityId;          //活动ID
        public int activityType;        //活动类型
        public int operationType;       //操作类型
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string otherRequir;      //其他参数
    }
}
