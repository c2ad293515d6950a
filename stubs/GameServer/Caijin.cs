// Game server stand-in: the bonus-fish draw (the jackpot: JiangJinYuButton, Window_JiangJinYuPanel,
// ChouJiangZhong). In classic rooms each catch of a bonus fish (one the client names "奖金...",
// FishBase.FishNameMap) counts one and pools its catch gold on the account (CaijinUserInfo). A draw
// of a tier (CaijinConfig) needs the tier's fish count and pool gold, spends them, pays one of the
// tier's prizes (CaijinDetail) picked at random, and shows it to the others at the table (260).
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.Network;

namespace GameServerStandIn
{
    /// <summary>
    /// content.json "caijin": the tiers, their prizes, and how long the others see the draw going
    /// before its prize (260 delaySeconds, ChouJiangZhong.close).
    /// </summary>
    public class CaijinContent
    {
        public List<CaijinConfig> configs;
        public List<CaijinDetail> details;
        public int delaySeconds;
    }

    public static class Caijin
    {
        /// <summary>
        /// True when cmd was answered here (called by Features.Handle).
        /// </summary>
        public static bool Handle(Session s, Message_First_CMD cmd, byte[] body)
        {
            CaijinContent c = s.Server.Content.caijin;
            switch (cmd)
            {
                case Message_First_CMD.CMD_CAIJIN_CONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_CAIJIN_CONFIG_REP, c.configs);
                    return true;
                case Message_First_CMD.CMD_CAIJIN_DETAIL_REQ:
                    s.SendList(Message_First_CMD.CMD_CAIJIN_DETAIL_REP, c.details);
                    return true;
                case Message_First_CMD.CMD_CAIJIN_USERINFO_REQ:
                    s.Send(Message_First_CMD.CMD_CAIJIN_USERINFO_REP, Info(s));
                    return true;
                case Message_First_CMD.CMD_CAIJIN_CHOUJIANG_REQ:
                    Draw(s, body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The count the button and the window fill up to (CaijinUserInfo.needCaijinFishNum,
        /// JiangJinYuConfig.isJiangJinYuFull): the lowest tier's.
        /// </summary>
        private static CaijinUserInfo Info(Session s)
        {
            CaijinUserInfo u = new CaijinUserInfo();
            u.CaijinFishGold = s.Account.CaijinFishGold;
            u.curCaijinFishNum = s.Account.CaijinFishNum;
            u.needCaijinFishNum = s.Server.Content.caijin.configs.Min(x => x.needCaijinFishNum);
            return u;
        }

        /// <summary>
        /// Sitting at a table: the tiers (the client asks for the prizes on them), which another
        /// player's draw looks its prize up in (ChouJiangZhong.Start), and the user's count, which
        /// the room's button shows (JiangJinYuButton.Update).
        /// </summary>
        public static void Enter(Session s)
        {
            s.SendList(Message_First_CMD.CMD_CAIJIN_CONFIG_REP, s.Server.Content.caijin.configs);
            s.Send(Message_First_CMD.CMD_CAIJIN_USERINFO_REP, Info(s));
        }

        /// <summary>
        /// s caught f for gold in its room: a bonus fish in a classic room counts, and the user's
        /// button shows the new count (Handle_CMD_CAIJIN_USERINFO_REP opens it).
        /// </summary>
        public static void Caught(Session s, LiveFish f, long gold)
        {
            string name;
            if (!IsClassic(s.Game) || !FishBase.FishNameMap.TryGetValue((FishType)f.Type, out name) || !name.StartsWith("奖金")) return;
            s.Account.CaijinFishNum++;
            s.Account.CaijinFishGold += gold;
            s.Send(Message_First_CMD.CMD_CAIJIN_USERINFO_REP, Info(s));
        }

        private static bool IsClassic(GameConfigEntry g)
        {
            return g != null && g.gameType >= (int)GameType.JingDian_1 && g.gameType <= (int)GameType.BossBaoJiPwd;
        }

        private static void Draw(Session s, int caijinType)
        {
            Account a = s.Account;
            CaijinContent c = s.Server.Content.caijin;
            CaijinResult r = new CaijinResult();
            List<CaijinConfig> tier = c.configs.Where(x => x.caijinType == caijinType).ToList();
            List<CaijinDetail> prizes = c.details.Where(x => x.caijinType == caijinType).ToList();
            if (tier.Count == 0 || prizes.Count == 0) r.reason = "没有这个抽奖";
            else if (a.CaijinFishNum < tier[0].needCaijinFishNum) r.reason = "奖金鱼数量不足";
            else if (a.CaijinFishGold < tier[0].needCaijinGold) r.reason = "奖池金币不足";
            else
            {
                CaijinDetail prize = prizes[s.Server.Rng.Next(prizes.Count)];
                a.CaijinFishNum -= tier[0].needCaijinFishNum;
                a.CaijinFishGold -= tier[0].needCaijinGold;
                a.AddItem(prize.itemId, prize.itemNum);
                r.result = true;
                r.prizeId = prize.prizeId;
                r.reason = string.Empty;
            }
            s.Send(Message_First_CMD.CMD_CAIJIN_CHOUJIANG_REP, r);
            if (!r.result || s.Room == null) return;
            CaijinChoujiang_OtherUser other = new CaijinChoujiang_OtherUser();
            other.userId = a.Id;
            other.prizeId = r.prizeId;
            other.delaySeconds = c.delaySeconds;
            foreach (Session p in s.Room.Players) if (p != null && p != s) p.SendGame(260, other);
        }
    }
}
