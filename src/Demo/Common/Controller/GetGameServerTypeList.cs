/*
 * Handles a server-list reply for a game type by decoding the packet into GameServerInfo entries
 * kept in the static BossZhuanChangePanel.serverInfoList. Which branch runs depends on
 * Game.isGameTypePwd(). If it is false, the list is replaced and a follow-up request may be sent
 * for the matching password type. If it is true, the entries are appended and the panel is shown
 * with the combined list.
 */
using Demo.Common.Network;
using Demo.Lib;
using System.Collections.Generic;
using Demo.Common.View;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
	public class GetGameServerTypeList : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<GameServerInfo> gameServerList = NetUtil.BytesToStructs<GameServerInfo>(np.GetContent(), 0, typeof(GameServerInfo));
            // Created lazily so the append branch below never adds to a null list.
            if (BossZhuanChangePanel.serverInfoList == null)
            {
                BossZhuanChangePanel.serverInfoList = new List<GameServerInfo>();
            }
            if (Game.GetOne().isGameTypePwd())
            {
                BossZhuanChangePanel.serverInfoList.AddRange(gameServerList);
                BossZhuanChangePanel.Show();
                BossZhuanChangePanel.GetOne().SetServerList(BossZhuanChangePanel.serverInfoList);
            }
            else
            {
                // Replaces rather than appends, so entries from any earlier reply are dropped
                // here.
                BossZhuanChangePanel.serverInfoList = gameServerList;
                // Only the four boss game types ask for a second list, their password (Pwd)
                // rooms, which is appended above; other types just keep the replaced list.
                if (Game.GetOne().GetGameType() == GameType.BossZhuanChang)
                {
                    PackSender.sendGetGameTypeServerList((int)GameType.BossZhuanChangPwd);
                }
                else if (Game.GetOne().GetGameType() == GameType.BossZhan)
                {
                    PackSender.sendGetGameTypeServerList((int)GameType.BossZhanPwd);
                }
                else if (Game.GetOne().GetGameType() == GameType.BossBaoJi)
                {
                    PackSender.sendGetGameTypeServerList((int)GameType.BossBaoJiPwd);
                }
                else if (Game.GetOne().GetGameType() == GameType.JuLong)
                {
                    PackSender.sendGetGameTypeServerList((int)GameType.JuLongPwd);
                }
            }
        }
    }
   
}
