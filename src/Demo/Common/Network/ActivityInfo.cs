using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Request for a player's data in one activity (CMD_ACTIVITY_USERINFO_REQ). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActivityInfo
    {
        public int activityId;          //Activity id
        public int activityType;        //Activity type
    }

    /// <summary>
    /// Request for an operation in one activity (CMD_ACTIVITY_USER_OPERATION_REQ). otherRequir
    /// carries the goods id or tier id as text. Size is 3×4 + 100 = 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActivityUserOperation
    {
        public int activityId;          //Activity id
        public int activityType;        //Activity type
        public int operationType;       //Operation type
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string otherRequir;      //Other parameters
    }
}
