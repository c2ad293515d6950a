/*
 * Decodes the user's whole list of titles and hands it to UserTitleData.SetUserTitleInfo in one
 * call, whereas the new-title handler appends a single entry.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Common.Controller
{
    public class Handle_CMD_TITLE_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<UserTitleInfo> userTitleInfo = NetUtil.BytesToStructs<UserTitleInfo>(np.GetContent(), 0, typeof(UserTitleInfo));
            DevelopEngine.MonoSingleton<UserTitleData>.Instance.SetUserTitleInfo(userTitleInfo);
        }
    }
}
