using System.Runtime.InteropServices;

namespace Demo.RealNameVerify
{
    /// <summary>
    /// Real-name verify request (CMD_REALNAME_VERIFY_REQ): type 1 asks for the state, type 2
    /// submits name and ID card. The reply is a single int holding a RealNameVerifyState. Size is
    /// 4 + 4 + 40 + 40 = 88 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RealNameVerifyReq
    {
        public int cpsId;
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string realName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string idCardNo;
    }

    /// <summary>
    /// Real-name state, the int of CMD_REALNAME_VERIFY_REP. DisShow (0) = not completed, the
    /// form is offered.
    /// </summary>
    public enum RealNameVerifyState
    {
        DisShow = 0,        //info not completed
        Verifying = 1,      //under review
        Verifyed = 2,       //verified
    }
}
