// Game server stand-in: the lobby protocol (first cmd = a Message_First_CMD code): login, register,
// self info, game list and online counts, common config, the hall's start-up pushes, choosing a game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Demo.Common.Controller;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public static class Hall
    {
        public const int LoginTypeAccount = 0;
        public const int LoginTypeGuest = 2;

        public static void Handle(Session s, Message_First_CMD cmd, byte[] body)
        {
            GameServer server = s.Server;
            switch (cmd)
            {
                case Message_First_CMD.CMD_STR:
                    s.Send(Message_First_CMD.CMD_STR);
                    return;
                case Message_First_CMD.CMD_KEEP_ONLINE:
                    return;
                case Message_First_CMD.CMD_LOGIN:
                    Login(s, Wire.Read<SLoginInfo>(body));
                    return;
                case Message_First_CMD.CMD_REG_USER_Request:
                    Register(s, Wire.Read<SRegUser>(body));
                    return;
                case Message_First_CMD.CMD_USER_RECONNET_REQ:
                    Reconnect(s, Wire.Read<ReconnectReq>(body));
                    return;
            }
            if (s.Account == null)
            {
                server.Log("   not logged in; dropped");
                return;
            }
            if (Features.Handle(s, cmd, body)) return;
            Account a = s.Account;
            switch (cmd)
            {
                case Message_First_CMD.CMD_GET_SELF_INFO_REQ:
                    s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, SelfInfo(a));
                    break;
                case Message_First_CMD.CMD_USER_GOT_ALLGAMELIST:
                    s.SendList(Message_First_CMD.CMD_USER_GOT_ALLGAMELIST, GameList(server));
                    break;
                case Message_First_CMD.CMD_GOT_GAMES_ONLINENUM_REQ:
                    {
                        List<OnLineUserCount> list = new List<OnLineUserCount>();
                        HashSet<int> seen = new HashSet<int>();
                        foreach (GameConfigEntry g in server.Content.games)
                        {
                            if (!seen.Add(g.gameType)) continue;
                            OnLineUserCount c = new OnLineUserCount();
                            c.gameType = g.gameType;
                            c.userCount = server.OnlineCount(g.gameType);
                            list.Add(c);
                        }
                        s.SendList(Message_First_CMD.CMD_GOT_GAMES_ONLINENUM_REP, list);
                    }
                    break;
                case Message_First_CMD.CMD_GAME_COMMON_CONFIG_REQ:
                    s.Send(Message_First_CMD.CMD_GAME_COMMON_CONFIG_REP, server.Content.commonConfig.ToString(Formatting.None));
                    break;
                case Message_First_CMD.CMD_MALL_GETLIST_REQ:
                    s.SendList(Message_First_CMD.CMD_MALL_GETLIST_REP, MallList(server));
                    break;
                case Message_First_CMD.CMD_VIP_CONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_VIP_CONFIG_REP, VipList(server));
                    break;
                case Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REQ:
                    s.SendList(Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REP, ItemList(server));
                    break;
                case Message_First_CMD.CMD_GET_BAGITEM_REQ:
                    s.SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Bag(a));
                    break;
                case Message_First_CMD.CMD_USEROTHERINFO_GET_REQ:
                    s.Send(Message_First_CMD.CMD_USEROTHERINFO_GET_REP, OtherInfo(a));
                    break;
                case Message_First_CMD.CMD_SIGNUP_USERDETAIL_REQ:
                    s.Send(Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP, SignDetail(a));
                    break;
                case Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REQ:
                    s.Send(Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REP, server.Content.dailyTehuiOpen);
                    break;
                case Message_First_CMD.CMD_SYSTIME_GET_REQ:
                    s.Send(Message_First_CMD.CMD_SYSTIME_GET_REP, DateTime.Now.Ticks);
                    break;
                case Message_First_CMD.CMD_USER_SELECTGAMETYPE:
                    {
                        SUserSelectGameType req = Wire.Read<SUserSelectGameType>(body);
                        SelectGame(s, server.GameByType(req.dwGameType), req.dwGameType);
                    }
                    break;
                case Message_First_CMD.CMD_USER_SELECTGAMEID:
                    {
                        // A bare int (reconnect) or SUserSelectGameType{gameId, platform}: both start with the id.
                        int gameId = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        GameConfigEntry g = server.GameById(gameId);
                        SelectGame(s, g, g != null ? g.gameType : -1);
                    }
                    break;
                case Message_First_CMD.CMD_GET_GAME_TYPE_SERVER_LIST_REQ:
                    {
                        SUserSelectGameType req = Wire.Read<SUserSelectGameType>(body);
                        List<GameServerInfo> list = new List<GameServerInfo>();
                        foreach (GameConfigEntry g in server.Content.games)
                        {
                            if (g.gameType != req.dwGameType) continue;
                            GameServerInfo info = new GameServerInfo();
                            info.gameId = g.gameId;
                            info.gameName = g.name;
                            list.Add(info);
                        }
                        s.SendList(Message_First_CMD.CMD_GET_GAME_TYPE_SERVER_LIST_REP, list);
                    }
                    break;
                case Message_First_CMD.CMD_GOT_NOW_GS_STATE_REQ:
                    {
                        GSState st = new GSState();
                        st.serverid = s.Game != null ? s.Game.gameId : -1;
                        st.serversmalltype = s.Game != null ? s.Game.gameType : 0;
                        s.Send(Message_First_CMD.CMD_GOT_NOW_GS_STATE_REP, st);
                    }
                    break;
                default:
                    server.Log("   no answer for " + cmd);
                    break;
            }
        }

        // ------------------------------------------------------------ login / register

        private static void Login(Session s, SLoginInfo info)
        {
            GameServer server = s.Server;
            string name = (info.cAccount ?? string.Empty).Trim();
            string pwd = info.cPassword ?? string.Empty;
            Account a = server.FindAccount(name);
            if (a == null && info.LoginType == LoginTypeGuest && name.Length > 0 && pwd.Length > 0)
            {
                // A guest account is made on its first login; its nick is a short login name of its own.
                a = server.CreateAccount(name, pwd, null);
                a.Guest = true;
                a.Nick = "YK" + a.Id;
                server.Log("   guest account " + a.Id + " made for " + name);
            }
            if (a == null)
            {
                s.Send(Message_First_CMD.CMD_LOGIN_ERROR, "账号不存在");
                return;
            }
            if (a.Password != pwd)
            {
                s.Send(Message_First_CMD.CMD_LOGIN_ERROR, "密码错误");
                return;
            }
            LoggedIn(s, a);
        }

        private static void LoggedIn(Session s, Account a)
        {
            GameServer server = s.Server;
            Session old = server.SessionOf(a.Id);
            if (old != null && old != s)
            {
                // The same account logs in elsewhere: the older link is told and dropped.
                old.Send(Message_First_CMD.CMD_USER_KICKUSER_OFFLINEREP);
                old.LeaveGame();
                old.Account = null;
            }
            Session held;
            if (server.Held.TryGetValue(a.Id, out held))
            {
                server.Held.Remove(a.Id);
                held.LeaveGame();
            }
            s.Account = a;
            a.SessionToken = Guid.NewGuid().ToString("N");
            s.Send(Message_First_CMD.CMD_LOGIN_SUCCESSFUL);
            userSession us = new userSession();
            us.session = a.SessionToken;
            s.Send(Message_First_CMD.CMD_USER_SESSION_REP, us);
            // What the hall waits for and nothing asks for: pushed after each login.
            s.SendList(Message_First_CMD.CMD_MALL_GETLIST_REP, MallList(server));
            s.SendList(Message_First_CMD.CMD_VIP_CONFIG_REP, VipList(server));
            s.SendList(Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REP, ItemList(server));
            s.Send(Message_First_CMD.CMD_USEROTHERINFO_GET_REP, OtherInfo(a));
            s.Send(Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP, SignDetail(a));
            s.Send(Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REP, server.Content.dailyTehuiOpen);
            s.Send(Message_First_CMD.CMD_BINDPHONE_STATUS_REP, server.Content.bindPhoneOpen);
            s.Send(Message_First_CMD.CMD_SYSTIME_GET_REP, DateTime.Now.Ticks);
            Features.AfterLogin(s);
            Pushes.AfterLogin(s);
        }

        private static void Register(Session s, SRegUser reg)
        {
            GameServer server = s.Server;
            string name = (reg.userName ?? string.Empty).Trim();
            string phone = (reg.phoneNum ?? string.Empty).Trim();
            if (name.Length == 0) name = phone;
            string reason = null;
            if (string.IsNullOrEmpty(reg.password) || reg.password.Length < 6) reason = "密码至少6个字符";
            else if (server.FindAccount(name) != null) reason = "账号已存在";
            else if (reg.RegType != 0)
            {
                string code;
                if (!server.PhoneCodes.TryGetValue(phone, out code) || code != (reg.cVerifyCode ?? string.Empty).Trim())
                {
                    reason = "手机验证码不正确";
                }
                else
                {
                    foreach (Account other in server.Accounts.Values)
                    {
                        if (other.Phone == phone) { reason = "该手机号已被其他用户绑定"; break; }
                    }
                }
            }
            SRegUserRep rep = new SRegUserRep();
            if (reason != null)
            {
                rep.RepType = 0;
                rep.reason = reason;
                s.Send(Message_First_CMD.CMD_REG_USER_Rep, rep);
                return;
            }
            Account a = server.CreateAccount(name, reg.password, name);
            a.RealName = (reg.cRealName ?? string.Empty).Trim();
            a.IdCard = (reg.ShenFenZheng ?? string.Empty).Trim();
            if (a.RealName.Length >= 2 && a.RealName.Length <= 8 && Demo.Lib.CalcUtil.CheckIDCard18(a.IdCard)) a.RealNameState = 2;
            if (reg.RegType != 0)
            {
                a.Phone = phone;
                server.PhoneCodes.Remove(phone);
            }
            rep.RepType = 1;
            rep.reason = "注册成功";
            s.Send(Message_First_CMD.CMD_REG_USER_Rep, rep);
            // The new account is logged in on this link, so the hall opens.
            LoggedIn(s, a);
        }

        private static void Reconnect(Session s, ReconnectReq req)
        {
            GameServer server = s.Server;
            Account a = server.FindAccount(req.uid);
            ReconnectRep rep = new ReconnectRep();
            if (a == null || string.IsNullOrEmpty(a.SessionToken) || a.SessionToken != req.token)
            {
                rep.res = 0;
                rep.reason = "会话已失效,请重新登录";
                s.Send(Message_First_CMD.CMD_USER_RECONNET_RES, rep);
                return;
            }
            Session old = server.SessionOf(a.Id);
            if (old == null) server.Held.TryGetValue(a.Id, out old);
            s.Account = a;
            if (old != null && old != s)
            {
                s.TakeSeat(old);
                old.Account = null;
                old.Close();
            }
            rep.res = 1;
            rep.reason = string.Empty;
            s.Send(Message_First_CMD.CMD_USER_RECONNET_RES, rep);
        }

        // ------------------------------------------------------------ choosing a game

        private static void SelectGame(Session s, GameConfigEntry g, int gameType)
        {
            Account a = s.Account;
            if (g == null)
            {
                s.Send(Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_FALSE, "游戏未开放");
                return;
            }
            string why = null;
            if (a.VipLevel < g.needVipLevel) why = "VIP" + g.needVipLevel + "才能进入";
            else if (a.Gold < g.needGold) why = "金币不足" + g.needGold + ",不能进入";
            else if (g.needMinCannonMultiple > 0 && a.MaxMultiple < g.needMinCannonMultiple) why = "炮倍不足" + g.needMinCannonMultiple;
            else why = FishRoom.ClosedNow(s.Server, g);
            if (why == null && MiniGames.IsLongGong(g))
            {
                // LongGong: so many entries a day per VIP level (common config longgongJbTimes / longgongDjTimes).
                string key = g.gameType == (int)Demo.Common.Model.GameType.LongGong_JinBi ? "longgongJbTimes" : "longgongDjTimes";
                JToken times = s.Server.Content.commonConfig.SelectToken("data." + key + ".vip" + a.VipLevel + ".times");
                if (times != null && a.LongGongUsed(g.gameType) >= (int)times) why = "今日进入次数已用完";
                else a.LongGongEntries[g.gameType] = a.LongGongUsed(g.gameType) + 1;
            }
            if (why != null)
            {
                s.Send(Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_FALSE, why);
                return;
            }
            // A race with a sign-up fee takes it on the first entry, when the big prize's lobby shows it (newMatch).
            if (g.signupGold > 0 && a.LastBigRace == null)
            {
                if (a.Gold < g.signupGold)
                {
                    s.Send(Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_FALSE, "报名需要" + g.signupGold + "金币");
                    return;
                }
                a.Gold -= g.signupGold;
            }
            // Leaving whatever game this link was in before.
            s.LeaveGame();
            s.Game = g;
            GameType_Id id = new GameType_Id();
            id.gameId = g.gameId;
            id.gameType = g.gameType;
            s.Send(Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_TRUE, id);
            ResultResponse ok = new ResultResponse();
            ok.isSuccessed = true;
            ok.reason = string.Empty;
            s.SendGame(0, ok);
        }

        // ------------------------------------------------------------ bodies

        public static UserCommonInfo SelfInfo(Account a)
        {
            UserCommonInfo u = new UserCommonInfo();
            u.userId = a.Id;
            u.nickName = a.Nick;
            u.gold = a.Gold;
            u.shell = a.Diamond;
            u.pearl = a.Pearl;
            u.score = a.Score;
            u.avatar = (uint)a.Avatar;
            u.cPhoneNum = a.Phone;
            u.cSex = a.Sex;
            u.viplv = a.VipLevel;
            u.exp = a.Exp;
            u.m_bIsOpenVerifyPhone = 0;
            u.HuaFeiPoint = 0;
            u.LuckPoint = 0;
            u.DepTolMoney = 0f;
            u.sharePoint = 0;
            return u;
        }

        public static List<GameTypeInfo> GameList(GameServer server)
        {
            List<GameTypeInfo> list = new List<GameTypeInfo>();
            HashSet<int> seen = new HashSet<int>();
            foreach (GameConfigEntry g in server.Content.games)
            {
                // One entry per game type (a type may have several servers / game ids).
                if (!seen.Add(g.gameType)) continue;
                GameTypeInfo t = new GameTypeInfo();
                t.gameType = g.gameType;
                t.NeedVipLevel = g.needVipLevel;
                t.NeedMinCannonMultiple = g.needMinCannonMultiple;
                t.NeedMaxCannonMultiple = g.needMaxCannonMultiple;
                t.needGold = g.needGold;
                t.SignupGold = g.signupGold;
                list.Add(t);
            }
            return list;
        }

        public static List<MallConfig> MallList(GameServer server)
        {
            return server.Content.goods.Select(Mall).ToList();
        }

        public static MallConfig Mall(GoodsEntry g)
        {
            MallConfig m = new MallConfig();
            m.goodsId = g.goodsId;
            m.mallType = g.mallType;
            m.itemId = g.itemId;
            m.itemNum = g.itemNum;
            m.iconId = g.iconId;
            m.costType = g.costType;
            m.costNum = g.costNum;
            m.sortId = g.sortId;
            m.maxBuyNum = 0;
            m.hotType = g.hotType;
            m.sendItemId = g.sendItemId;
            m.sendItemNum = g.sendItemNum;
            m.itemTitle = g.itemTitle;
            m.detail = g.detail;
            m.description = g.description;
            return m;
        }

        public static List<VipConfig> VipList(GameServer server)
        {
            List<VipConfig> list = new List<VipConfig>();
            foreach (VipEntry v in server.Content.vip)
            {
                VipConfig c = new VipConfig();
                c.vipLevel = v.vipLevel;
                c.needMoney = v.needMoney;
                c.chargeRate = v.chargeRate;
                c.vipPresents = v.vipPresents;
                list.Add(c);
            }
            return list;
        }

        public static List<ItemInfo> ItemList(GameServer server)
        {
            List<ItemInfo> list = new List<ItemInfo>();
            foreach (ItemEntry i in server.Content.items)
            {
                ItemInfo info = new ItemInfo();
                info.ID = i.ID;
                info.Name = i.Name;
                info.ImgID = i.ImgID;
                info.Description = i.Description;
                info.WorthGold = i.WorthGold;
                info.UseType = i.UseType;
                info.MaxCount = i.MaxCount;
                info.SortID = i.SortID;
                info.GoodsId = i.GoodsId;
                info.AllowTrade = i.AllowTrade;
                info.TradeLimitVip = i.TradeLimitVip;
                info.TradeCount = i.TradeCount;
                info.ResolveItem = string.Empty;
                info.AllowHecheng = i.AllowHecheng;
                info.HechengCailiao = i.HechengCailiao ?? string.Empty;
                info.ExJson = "{}";
                list.Add(info);
            }
            return list;
        }

        public static List<SBag_SingleThing> Bag(Account a)
        {
            List<SBag_SingleThing> list = new List<SBag_SingleThing>();
            foreach (var kv in a.Items)
            {
                SBag_SingleThing t = new SBag_SingleThing();
                t.ID = (uint)kv.Key;
                t.Num = kv.Value;
                list.Add(t);
            }
            return list;
        }

        public static UserOtherInfo OtherInfo(Account a)
        {
            // No month card is ever bought here (payment never completes).
            UserOtherInfo o = new UserOtherInfo();
            o.monthCardOverdue = true;
            o.monthCardRewardGet = false;
            o.monthCardLimitTime = 0;
            return o;
        }

        public static SignUpDetail SignDetail(Account a)
        {
            SignUpDetail d = new SignUpDetail();
            d.signDays = a.SignDays;
            d.todaySigned = a.LastSignTicks != 0 && new DateTime(a.LastSignTicks).Date == DateTime.Now.Date;
            d.lastSignTime = a.LastSignTicks;
            d.leijiGet = string.Join("|", a.LeiJiTaken);
            d.chargedToday = false;
            d.chargedLifeGold = false;
            return d;
        }
    }
}
