/*
 * Sends CMD_REALNAME_VERIFY_REQ tagged with the channel ID from getCpsID. The parameterless
 * overload sets type 1 and carries no personal data; the two-argument overload sets type 2 and
 * carries the entered name and ID number.
 */
using UnityEngine;
namespace Demo.RealNameVerify
{
    using SdkConnect;
    using Demo.Lib;
    using Demo.Common.Network;

    public class RequestSender
    {
        public RequestSender()
        {
        }

        public static void SendRealNameVerify()
        {
            RealNameVerifyReq req = new RealNameVerifyReq();
            req.cpsId = SdkOthers.getCpsID();
            req.type = 1;
            NetUtil.SendGameRequest<RealNameVerifyReq>(
                Message_First_CMD.CMD_REALNAME_VERIFY_REQ,
                req);
        }

        public static void SendRealNameVerify(string realName, string idCardNo)
        {
            RealNameVerifyReq req = new RealNameVerifyReq();
            req.cpsId = SdkOthers.getCpsID();
            req.type = 2;
            req.realName = realName;
            req.idCardNo = idCardNo;
            NetUtil.SendGameRequest<RealNameVerifyReq>(
                Message_First_CMD.CMD_REALNAME_VERIFY_REQ,
                req);
        }

    }
}
