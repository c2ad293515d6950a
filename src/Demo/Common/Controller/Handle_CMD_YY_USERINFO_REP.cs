/*
 * Decodes one YYUserInfo record, hands it to Window_YYLobbyPanel.SetYYUserInfo and logs its
 * yyLevel.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_YY_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            YYUserInfo userInfo = (YYUserInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(YYUserInfo));
            Window_YYLobbyPanel.SetYYUserInfo(userInfo);
            DebugLog.Info("yy个人信息" + userInfo.yyLevel);
        }
    }
}
