using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Reply to claiming a mail's attachments (CMD_MAIL_GETITEM_REP). id 0 answers the claim-all
    /// request. Size is 4 + 4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GetMailRep
    {
        public bool result;             //Claimed or not
        public int id;                  //Mail id, 0 for claim all
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //Message to show
    }
}
