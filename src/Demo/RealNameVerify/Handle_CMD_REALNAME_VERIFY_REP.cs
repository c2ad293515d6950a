/*
 * Reads an int verification status from the start of the packet content, stores it in
 * RealNameVerifyModel and refreshes the state widget when one exists.
 */
namespace Demo.RealNameVerify
{
    using UnityEngine;
    using Demo.Common.Controller;
    using Demo.Lib;
    using Demo.Common.Controller;

    public class Handle_CMD_REALNAME_VERIFY_REP : ProcAbs
    {

        public Handle_CMD_REALNAME_VERIFY_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            int verifyStatus = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
            Singleton<RealNameVerifyModel>.Instance.setCurrentState(verifyStatus);
            // False when no widget has started or it was destroyed.
            if (RealNameStateWidget.GetOne())
            {
                RealNameStateWidget.GetOne().UpdateState();
            }

        }


    }
}
