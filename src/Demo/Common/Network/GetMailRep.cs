using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 领取邮件附件回复 (CMD_MAIL_GETITEM_REP). id 0 answers the claim-all request. Size is 4 + 4 +
    /// 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GetMailRep
    {
        public bool result;             //是否领取成功
        public int id;                  //邮件ID, 0为全部领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //提示信息
    }
}
