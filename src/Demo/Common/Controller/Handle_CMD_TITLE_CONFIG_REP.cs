/*
 * Decodes the packet body as a list of TitleConfig records and assigns it to TitleInfo on the
 * UserTitleData singleton, replacing whatever list was there before.
 */
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Common.Controller
{
    public class Handle_CMD_TITLE_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<TitleConfig> titleInfo = NetUtil.BytesToStructs<TitleConfig>(np.GetContent(), 0, typeof(TitleConfig));
            DevelopEngine.MonoSingleton<UserTitleData>.Instance.TitleInfo = titleInfo;
        }
    }
}
