/*
 * Handles the reply to a GM lookup of a player's game server. A res of 0 shows a not-found toast,
 * and any other value passes the whole decoded result to Window_GMTools.beginEnterGameServer.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_GM_GOT_SERVERID_REP : ProcAbs
    {

        public override void Handle(NetPackage np)
        {
            GM_find_nick_result res = (GM_find_nick_result)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(GM_find_nick_result));
            if (res.res == 0)
            {
                MessageToast.Show("查无此人，或不在游戏中", MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                Window_GMTools.beginEnterGameServer(res);
            }

        }
    }
}
