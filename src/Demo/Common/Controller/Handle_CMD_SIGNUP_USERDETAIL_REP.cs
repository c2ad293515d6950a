/*
 * Decodes the sign-in detail reply into a SignUpDetail, passes it to the sign-in panel, and copies
 * its chargedToday and chargedLifeGold values into static fields on Window_JiuJiJin for later
 * reads.
 */
using UnityEngine;
using Demo.Common;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Common.Activity;
using Demo.Common.Controller;
namespace Demo.Common.Controller
{
    public class Handle_CMD_SIGNUP_USERDETAIL_REP : ProcAbs
    {
        public Handle_CMD_SIGNUP_USERDETAIL_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            SignUpDetail package = (SignUpDetail)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SignUpDetail)); 
            Window_SignInPanel.SetLeiJiData(package);
            Window_JiuJiJin.chargedToday = package.chargedToday;
            Window_JiuJiJin.hasChargedLifeGold = package.chargedLifeGold;

        }
    }
}
