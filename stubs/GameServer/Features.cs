// Game server stand-in: the hall features. Mall (buy with diamonds or gold; real-money goods go to
// the pay sign, which never completes), mail and its rewards, friends, scene / private / service
// chat, daily tasks and activity boxes, sign-in, activities (UTF-16 JSON), bag.
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Common.FriendAndChat;
using Demo.Common.Model;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public static partial class Features
    {
        public const int CostGold = 2;
        public const int CostDiamond = 3;
        public const int CostRmb = 6;

        /// <summary>
        /// Pushes after a login (what nothing requests).
        /// </summary>
        public static void AfterLogin(Session s)
        {
            // Daily task type 3: log in (once a day).
            Account me = s.Account;
            if (me.LastLoginTicks == 0 || new DateTime(me.LastLoginTicks).Date != DateTime.Now.Date) me.AddProgress(3, 1);
            me.LastLoginTicks = DateTime.Now.Ticks;
            SendMails(s);
            s.SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Hall.Bag(s.Account));
            // The cannon multiples: the table, the highest one this user has unlocked, the cannons owned.
            s.SendList(Message_First_CMD.CMD_GET_MULTIPLECONFIG_REP, MultipleConfig(s.Server));
            s.Send(Message_First_CMD.CMD_GET_USERMULTIPLE_REP, me.MaxMultiple);
            s.SendList(Message_First_CMD.CMD_GET_CANNONCONFIG_REP, CannonConfig(s.Server));
            s.SendList(Message_First_CMD.CMD_GET_CANNONSKIN_CONFIG_REP, s.Server.Content.skins ?? new List<CannonSkinConfig>());
            s.SendList(Message_First_CMD.CMD_GET_USERCANNON_REP, OwnedCannons(me));
            s.SendList(Message_First_CMD.CMD_CLIENT_REPORT_CANNONSKIN, me.Skins.Select(id => new Demo.Buyu.Network.UserSkin { userId = me.Id, skinId = id }));
            s.SendList(Message_First_CMD.CMD_MULTIPLE1000_CONFIG_REP, ForgeConfig(s.Server));
            AfterLoginExtra(s);
            TellFriends(s);
        }

        /// <summary>
        /// Friends who are online see this user come online or leave (login, Session.Close).
        /// </summary>
        public static void TellFriends(Session s)
        {
            foreach (uint fid in s.Account.Friends)
            {
                Session f = s.Server.SessionOf(fid);
                if (f != null) f.Send(Message_First_CMD.CMD_FRIENDS_ANSWER_REPOTR, Answer(FriendsAnswer.Type.UPDATE_FRIENDS, s.Server, s.Account));
            }
        }

        /// <summary>
        /// True when cmd was answered here.
        /// </summary>
        public static bool Handle(Session s, Message_First_CMD cmd, byte[] body)
        {
            GameServer server = s.Server;
            Account a = s.Account;
            if (HandleMore(s, cmd, body) || HandleExtra(s, cmd, body) || Caijin.Handle(s, cmd, body)) return true;
            switch (cmd)
            {
                // ------------------------------------------------ mall
                case Message_First_CMD.CMD_MALL_BUY_REQ:
                    MallBuy(s, Wire.Read<MallBuyReq>(body));
                    return true;
                case Message_First_CMD.CMD_DEP_GOT_SIGN_REQ:
                    {
                        paySign sign = Wire.Read<paySign>(body);
                        a.PayRequests.Add("goods " + sign.BuyThingsID + " x" + sign.BuyNum + " channel " + sign.channel_type);
                        // The order goes to the outside pay page, which this server never hears back from.
                        JObject o = new JObject();
                        o["url"] = "order" + a.Id + "_" + a.PayRequests.Count;
                        s.Send(Message_First_CMD.CMD_DEP_GOT_SIGN_REP, o.ToString(Formatting.None));
                    }
                    return true;
                case Message_First_CMD.CMD_DEP_GOT_CALL_SERVER_REQ:
                case Message_First_CMD.CMD_apple_receipt_REQ:
                case Message_First_CMD.CMD_apple_receipt2_REQ:
                    a.PayRequests.Add(cmd.ToString());
                    s.Send(Message_First_CMD.CMD_DEP_GOT_SIGN_FAILED_REP, FishRoom.Ok(false, "订单未支付"));
                    return true;

                case Message_First_CMD.CMD_REALNAME_VERIFY_REQ:
                    {
                        var req = Wire.Read<Demo.RealNameVerify.RealNameVerifyReq>(body);
                        if (req.type == 2)
                        {
                            string name = (req.realName ?? string.Empty).Trim(), card = (req.idCardNo ?? string.Empty).Trim();
                            // the window's own checks (RealNameVerify/CompeleteUserInfo.cs:55-69)
                            if (name.Length >= 2 && name.Length <= 8 && Demo.Lib.CalcUtil.CheckIDCard18(card))
                            {
                                a.RealName = name;
                                a.IdCard = card;
                                a.RealNameState = 2;
                            }
                        }
                        s.Send(Message_First_CMD.CMD_REALNAME_VERIFY_REP, a.RealNameState);
                    }
                    return true;
                case Message_First_CMD.CMD_VIP_DAYFREEGOLD_REQ:
                    {
                        // VIP players short of gold are topped up once a day; otherwise no answer.
                        long top = server.Content.vipFreeGold;
                        bool today = a.LastVipFreeGoldTicks != 0 && new DateTime(a.LastVipFreeGoldTicks).Date == DateTime.Now.Date;
                        if (a.VipLevel >= 1 && a.Gold < top && !today)
                        {
                            a.Gold = top;
                            a.LastVipFreeGoldTicks = DateTime.Now.Ticks;
                            s.Send(Message_First_CMD.CMD_VIP_DAYFREEGOLD_REP, (int)top);
                            s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
                        }
                    }
                    return true;
                case Message_First_CMD.CMD_SHARE_STATUS_REQ:
                    s.Send(Message_First_CMD.CMD_SHARE_STATUS_REP, new ShareStatus { canShare = server.Content.shareOpen });
                    return true;
                case Message_First_CMD.CMD_TASK_CONFIG_FINISHALL_REQ:
                    s.SendList(Message_First_CMD.CMD_TASK_CONFIG_FINISHALL_REP, Demo.Lib.ArrayUtil.GetItemList(server.Content.finishAllReward));
                    return true;

                // ------------------------------------------------ cannon multiples
                case Message_First_CMD.CMD_GET_MULTIPLECONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_GET_MULTIPLECONFIG_REP, MultipleConfig(server));
                    return true;
                case Message_First_CMD.CMD_GET_USERMULTIPLE_REQ:
                    s.Send(Message_First_CMD.CMD_GET_USERMULTIPLE_REP, a.MaxMultiple);
                    return true;
                case Message_First_CMD.CMD_GET_USERCANNON_REQ:
                    s.SendList(Message_First_CMD.CMD_GET_USERCANNON_REP, OwnedCannons(a));
                    return true;
                case Message_First_CMD.CMD_GET_CANNONCONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_GET_CANNONCONFIG_REP, CannonConfig(server));
                    return true;
                case Message_First_CMD.CMD_GET_CANNONSKIN_CONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_GET_CANNONSKIN_CONFIG_REP, server.Content.skins ?? new List<CannonSkinConfig>());
                    return true;
                case Message_First_CMD.CMD_BUY_NOLIMITCANNON_REQ:
                    BuyCannon(s, body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0);
                    return true;
                case Message_First_CMD.CMD_BUY_CANNONMULTIPLE_REQ:
                    {
                        // Unlocks the next multiple for its diamonds and pays its reward gold.
                        CannonMultipleConfig cur = MultipleConfig(server).FirstOrDefault(c => c.Multiple == a.MaxMultiple);
                        ResultResponseWithInt rep = new ResultResponseWithInt();
                        CannonMultipleConfig next = MultipleConfig(server).FirstOrDefault(c => c.Multiple == cur.Next);
                        long cost = UnlockCost(next.Multiple);
                        if (cur.Multiple == 0 || cur.Next == cur.Multiple) { rep.isSuccessed = false; rep.reason = "已是最高炮倍"; rep.value = a.MaxMultiple; }
                        else if (a.Diamond < cost) { rep.isSuccessed = false; rep.reason = "钻石不足"; rep.value = a.MaxMultiple; }
                        else
                        {
                            a.Diamond -= cost;
                            a.MaxMultiple = next.Multiple;
                            a.Gold += next.RewardGold;
                            rep.isSuccessed = true;
                            rep.reason = "解锁成功";
                            rep.value = a.MaxMultiple;
                        }
                        s.Send(Message_First_CMD.CMD_BUY_CANNONMULTIPLE_REP, rep);
                        s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
                        TellRoom(s);
                    }
                    return true;

                // ------------------------------------------------ mini-game downloads and limits
                case Message_First_CMD.CMD_ASSETBUNDLEVERSIONINFO_REQ:
                    {
                        List<AssetBundleVersionInfo> list = new List<AssetBundleVersionInfo>();
                        foreach (GameType t in new[] { GameType.PaTa, GameType.LongGong_JinBi, GameType.LongGong_DaoJu })
                        {
                            list.Add(new AssetBundleVersionInfo
                            {
                                name = t.ToString(), downloadUrl = server.WebServiceRoot + "/ab/" + t + ".unity3d",
                                assetName = t.ToString(), version = 1, clientVersion = 1,
                            });
                        }
                        s.SendList(Message_First_CMD.CMD_ASSETBUNDLEVERSIONINFO_REP, list);
                    }
                    return true;
                case Message_First_CMD.CMD_LONGGONG_CONGIF_REQ:
                    {
                        byte[] two = new byte[8];
                        BitConverter.GetBytes(a.LongGongUsed((int)GameType.LongGong_JinBi)).CopyTo(two, 0);
                        BitConverter.GetBytes(a.LongGongUsed((int)GameType.LongGong_DaoJu)).CopyTo(two, 4);
                        s.Send(Message_First_CMD.CMD_LONGGONG_CONGIF_REP, two);
                    }
                    return true;

                // ------------------------------------------------ mail
                case Message_First_CMD.CMD_MAIL_GOTALL_REQ:
                    SendMails(s);
                    return true;
                case Message_First_CMD.CMD_MAIL_READED_REQ:
                    {
                        long id = body.Length >= 8 ? BitConverter.ToInt64(body, 0) : body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        Mail m = a.Mails.FirstOrDefault(x => x.Id == id);
                        if (m != null) m.Read = true;
                    }
                    return true;
                case Message_First_CMD.CMD_MAIL_DELETE_ONE_REQ:
                    {
                        int id = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        a.Mails.RemoveAll(x => x.Id == id);
                    }
                    return true;
                case Message_First_CMD.CMD_MAIL_GETITEM_REQ:
                    {
                        int id = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        List<Mail> take = a.Mails.Where(x => (id == 0 || x.Id == id) && !x.Received && !string.IsNullOrEmpty(x.Items)).ToList();
                        GetMailRep rep = new GetMailRep();
                        rep.id = id;
                        if (take.Count == 0)
                        {
                            rep.result = false;
                            rep.reason = "没有可领取的附件";
                        }
                        else
                        {
                            foreach (Mail m in take)
                            {
                                a.AddReward(m.Items);
                                m.Received = true;
                                m.Read = true;
                            }
                            rep.result = true;
                            rep.reason = "领取成功";
                        }
                        s.Send(Message_First_CMD.CMD_MAIL_GETITEM_REP, rep);
                        SendMails(s);
                        SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ friends
                case Message_First_CMD.CMD_FRIENDS_LIST_REQ:
                    s.SendList(Message_First_CMD.CMD_FRIENDS_LIST_REP, a.Friends.Select(id => Friend(server, id)).Where(f => f.UserId != 0));
                    return true;
                case Message_First_CMD.CMD_FRIENDS_APPLY_LIST_REQ:
                    s.SendList(Message_First_CMD.CMD_FRIENDS_APPLY_LIST_REP, a.FriendApplies.Select(id => Friend(server, id)).Where(f => f.UserId != 0));
                    return true;
                case Message_First_CMD.CMD_FRIENDS_BLACK_LIST_REQ:
                    s.SendList(Message_First_CMD.CMD_FRIENDS_BLACK_LIST_REP, a.Blacklist.Select(id => Friend(server, id)).Where(f => f.UserId != 0));
                    return true;
                case Message_First_CMD.CMD_FRIENDS_ACTION_REQ:
                    FriendAction(s, Wire.Read<FriendsAction>(body));
                    return true;

                // ------------------------------------------------ chat
                case Message_First_CMD.CMD_CHAT_SCENE_REQ:
                    SceneChatReq(s, Wire.Read<SceneChat>(body));
                    return true;
                case Message_First_CMD.CMD_CHAT_PERSONAL_REQ:
                    PersonalChat(s, Wire.Read<PerSonalChat>(body));
                    return true;
                case Message_First_CMD.CMD_CUSTOMER_SERVICE_CHATLIST_REQ:
                    s.SendList(Message_First_CMD.CMD_CUSTOMER_SERVICE_CHATLIST_REP, a.ServiceChat);
                    return true;
                case Message_First_CMD.CMD_CUSTOMER_SERVICE_CHAT_REQ:
                    {
                        UserChat_Rep msg = Wire.Read<UserChat_Rep>(body);
                        msg.userid = a.Id;
                        msg.createTime = DateTimeOffset.Now.ToUnixTimeSeconds();
                        a.ServiceChat.Add(msg);
                        // The service desk answers at once.
                        UserChat_Rep back = new UserChat_Rep();
                        back.userid = 0;
                        back.createTime = msg.createTime;
                        back.chatMsg = server.Content.serviceAnswer;
                        a.ServiceChat.Add(back);
                        s.Send(Message_First_CMD.CMD_BACKSTAGE_SERVICE_CHAT_REP, back);
                    }
                    return true;
                case Message_First_CMD.CMD_UPDATE_CUSTOMER_SERVICE_CHAT_REQ:
                    return true;

                // ------------------------------------------------ daily tasks
                case Message_First_CMD.CMD_DAILYTASK_LIST_REQ:
                    s.SendList(Message_First_CMD.CMD_DAILYTASK_LIST_REP, server.Content.dailyTasks.Select(t => new DailyTaskConfigList
                    {
                        // requirNum -1 marks a claimed task (Model/TaskModel.cs, Window_TaskItem.SetTaskJinDuNum)
                        taskId = t.taskId, requirNum = a.TaskRewarded.Contains(t.taskId) ? -1 : t.requirNum, completeNum = Math.Min(t.requirNum, a.Progress(t.taskType)),
                        taskType = t.taskType, huoyueNum = t.huoyue, reward = t.reward, taskName = t.description,
                    }));
                    return true;
                case Message_First_CMD.CMD_TASK_LIST_DAILY_REQ:
                    // The older daily task list: the same tasks.
                    s.SendList(Message_First_CMD.CMD_TASK_LIST_DAILY_REP, server.Content.dailyTasks.Select(t => new DailyTaskConfig
                    {
                        taskId = t.taskId, requirNum = t.requirNum, completeNum = Math.Min(t.requirNum, a.Progress(t.taskType)),
                        taskType = t.taskType, cannonMultiple = 0, reward = t.reward,
                    }));
                    return true;
                case Message_First_CMD.CMD_TASK_REWARD_DAILY_REQ:
                    {
                        int taskType = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        DailyTaskEntry t = server.Content.dailyTasks.FirstOrDefault(x => x.taskType == taskType);
                        NewPlayerTaskReward rep = new NewPlayerTaskReward();
                        rep.taskId = t != null ? t.taskId : 0;
                        rep.result = ClaimDailyTask(a, t, out rep.reason);
                        s.Send(Message_First_CMD.CMD_TASK_REWARD_DAILY_REP, rep);
                        if (rep.result) SendPurse(s);
                    }
                    return true;
                case Message_First_CMD.CMD_DAILYTASK_HUOYUE_LIST_REQ:
                    s.SendList(Message_First_CMD.CMD_DAILYTASK_HUOYUE_LIST_REP, server.Content.huoyueBoxes.Select(b => new DailyTaskHuoyueConfig
                    {
                        huoyueType = b.huoyueType, requirNum = b.requirNum, curNum = Huoyue(server, a),
                        alreadyGet = a.HuoyueRewarded.Contains(b.requirNum), reward = b.reward,
                    }));
                    return true;
                case Message_First_CMD.CMD_DAILYTASK_GETREWARD_REQ:
                    {
                        DailyTaskGetRewardRep req = Wire.Read<DailyTaskGetRewardRep>(body);
                        DailyTaskEntry t = server.Content.dailyTasks.FirstOrDefault(x => x.taskId == req.taskId);
                        DailyTaskGetRewardRep rep = new DailyTaskGetRewardRep();
                        rep.taskId = req.taskId;
                        rep.isSuccess = ClaimDailyTask(a, t, out rep.reason);
                        s.Send(Message_First_CMD.CMD_DAILYTASK_GETREWARD_REP, rep);
                        if (rep.isSuccess) SendPurse(s);
                    }
                    return true;
                case Message_First_CMD.CMD_DAILYTASK_HUOYUE_GETREWARD_REQ:
                    {
                        DailyTaskGetHuoyueReward req = Wire.Read<DailyTaskGetHuoyueReward>(body);
                        HuoyueBoxEntry b = server.Content.huoyueBoxes.FirstOrDefault(x => x.huoyueType == req.huoyueType && x.requirNum == req.huoyueduNum)
                            ?? server.Content.huoyueBoxes.FirstOrDefault(x => x.requirNum == req.huoyueduNum);
                        DailyTaskGetHuoyueReward rep = req;
                        if (b == null) { rep.isSuccess = false; rep.reason = "宝箱不存在"; }
                        else if (a.HuoyueRewarded.Contains(b.requirNum)) { rep.isSuccess = false; rep.reason = "已领取"; }
                        else if (Huoyue(server, a) < b.requirNum) { rep.isSuccess = false; rep.reason = "活跃度不足"; }
                        else
                        {
                            a.HuoyueRewarded.Add(b.requirNum);
                            a.AddReward(b.reward);
                            rep.isSuccess = true;
                            rep.reason = b.reward;
                        }
                        s.Send(Message_First_CMD.CMD_DAILYTASK_HUOYUE_GETREWARD_REP, rep);
                        if (rep.isSuccess) SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ new-player bounty
                case Message_First_CMD.CMD_NEWPLAYERTASK_GETNEXT_REQ:
                    {
                        List<NewbieTaskEntry> tasks = server.Content.newbieTasks ?? new List<NewbieTaskEntry>();
                        NewPlayerTaskConfig2 t = new NewPlayerTaskConfig2();
                        if (a.NewbieTaskIndex < tasks.Count)
                        {
                            NewbieTaskEntry e = tasks[a.NewbieTaskIndex];
                            t.taskId = e.taskId; t.taskType = e.taskType; t.requirNum = e.requirNum; t.needBullet = e.needBullet;
                            t.limitTime = e.limitTime; t.taskName = e.taskName; t.reward = e.reward;
                            a.NewbieCatchMark = a.CatchCount;
                            a.NewbieGoldCatchMark = a.GoldCatchCount;
                        }
                        s.Send(Message_First_CMD.CMD_NEWPLAYERTASK_GETNEXT_REP, t);
                    }
                    return true;
                case Message_First_CMD.CMD_NEWPLAYERTASK_GETREWARD_REQ:
                    {
                        int taskId = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        List<NewbieTaskEntry> tasks = server.Content.newbieTasks ?? new List<NewbieTaskEntry>();
                        NewbieTaskEntry e = a.NewbieTaskIndex < tasks.Count ? tasks[a.NewbieTaskIndex] : null;
                        ResultResponse rep;
                        if (taskId == 0 || e == null || e.taskId != taskId) rep = FishRoom.Ok(false, "任务失败");
                        else
                        {
                            int done = e.taskType == 1 ? a.CatchCount - a.NewbieCatchMark
                                : e.taskType == 2 ? a.GoldCatchCount - a.NewbieGoldCatchMark
                                : e.taskType == 3 ? a.MaxMultiple : e.requirNum;
                            if (done < e.requirNum) rep = FishRoom.Ok(false, "任务未完成");
                            else
                            {
                                a.AddReward(e.reward);
                                a.NewbieTaskIndex++;
                                rep = FishRoom.Ok(true, e.reward);
                                rep.reasonCode = e.taskId;
                            }
                        }
                        s.Send(Message_First_CMD.CMD_NEWPLAYERTASK_GETREWARD_REP, rep);
                        if (rep.isSuccessed) SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ sign-in
                case Message_First_CMD.CMD_SIGNUP_CONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_SIGNUP_CONFIG_REP, server.Content.signIn.Select(x => new LeiJiSignUpConfig { days = x.days, reward = x.reward }));
                    return true;
                case Message_First_CMD.CMD_SIGNUP_USERSIGN_REQ:
                    {
                        bool today = a.LastSignTicks != 0 && new DateTime(a.LastSignTicks).Date == DateTime.Now.Date;
                        ResultResponse rep;
                        if (today)
                        {
                            rep = FishRoom.Ok(false, "今天已经签到过了");
                        }
                        else
                        {
                            a.SignDays++;
                            a.LastSignTicks = DateTime.Now.Ticks;
                            // The n-th signed day gives signInRewards[n - 1], the last one from then on.
                            string[] rewards = server.Content.signInRewards;
                            string reward = rewards[Math.Min(rewards.Length, a.SignDays) - 1];
                            a.AddReward(reward);
                            rep = FishRoom.Ok(true, reward);
                            rep.reasonCode = a.SignDays;
                        }
                        s.Send(Message_First_CMD.CMD_SIGNUP_USERSIGN_REP, rep);
                        s.Send(Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP, Hall.SignDetail(a));
                        if (rep.isSuccessed) SendPurse(s);
                    }
                    return true;
                case Message_First_CMD.CMD_SIGNUP_LEIJIREWARD_REQ:
                    {
                        int days = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        SignInEntry e = server.Content.signIn.FirstOrDefault(x => x.days == days);
                        if (e != null && a.SignDays >= days && !a.LeiJiTaken.Contains(days))
                        {
                            a.LeiJiTaken.Add(days);
                            a.AddReward(e.reward);
                            SendPurse(s);
                        }
                        s.Send(Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP, Hall.SignDetail(a));
                    }
                    return true;

                // ------------------------------------------------ activities
                case Message_First_CMD.CMD_ACTIVITY_AVAILABLE_LIST_REQ:
                    foreach (JObject act in server.Content.activities)
                    {
                        s.Send(Message_First_CMD.CMD_ACTIVITY_AVAILABLE_LIST_REP, ActivityJson(act).ToString(Formatting.None));
                    }
                    return true;
                case Message_First_CMD.CMD_ACTIVITY_USERINFO_REQ:
                    {
                        ActivityInfo req = Wire.Read<ActivityInfo>(body);
                        JObject act = server.Content.activities.FirstOrDefault(x => (int)x["id"] == req.activityId);
                        if (act != null) s.Send(Message_First_CMD.CMD_ACTIVITY_USERINFO_REP, ActivityUser(a, act).ToString(Formatting.None));
                    }
                    return true;
                case Message_First_CMD.CMD_ACTIVITY_USER_OPERATION_REQ:
                    ActivityOperation(s, Wire.Read<ActivityUserOperation>(body));
                    return true;
                case Message_First_CMD.CMD_FESTIVAL_STATUS_REQ:
                    s.Send(Message_First_CMD.CMD_FESTIVAL_STATUS_REP, server.Content.activities.Count > 0 ? 1 : 0);
                    return true;
            }
            return false;
        }

        // ------------------------------------------------------------ helpers

        public static long UnlockCost(int multiple)
        {
            return Math.Max(1, multiple / 10);
        }

        /// <summary>
        /// The multiples of the content file as a chain (Pre / Next; the top one is its own Next),
        /// each unlocked for UnlockCost diamonds and paying 10x its multiple in gold.
        /// </summary>
        public static List<CannonMultipleConfig> MultipleConfig(GameServer server)
        {
            int[] m = server.Content.cannonMultiples;
            List<CannonMultipleConfig> list = new List<CannonMultipleConfig>();
            for (int i = 0; i < m.Length; i++)
            {
                CannonMultipleConfig c = new CannonMultipleConfig();
                c.Multiple = m[i];
                c.Pre = m[Math.Max(0, i - 1)];
                c.Next = m[Math.Min(m.Length - 1, i + 1)];
                c.RewardGold = m[i] * 10L;
                c.NeedCaiLiao = "3:" + UnlockCost(m[i]);
                list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// Self info and bag after the purse changed.
        /// </summary>
        public static void SendPurse(Session s)
        {
            s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(s.Account));
            s.SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Hall.Bag(s.Account));
            TellRoom(s);
        }

        private static void MallBuy(Session s, MallBuyReq req)
        {
            Account a = s.Account;
            GoodsEntry g = s.Server.Content.goods.FirstOrDefault(x => x.goodsId == req.goodsId);
            int count = Math.Max(1, req.count);
            string why = null;
            // exchange goods are paid with the item whose id is costType (Window_ExchangePanel.OnBuy)
            GoodsEntry ex = g == null ? s.Server.Content.exchangeGoods.FirstOrDefault(x => x.goodsId == req.goodsId) : null;
            if (ex != null)
            {
                long need = ex.costNum * count;
                if ((ex.costType == 1 ? a.Gold : Have(a, ex.costType + ":0")) < need)
                {
                    s.Send(Message_First_CMD.CMD_MALL_BUY_REP, FishRoom.Ok(false, "兑换所需不足"));
                    return;
                }
                a.AddItem(ex.costType, -need);
                a.AddItem(ex.itemId, ex.itemNum * count);
                ResultResponse done = FishRoom.Ok(true, "兑换成功");
                done.reasonCode = ex.goodsId;
                s.Send(Message_First_CMD.CMD_MALL_BUY_REP, done);
                SendPurse(s);
                return;
            }
            if (g == null) why = "商品不存在";
            else if (g.costType == CostDiamond && a.Diamond < g.costNum * count) why = "钻石不足";
            else if (g.costType == CostGold && a.Gold < g.costNum * count) why = "金币不足";
            else if (g.costType != CostDiamond && g.costType != CostGold) why = "该商品需要充值购买";
            if (why != null)
            {
                s.Send(Message_First_CMD.CMD_MALL_BUY_REP, FishRoom.Ok(false, why));
                return;
            }
            if (g.costType == CostDiamond) a.Diamond -= g.costNum * count;
            else a.Gold -= g.costNum * count;
            a.AddItem(g.itemId, g.itemNum * count);
            // coin goods: the first purchase of each pays double, VIPs their level's chargeRate on
            // top (Window_Mall.showYuanBaoList)
            if (g.mallType == 12 || g.mallType == 25)
            {
                if (a.MallDoubled.Add(g.goodsId)) a.AddItem(g.itemId, g.itemNum);
                VipEntry v = s.Server.Content.vip.FirstOrDefault(x => x.vipLevel == a.VipLevel);
                if (a.VipLevel > 0 && v != null) a.AddItem(g.itemId, (long)(g.itemNum * count * (double)v.chargeRate));
            }
            ResultResponse ok = FishRoom.Ok(true, "购买成功");
            ok.reasonCode = g.goodsId;
            s.Send(Message_First_CMD.CMD_MALL_BUY_REP, ok);
            SendPurse(s);
        }

        public static void SendMails(Session s)
        {
            List<MailList> list = new List<MailList>();
            foreach (Mail m in s.Account.Mails)
            {
                MailList ml = new MailList();
                ml.type = m.Type;
                ml.ID = m.Id;
                ml.createTime = m.CreateTicks;
                ml.userRead = m.Read;
                ml.userReceived = m.Received;
                ml.itemList = m.Items;
                ml.title = m.Title;
                ml.contentText = m.Text;
                list.Add(ml);
            }
            s.SendList(Message_First_CMD.CMD_MAIL_NEWMAIL_REP, list);
        }

        public static FriendsCommonStruct Friend(GameServer server, uint id)
        {
            FriendsCommonStruct f = new FriendsCommonStruct();
            Account o = server.FindAccount(id);
            if (o == null) return f;
            Session os = server.SessionOf(id);
            f.UserId = o.Id;
            f.nick = o.Nick;
            f.exp = o.Exp;
            f.headImg = o.Avatar;
            f.vipLevel = o.VipLevel;
            f.titleId = o.TitleId;
            f.onlineStatus = os == null ? 0 : os.Game != null ? 2 : 1;
            return f;
        }

        private static FriendsAnswer Answer(FriendsAnswer.Type type, GameServer server, Account about)
        {
            FriendsAnswer ans = new FriendsAnswer();
            ans.answerType = (byte)type;
            ans.Friends = Friend(server, about.Id);
            return ans;
        }

        private static void Tell(GameServer server, uint userId, FriendsAnswer.Type type, Account about)
        {
            Session t = server.SessionOf(userId);
            if (t != null) t.Send(Message_First_CMD.CMD_FRIENDS_ANSWER_REPOTR, Answer(type, server, about));
        }

        /// <summary>
        /// actionType 1 ask to add, 2 delete, 3 agree, 4 refuse, 5 blacklist, 6 take off the blacklist.
        /// </summary>
        private static void FriendAction(Session s, FriendsAction req)
        {
            GameServer server = s.Server;
            Account a = s.Account;
            Account t = server.FindAccount(req.targetUserId);
            FriendsAction rep = req;
            rep.isSuccessed = false;
            string msg = null;
            if (t == null || t.Id == a.Id) msg = "用户不存在";
            else
            {
                switch (req.actionType)
                {
                    case 1:
                        if (a.Friends.Contains(t.Id)) msg = "已经是好友了";
                        else if (t.Blacklist.Contains(a.Id)) msg = "对方拒绝接收您的申请";
                        else
                        {
                            t.FriendApplies.Add(a.Id);
                            Tell(server, t.Id, FriendsAnswer.Type.ADD_FRIENDS, a);
                            msg = "好友申请已发送";
                            rep.isSuccessed = true;
                        }
                        break;
                    case 2:
                        a.Friends.Remove(t.Id);
                        t.Friends.Remove(a.Id);
                        Tell(server, t.Id, FriendsAnswer.Type.DEL_FRIENDS, a);
                        msg = "已删除好友";
                        rep.isSuccessed = true;
                        break;
                    case 3:
                        if (!a.FriendApplies.Remove(t.Id)) msg = "对方没有申请";
                        else
                        {
                            a.Friends.Add(t.Id);
                            t.Friends.Add(a.Id);
                            Tell(server, t.Id, FriendsAnswer.Type.BE_AGREED, a);
                            msg = "已添加好友";
                            rep.isSuccessed = true;
                        }
                        break;
                    case 4:
                        a.FriendApplies.Remove(t.Id);
                        Tell(server, t.Id, FriendsAnswer.Type.BE_REFUSED, a);
                        msg = "已拒绝";
                        rep.isSuccessed = true;
                        break;
                    case 5:
                        a.Friends.Remove(t.Id);
                        t.Friends.Remove(a.Id);
                        a.FriendApplies.Remove(t.Id);
                        a.Blacklist.Add(t.Id);
                        Tell(server, t.Id, FriendsAnswer.Type.BE_BLACKLISTED, a);
                        msg = "已移入黑名单";
                        rep.isSuccessed = true;
                        break;
                    case 6:
                        a.Blacklist.Remove(t.Id);
                        msg = "已移出黑名单";
                        rep.isSuccessed = true;
                        break;
                    default:
                        msg = "未知操作";
                        break;
                }
            }
            rep.msg = msg;
            if (t != null)
            {
                FriendsCommonStruct f = Friend(server, t.Id);
                rep.targetNick = t.Nick;
                rep.exp = f.exp;
                rep.headImg = f.headImg;
                rep.vipLevel = f.vipLevel;
                rep.titleId = f.titleId;
                rep.onlineStatus = f.onlineStatus;
            }
            s.Send(Message_First_CMD.CMD_FRIENDS_ACTION_REP, rep);
        }

        private static void SceneChatReq(Session s, SceneChat req)
        {
            GameServer server = s.Server;
            Account a = s.Account;
            int cost = 0;
            if (req.sceneType == (int)ChatScene_Sticky.Type.GLOBAL)
            {
                // The common config's price of a world message for this VIP level, in diamonds.
                JToken need = server.Content.commonConfig.SelectToken("data.globalChat.vip" + a.VipLevel + ".needZuanshi");
                cost = need != null ? (int)need : 0;
            }
            if (string.IsNullOrWhiteSpace(req.chatMsg))
            {
                s.Send(Message_First_CMD.CMD_CHAT_SCENE_REP, FishRoom.Ok(false, "消息不能为空"));
                return;
            }
            if (a.Diamond < cost)
            {
                s.Send(Message_First_CMD.CMD_CHAT_SCENE_REP, FishRoom.Ok(false, "钻石不足"));
                return;
            }
            a.Diamond -= cost;
            s.Send(Message_First_CMD.CMD_CHAT_SCENE_REP, FishRoom.Ok(true, string.Empty));
            SceneChat_Rep b = new SceneChat_Rep();
            b.sceneType = req.sceneType;
            b.startUserId = a.Id;
            b.startVipLevel = a.VipLevel;
            b.startHeadImg = a.Avatar;
            b.startNick = a.Nick;
            b.chatMsg = req.chatMsg;
            foreach (Session p in server.Sessions.ToList())
            {
                if (p.Account == null || p.Account.Blacklist.Contains(a.Id)) continue;
                // Room chat reaches the players of the same room (or the same game / the hall).
                if (req.sceneType != (int)ChatScene_Sticky.Type.GLOBAL)
                {
                    bool same = s.Room != null ? p.Room == s.Room : (p.Game == null ? s.Game == null : s.Game != null && p.Game.gameId == s.Game.gameId);
                    if (!same) continue;
                }
                p.Send(Message_First_CMD.CMD_CHAT_MSG_BROAD, b);
            }
            if (cost > 0) s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
        }

        private static void PersonalChat(Session s, PerSonalChat req)
        {
            GameServer server = s.Server;
            Account a = s.Account;
            PerSonalChat_Rep rep = new PerSonalChat_Rep();
            rep.createTime = DateTimeOffset.Now.ToUnixTimeSeconds();
            rep.startUserId = a.Id;
            rep.targetUserId = req.userId;
            rep.chatMsg = req.chatMsg;
            Session t = server.SessionOf(req.userId);
            Account ta = server.FindAccount(req.userId);
            if (ta == null || !a.Friends.Contains(req.userId)) rep.reason = "对方不是您的好友";
            else if (ta.Blacklist.Contains(a.Id)) rep.reason = "对方拒绝接收消息";
            else if (t == null) rep.reason = "对方不在线";
            rep.isSendOut = rep.reason == null;
            if (rep.reason == null) rep.reason = string.Empty;
            s.Send(Message_First_CMD.CMD_CHAT_PERSONAL_REP, rep);
            if (rep.isSendOut) t.Send(Message_First_CMD.CMD_CHAT_PERSONAL_REP, rep);
        }

        /// <summary>
        /// Pays a finished daily task once: true with the reward string as reason, else false with why not.
        /// </summary>
        private static bool ClaimDailyTask(Account a, DailyTaskEntry t, out string reason)
        {
            if (t == null) { reason = "任务不存在"; return false; }
            if (a.TaskRewarded.Contains(t.taskId)) { reason = "已领取"; return false; }
            if (a.Progress(t.taskType) < t.requirNum) { reason = "任务未完成"; return false; }
            a.TaskRewarded.Add(t.taskId);
            a.AddReward(t.reward);
            reason = t.reward;
            return true;
        }

        /// <summary>
        /// Activity points: the sum of the huoyue of claimed daily tasks (the client adds a task's
        /// points when its claim succeeds, TaskModel.OnDailyTaskGetReward).
        /// </summary>
        public static int Huoyue(GameServer server, Account a)
        {
            a.EnsureToday();
            return server.Content.dailyTasks.Where(t => a.TaskRewarded.Contains(t.taskId)).Sum(t => t.huoyue);
        }

        // ------------------------------------------------------------ activities

        private static JObject ActivityJson(JObject act)
        {
            JObject o = (JObject)act.DeepClone();
            if (o["startTime"] == null) o["startTime"] = DateTime.Now.Date.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
            if (o["endTime"] == null) o["endTime"] = DateTime.Now.Date.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss");
            return o;
        }

        /// <summary>
        /// Progress of an activity: fish of its target types caught (KillFish), days since the
        /// account was made (LoginReward), money paid (TotalRecharge: nothing is ever paid here),
        /// skills used (UseSKill).
        /// </summary>
        public static int ActivityProgress(Account a, JObject act)
        {
            int type = (int)act["activityType"];
            if (type == 1)
            {
                JObject cfg = JObject.Parse((string)act["config"]);
                int n = 0;
                foreach (string t in ((string)cfg["targetFishId"]).Split('|'))
                {
                    int ft, have;
                    if (int.TryParse(t, out ft) && a.Caught.TryGetValue(ft, out have)) n += have;
                }
                return n;
            }
            if (type == 3) return (int)(DateTime.Now.Date - new DateTime(a.CreateTicks).Date).TotalDays + 1;
            // RushDaJiang: the best big prize score; Lottery: fish caught (its tasks)
            if (type == 13) return a.BigRaceBest;
            if (type == 11) return a.CatchCount;
            if (type == 5) return a.SkillUses;
            return 0;
        }

        /// <summary>
        /// The keys of an activity's rewards or goods the account has taken (kept as "k1|k2|...").
        /// </summary>
        static List<string> Taken(Account a, int activityId)
        {
            string taken;
            a.ActivityRewardsTaken.TryGetValue(activityId, out taken);
            return string.IsNullOrEmpty(taken) ? new List<string>() : taken.Split('|').ToList();
        }

        private static Dictionary<int, string> ActivityRewards(JObject act)
        {
            Dictionary<int, string> map = new Dictionary<int, string>();
            JToken cfg = JToken.Parse((string)act["config"]);
            JArray arr = cfg is JArray ? (JArray)cfg : cfg["config"] as JArray;
            if (arr == null) return map;
            foreach (JToken c in arr)
            {
                JToken key = c["requirNum"] ?? c["requirDay"];
                if (key != null) map[(int)key] = (string)c["rewardList"];
            }
            return map;
        }

        private static JObject ActivityUser(Account a, JObject act)
        {
            JObject own = ActivityUserOf(a, act);
            if (own != null) return own;
            int id = (int)act["id"];
            JObject o = new JObject();
            o["id"] = id;
            o["activityType"] = act["activityType"];
            string taken;
            a.ActivityRewardsTaken.TryGetValue(id, out taken);
            int progress = ActivityProgress(a, act);
            if ((int)act["activityType"] == 3) o["curDay"] = progress;
            else o["targetNum"] = progress;
            o["rewardGetStatus"] = taken ?? string.Empty;
            return o;
        }

        private static void ActivityOperation(Session s, ActivityUserOperation req)
        {
            GameServer server = s.Server;
            Account a = s.Account;
            JObject act = server.Content.activities.FirstOrDefault(x => (int)x["id"] == req.activityId);
            JObject o = new JObject();
            o["activityId"] = req.activityId;
            o["activityType"] = req.activityType;
            o["operationType"] = req.operationType;
            int key;
            int.TryParse(req.otherRequir, out key);
            o["rewardId"] = key;
            string reason = null;
            string reward = null;
            if (act != null && ActivityOperationOf(s, act, req, o)) return;
            if (act == null) reason = "活动不存在";
            else if (req.operationType != 1) reason = "不支持的操作";
            else
            {
                Dictionary<int, string> rewards = ActivityRewards(act);
                List<string> got = Taken(a, req.activityId);
                if (!rewards.TryGetValue(key, out reward)) reason = "奖励不存在";
                else if (got.Contains(key.ToString())) reason = "已领取";
                else if (ActivityProgress(a, act) < key) reason = "未达到领取条件";
                else
                {
                    got.Add(key.ToString());
                    a.ActivityRewardsTaken[req.activityId] = string.Join("|", got);
                    a.AddReward(reward);
                }
            }
            o["isSuccess"] = reason == null ? 1 : 0;
            o["reason"] = reason ?? reward;
            s.Send(Message_First_CMD.CMD_ACTIVITY_USER_OPERATION_REP, o.ToString(Formatting.None));
            if (reason == null)
            {
                s.Send(Message_First_CMD.CMD_ACTIVITY_USERINFO_REP, ActivityUser(a, act).ToString(Formatting.None));
                SendPurse(s);
            }
        }
    }
}
