// Game server stand-in: what the server pushes without being asked (level-up, the notice marquee,
// tips at login) and the pushes only the service's operator starts, typed on the console.
using System;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public static class Pushes
    {
        /// <summary>
        /// Experience grows by the gold spent on shots; each level of content.expLevels crossed
        /// gives its reward and is told (CMD_EXP_LEVELUP).
        /// </summary>
        public static void AddExp(Session s, long n)
        {
            Account a = s.Account;
            long before = a.Exp;
            a.Exp += n;
            if (s.Server.Content.expLevels == null) return;
            foreach (ExpLevelEntry e in s.Server.Content.expLevels)
            {
                if (e.exp <= before || e.exp > a.Exp) continue;
                a.AddReward(e.reward);
                s.Send(Message_First_CMD.CMD_EXP_LEVELUP, new UserLevelup { level = e.level, items = e.reward ?? string.Empty });
            }
        }

        /// <summary>
        /// A catch worth content.noticeMinGold or more runs on everyone's notice marquee.
        /// </summary>
        public static void Caught(GameServer server, Account a, int fishType, long gold)
        {
            if (server.Content.noticeMinGold <= 0 || gold < server.Content.noticeMinGold) return;
            Notice(server, string.Format(server.Content.noticeText, a.Nick, fishType, gold));
        }

        public static void Notice(GameServer server, string text)
        {
            foreach (Session p in server.Sessions)
            {
                if (p.Account != null && !p.Closed) p.Send(Message_First_CMD.CMD_NOTICE, new CMDNOTICE { level = 1, notice = text });
            }
        }

        /// <summary>
        /// Tips in the hall at login: unread mail, daily tasks to claim.
        /// </summary>
        public static void AfterLogin(Session s)
        {
            Account a = s.Account;
            int unread = a.Mails.FindAll(m => !m.Read).Count;
            if (unread > 0) Tip(s, string.Format(s.Server.Content.mailTipText, unread));
            int claimable = 0;
            if (s.Server.Content.dailyTasks != null)
            {
                foreach (DailyTaskEntry t in s.Server.Content.dailyTasks)
                {
                    if (a.Progress(t.taskType) >= t.requirNum && !a.TaskRewarded.Contains(t.taskId)) claimable++;
                }
            }
            if (claimable > 0) Tip(s, string.Format(s.Server.Content.taskTipText, claimable));
        }

        private static void Tip(Session s, string text)
        {
            s.Send(Message_First_CMD.CMD_TIPS_SHOW, new TipsPosition { scene = 0, showArrow = 0, content = text });
        }

        /// <summary>
        /// A line typed on the console: what only the service's operator starts.
        /// </summary>
        public static string Operator(GameServer server, string line)
        {
            string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            int n;
            if (w[0] == "notice" && w.Length > 1)
            {
                Notice(server, line.Substring(line.IndexOf(' ') + 1));
                return "sent";
            }
            if (w[0] == "activityclose" && w.Length == 2 && int.TryParse(w[1], out n))
            {
                foreach (Session p in server.Sessions)
                {
                    if (p.Account != null && !p.Closed) p.Send(Message_First_CMD.CMD_ACTIVITY_CLOSE, n);
                }
                return "sent";
            }
            Account a = w.Length > 1 ? server.FindAccount(w[1]) : null;
            Session s = a != null ? server.SessionOf(a.Id) : null;
            if (s == null) return "no such user online";
            if (w[0] == "window" && w.Length == 3 && int.TryParse(w[2], out n))
            {
                s.Send(Message_First_CMD.CMD_CLIENT_OPENWINDOW, n);
            }
            else if (w[0] == "error" && w.Length == 3)
            {
                s.Send(Message_First_CMD.CMD_ERR_MSGBOX, new SErrorMsg { msg = w[2] });
            }
            else if (w[0] == "fangchenmi" && w.Length == 3)
            {
                s.Send(Message_First_CMD.CMD_FANGCHENMI_NOTE, w[2]);
            }
            else if (w[0] == "buttonsoff" && w.Length == 3)
            {
                s.Send(Message_First_CMD.CMD_BUTTONS_OFF_REP, new ResultResponse { isSuccessed = false, reason = w[2] });
            }
            else if (w[0] == "close")
            {
                // the user's game server closes: the game ends for him
                s.LeaveGame();
                s.Send(Message_First_CMD.CMD_GAMESERVER_CLOSE);
            }
            else return Usage;
            return "sent";
        }

        public const string Usage = "commands: state | window USER N | error USER TEXT | fangchenmi USER TEXT | buttonsoff USER TEXT"
            + " | close USER | notice TEXT | activityclose ID | quit";
    }
}
