/*
 * Routes network packages for this mini-game to handler methods by their secondary command id.
 * Init fills the inherited ProcMap and must run before Handle, which drops ids that have no
 * handler. Each handler decodes its byte payload into a struct with NetUtil. It then updates the
 * shared UserData.UserMap and User objects, redraws seats on SitePanel, queues timed effects on
 * GlobalTaskQueue or sends follow-up requests. One lazily created instance is exposed through
 * GetOne.
 */
using System.Collections.Generic;
using UnityEngine;

using Demo.Common.Controller;
using Demo.Common.Network;


using Demo.Lib;

using Demo.Common.View;
using Demo.LongGong.View;

using Demo.LongGong.Model;
using Demo.LongGong.Network;

namespace Demo.LongGong.Controller
{
    public class Proc : ProcSmallGame
    {


        public void Init()
        {
            // Clearing first lets a second Init rebuild the table from scratch; the two Add
            // methods then fill it, and a later assignment to the same id would replace an earlier
            // one.
            ProcMap.Clear();
            AddCommonProcMethods();
            AddCoreProcMethods();
        }

        public override void Handle(NetPackage np)
        {
            uint cmdId = np.GetSecCmd();
            // Each handler receives the raw content bytes and their length; an id with no entry is
            // ignored without error.
            if (ProcMap.ContainsKey(cmdId))
            {
                ProcMap[cmdId](np.GetContent(), np.GetContentLength());
            }
        }

        private void AddCommonProcMethods()
        {
            // Keys are the values returned by GetSecCmd; indexer assignment replaces an existing
            // entry instead of throwing on a repeated id.
            ProcMap[0] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[15] = Proc_REPORT_RECOVER_GAME_SCENE;

            ProcMap[6] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[9] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[10] = Proc_REPORT_USER_LEAVE_TABLE;
            ProcMap[2] = Proc_LEAVE_GAME_SERVER_RESPONSE;

            ProcMap[11] = Proc_REPORT_USER_INFO;

            ProcMap[111] = Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE;
            ProcMap[113] = this.Proc_GM_KICK_ENTER_GAME_RESPONSE;
        }

        private void AddCoreProcMethods()
        {

            ProcMap[202] = Proc_REPORT_SKILL_PRICE;

            ProcMap[200] = Proc_REPORT_GAME_ALL_USERS_ARRAY;
            ProcMap[201] = Proc_REPORT_ENTER_GAME_USER;

            ProcMap[207] = Proc_USE_DAODAN_RESPONSE;
            ProcMap[208] = Proc_REPORT_USER_USE_DAODAN;

            ProcMap[210] = Proc_USE_SKILL_RESPONSE;
            ProcMap[211] = Proc_REPORT_USER_USE_ITEM;
            // Ids 500 and 502 share one handler, so both payloads must decode as UserRunTimeInfo.
            ProcMap[500] = Proc_REPORT_USER_COMMON_INFO;
            ProcMap[502] = Proc_REPORT_USER_COMMON_INFO;

        }



        /// <summary>
        /// Three outcomes: on failure the waiting and loading windows close and the reason is
        /// shown; if a GM tools window is open, only its table check runs and the table is not
        /// entered; otherwise the enter-table and user-info requests are sent.
        /// </summary>
        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!resp.isSuccessed)
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0f, 75);
                MessageBox.ShowResultReasonCode(resp, "进入游戏失败");
                return;
            }

            if (Window_GMTools.GetOne() != null)
            {
                Window_GMTools.CheckTableInfoOfUser();
                return;
            }

            RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();

            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();

        }

        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            //重置场景
            Window_Waiting.Close();
            // The SmallGame scene is reloaded and user info is requested again, so the scene is
            // rebuilt from fresh server data.
            SceneManager.GetOne().LoadScene("SmallGame", true);
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
        }

        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            //进入游戏成功
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!resp.isSuccessed)
            {
                MessageBox.ShowResultReasonCode(resp, "进入游戏失败");
                Window_Waiting.Close();
                return;
            }

            // The waiting window is closed here only on the failure path; on success control
            // passes to EnterPanel.
            EnterPanel.Instance.ShowGameMain();
        }

        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            // SitePanel may not exist yet, so it is only cleared when present.
            if (SitePanel.GetOne() != null)
            {
                SitePanel.GetOne().ClearAll();
            }
        }

        private void Proc_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
        {

            // The payload is a single uint user id.
            uint userId = (uint)NetUtil.BytesToStruct(response, 0, typeof(uint));
            // When the local player leaves, user info is refreshed, the main scene is loaded and
            // the game type and id are reset; when another player leaves, only that entry is
            // dropped from UserMap and the seats are redrawn.
            if (userId == User.Role.Id)
            {
                PackSender.GetUserInfo(true);

                SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Main, false);
                
                Demo.Common.Model.Game.GetOne().SetGameType(Demo.Common.Model.GameType.NULL);
                Demo.Common.Model.Game.GetOne().SetGameId(0);
            }
            else
            {
                UserData.UserMap.Remove(userId);
                this.RefreshUserPitModel();
            }


        }

        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
        }

        

        /// <summary>
        /// 背景: 进入场景时 会收到所有人个人信息
        /// 组织: 会将之前保存所有用户清零
        /// </summary>
        private void Proc_REPORT_GAME_ALL_USERS_ARRAY(byte[] response, int length)
        {
            // Clearing first means any user missing from this array disappears, and GetInstance
            // with isNew true recreates every listed user.
            UserData.UserMap.Clear();
            List<UserGameInfo> userInfos = NetUtil.BytesToStructs<UserGameInfo>(response, 0, typeof(UserGameInfo));
            foreach (UserGameInfo userInfo in userInfos)
            {
                User user = User.GetInstance(userInfo.userId, true);
                user.SetUserInfo(userInfo);
            }

            this.RefreshUserPitModel();
        }

        /// <summary>
        /// Hides every seat object, then shows one per user whose Id is nonzero and whose SeatId is
        /// not -1, at index Pit; e.g. with the local player in seat 1, a user in seat 2 gets Pit
        /// UserPit[1][2] = 3 and fills userInfo[3]. SitePanel must exist here.
        /// </summary>
        private void RefreshUserPitModel()
        {
            SitePanel sitePanel = SitePanel.GetOne();

            foreach (var item in sitePanel.userInfo)
            {
                item.SetActive(false);
            }

            foreach (var user in UserData.UserMap.Values)
            {
                if (user.Id == 0 || user.SeatId == -1)
                    continue;



                sitePanel.userInfo[user.Pit].SetActive(true);

                UserSite uSite = sitePanel.userInfo[user.Pit].GetComponent<UserSite>();
                if (uSite != null)
                {
                    uSite.SetOwner(user);
                    uSite.UpdateUserInfo();
                }
            }
        }

        /// <summary>
        /// 背景: 有新人进入时 会收到个人信息，
        /// 组织: 如之前不存在则添加到 UserMap
        /// </summary>
        private void Proc_REPORT_ENTER_GAME_USER(byte[] response, int length)
        {
            UserGameInfo resp = (UserGameInfo)NetUtil.BytesToStruct(response, 0, typeof(UserGameInfo));
            // A report announcing the local player as a newcomer is rejected with an exception
            // before any state changes.
            if (resp.userId == Demo.Common.Model.UserInfo.Role.Id)
            {
                throw new System.Exception(" 服务端发错包 新来用户是自己  ");
            }
            // An existing entry is reused and overwritten, so a repeated report updates a user
            // rather than adding a second one.
            User user = User.GetInstance(resp.userId, true);
            user.SetUserInfo(resp);

            this.RefreshUserPitModel();
        }


        //使用导弹返回
        private void Proc_USE_DAODAN_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            // The server's reason text is shown as a toast in the given colour.
            MessageToast.Show(resp.reason, MessageToast.speed.normal, "[73BDEE]");
        }

        //广播导弹
        private void Proc_REPORT_USER_USE_DAODAN(byte[] response, int length)
        {
            // Timeline from receipt: the warhead flies from LongWang to the user's seat at once,
            // the boss death effect plays at 1s, and LongWang resumes and the coin and score
            // effects play at 2s.
            UseDaoDanMsg msg = (UseDaoDanMsg)NetUtil.BytesToStruct(response, 0, typeof(UseDaoDanMsg));
            LongWang.GetOne().Pause();

            GlobalTaskQueue.AddTask(delegate()
            {
                LongWang.GetOne().Resume();
            }, 2f);

            GlobalTaskQueue.AddTask(delegate()
            {
                BossDead.Show(LongWang.GetOne().GetPosition(), 1, true);
            }, 1f);

            DanTou.Show(LongWang.GetOne().GetPosition(), SitePanel.GetOne().GetSiteByUserId(msg.userId).transform.localPosition, msg.itemId);
            GlobalTaskQueue.AddTask(delegate()
            {
                JinbiFrame.showCoin(LongWang.GetOne().GetPosition(), SitePanel.GetOne().GetSiteByUserId(msg.userId).GetCoinPosition(), (msg.itemId - 95), true, true,0,msg.gold);
                Demo.Buyu.View.ScorePanel.GetOne(msg.userId, SitePanel.GetOne().GetSiteByUserId(msg.userId).scorePanelPos, msg.gold, "龙王", 0, 0);
            }, 2f);

            // For the local player, msg.gold is added to OutsideCoin and removed 4 seconds later,
            // after the 2 second coin effect, before the seat is redrawn; for others it is added
            // to Gold straight away.
            if (msg.userId == User.Role.Id)
            {
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                PackSender.GetUserInfo(false);

                User.Role.OutsideCoin += msg.gold;
                GlobalTaskQueue.AddTask(delegate()
                {
                    User.Role.OutsideCoin -= msg.gold;
                    SitePanel.GetOne().GetSiteByUserId(msg.userId).UpdateUserInfo();
                }, 4f);
            }
            else
            {
                User.GetInstance(msg.userId).Gold += msg.gold;
                SitePanel.GetOne().GetSiteByUserId(msg.userId).UpdateUserInfo();
            }





        }

        //使用技能返回
        private void Proc_USE_SKILL_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            MessageToast.Show(resp.reason, MessageToast.speed.normal, "[73BDEE]");
        }
        //技能返回
        private void Proc_REPORT_USER_USE_ITEM(byte[] response, int length)
        {
            UseSkillMsg msg = (UseSkillMsg)NetUtil.BytesToStruct(response, 0, typeof(UseSkillMsg));


            // itemId 1 to 4 selects the effect, the amount qtype later deducted from the local
            // player's gold and the chest type; item 1 waits 1.5s, the others 4s, and any other id
            // plays nothing and deducts 0.
            int qtype = 0;
            int baoxiangType = 0;
            float waitTime = 4f;
            if (msg.itemId == 1)
            {
                HuoJianQiang.Show(LongWang.GetOne().GetPosition());
                qtype = 100000;
                waitTime = 1.5f;
            }
            else if (msg.itemId == 2)
            {
                QianKunQuan.Show(LongWang.GetOne().GetPosition());
                qtype = 250000;
            }
            else if (msg.itemId == 3)
            {
                BaoTa.Show(LongWang.GetOne().GetPosition());
                baoxiangType = 1;

                qtype = 500000;
            }
            else if (msg.itemId == 4)
            {
                JinGuBang.Show(LongWang.GetOne().GetPosition());
                baoxiangType = 1;

                qtype = 1000000;
            }


            // An itemCount below 1 in the first item means no prize: only the player who used the
            // skill sees the miss animation, at SkillButton.posList[itemId - 1]. A prize opens the
            // chest for every client after waitTime.
            if (msg.itemInfo[0].itemCount < 1)
            {
                //技能未中奖
                if (User.Role.Id == msg.userId)
                {
                    GlobalTaskQueue.AddTask(delegate()
                    {
                        MissDongHua.ShowPosition(SkillButton.posList[msg.itemId - 1],"闪避",1f,0);
                    }, waitTime);
                }

            }
            else
            {
                //技能中奖啦
                GlobalTaskQueue.AddTask(delegate()
                {
                    
                    BaoXiang.Show(msg.userId, LongWang.GetOne().GetPosition(), msg.itemInfo,baoxiangType);
                }, waitTime);
            }

            SitePanel.GetOne().GetSiteByUserId(msg.userId).ShowUsingSkill(msg.itemId);

            // The local player is first charged qtype, then the gap between the server totals and
            // the charged values moves into the Outside amounts until waitTime + 4. E.g. gold
            // 1,200,000 and item 2 give 950,000; msg.gold 1,050,000 gives outCoin 100,000; Gold
            // becomes 1,050,000 and OutsideCoin drops back 100,000 after 8s.
            if (User.Role.Id == msg.userId)
            {
                User.Role.Gold -= qtype;
                SitePanel.GetOne().GetSiteByUserId(msg.userId).UpdateUserInfo();
                long outCoin = msg.gold - User.Role.Gold;
                long outDiamond = msg.zuanshi - User.Role.Diamond;
                User.Role.OutsideCoin += outCoin;
                User.Role.OutsideDiamond += outDiamond;
                User.Role.Gold = msg.gold;
                User.Role.Diamond = msg.zuanshi;
                GlobalTaskQueue.AddTask(delegate()
                {
                    User.Role.OutsideCoin -= outCoin;
                    User.Role.OutsideDiamond -= outDiamond;
                    SitePanel.GetOne().GetSiteByUserId(msg.userId).UpdateUserInfo();
                }, waitTime+4);
            }
            else
            {
                // Other players take the server totals directly.
                SitePanel.GetOne().GetSiteByUserId(msg.userId).updateUserGold(msg.gold,msg.zuanshi);
            }
        }

        //返回用户的金币、钻石
        private void Proc_REPORT_USER_COMMON_INFO(byte[] response, int length)
        {
            // The user is looked up without creating one and its seat found through Pit; gold,
            // diamond and the bag request are only applied when that seat has a UserSite
            // component.
            UserRunTimeInfo msg = (UserRunTimeInfo)NetUtil.BytesToStruct(response, 0, typeof(UserRunTimeInfo));
            User u = User.GetInstance(msg.userId);
            UserSite uSite = SitePanel.GetOne().userInfo[u.Pit].GetComponent<UserSite>();
            if (uSite != null)
            {
                u.Gold = msg.gold;
                u.Diamond = msg.zuanShi;
                uSite.UpdateUserInfo();

                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }

        //返回用户的金币
        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            // Same flow as the common-info handler, but writes gold and shell from UserCommonInfo.
            UserCommonInfo msg = (UserCommonInfo)NetUtil.BytesToStruct(response, 0, typeof(UserCommonInfo));
            User u = User.GetInstance(msg.userId);
            UserSite uSite = SitePanel.GetOne().userInfo[u.Pit].GetComponent<UserSite>();
            if (uSite != null)
            {
                u.Gold = msg.gold;
                u.BaseInfo.shell = msg.shell;
                uSite.UpdateUserInfo();

                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }


        //返回技能价格
        private void Proc_REPORT_SKILL_PRICE(byte[] response, int length)
        {
            SkillPrice msg = (SkillPrice)NetUtil.BytesToStruct(response, 0, typeof(SkillPrice));
        }


        private void Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The decoded table users are handed to the GM tools window.
            List<TableUserInfo> roomUserInfoList = NetUtil.BytesToStructs<TableUserInfo>(response, 0, typeof(TableUserInfo));

            Window_GMTools.setTableInfoOfUserData(roomUserInfoList);
        }


        private void Proc_GM_KICK_ENTER_GAME_RESPONSE(byte[] response, int length)
        {
        }


        /// <summary>
        /// Public static field filled by the first GetOne call; later calls return the same object.
        /// </summary>
        public static Proc instance = null;



        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }

        public Proc()
            : base()
        {
        }
    }
}
