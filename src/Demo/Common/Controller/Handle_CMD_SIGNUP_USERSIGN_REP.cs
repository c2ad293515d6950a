/*
 * Decodes the sign-in reply as a ResultResponse and, only when isSuccessed is set, asks the
 * sign-in panel singleton to show its reward popup with the reply's reason value; a failed reply
 * is dropped without notice.
 */
using UnityEngine;
using Demo.Common;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;


namespace Demo.Common.Controller
{
    public class Handle_CMD_SIGNUP_USERSIGN_REP : ProcAbs
    {

        public Handle_CMD_SIGNUP_USERSIGN_REP()
        {

        }
        public override void Handle(NetPackage np)
        {
            ResultResponse package = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            if (package.isSuccessed)
            {
                Window_SignInPanel.GetOne().PopJiangLi(package.reason);//获取奖励，弹面板

            }
          
        }

    }
}
