/*
 * Decodes one UserTitleInfo record for a newly granted title and appends it to the singleton's
 * userTitleInfo list, leaving the existing entries in place.
 */
using DevelopEngine;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_TITLE_GET_NEW : ProcAbs
    {

        public override void Handle(NetPackage np)
        {
            UserTitleInfo userTitleInfo = (UserTitleInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(UserTitleInfo));
            DevelopEngine.MonoSingleton<UserTitleData>.Instance.userTitleInfo.Add(userTitleInfo);
        }
    }

}
