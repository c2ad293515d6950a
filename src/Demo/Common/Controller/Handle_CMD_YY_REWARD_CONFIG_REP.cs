/*
 * Decodes the list of YYRewardConfig records, passes it to Window_YYLobbyPanel.SetYYConfig, and
 * then logs that the config arrived.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Common.Controller
{
    public class Handle_CMD_YY_REWARD_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<YYRewardConfig> config = NetUtil.BytesToStructs<YYRewardConfig>(np.GetContent(), 0, typeof(YYRewardConfig));
            Window_YYLobbyPanel.SetYYConfig(config);
            DebugLog.Info("YY特权配置");
        }
    }
}
