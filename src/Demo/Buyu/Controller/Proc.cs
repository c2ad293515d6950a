/*
 * Routes decoded server packets for the fishing game to handler methods, by looking up the
 * packet's secondary command number in the inherited ProcMap. Init must run before Handle: it
 * clears the map and then fills it. First comes one mode-specific command set, chosen from the
 * numeric game type (lobby table play, race, DaJiang or Pk2DanTou); then comes the core set of
 * in-table fishing commands. Each handler decodes the byte payload into a struct with NetUtil and
 * then does some of three things: updates shared models (User, UserData, FishBase, Pao), drives
 * static panels and windows, or sends follow-up requests. The answers to those requests arrive
 * later through the same map.
 */
using System;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.View;
using Demo.Buyu.Network;
using Demo.Common.Model;
using UnityEngine;
using LitJson;
using System.Collections;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Common.Network;
using Demo.Common.Controller;
using Demo.Common;

namespace Demo.Buyu.Controller
{
    /// <summary>
    /// 捕鱼大厅+比赛的协议处理map
    /// </summary>
    public class Proc : ProcGameBuYu
    {
        /// <summary>
        /// Read only when the local user's own leave-table report arrives. If either flag is set,
        /// the handler still runs Director.ExitRoundGame but skips
        /// COMMON_FUNCTION_ReportUserLeaveTableSelf.
        /// </summary>
        public static bool autoJumpTo30 = false; // 是否是从30退出后，,进入重新进入
        public static bool autoJumpTo300 = false; // 是否是从300退出后，,进入重新进入
        static GameServerClose.OnBackDelegate ob;

        public Proc()
        {
        }

        /// <summary>
        /// Lazily creates the shared Proc on the first call and returns that same object on every
        /// later call. The object is stored in the static instance field at the bottom of the
        /// class.
        /// </summary>
        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }

        /// <summary>
        /// Rebuilds the whole dispatch table for the current game type, so it must be called again
        /// whenever the game type changes. Command numbers mean different things in each mode; for
        /// example, 4 is the table list in lobby play, race info in race and Pk2DanTou modes, and
        /// enter-table in DaJiang mode.
        /// </summary>
        public void Init()
        {
            // Clearing first drops every handler left from the previous mode. It also guarantees
            // that the core block in AddCoreProcMethods runs, because that block checks for key
            // 200.
            ProcMap.Clear();

            // The thresholds are tested from highest to lowest, so each type falls into exactly
            // one band. A type of 350 fails ">= 500" and passes ">= 300", so it gets the DaJiang
            // handlers. A type of 120 gets the race handlers. A type of 50 gets the common lobby
            // handlers.
            if ((int)Game.GetOne().GetGameType() >= 500)
            {
                AddPk2DanTouProcMethods();
            }
            else if ((int)Game.GetOne().GetGameType() >= 300)
            {
                AddDaJiangProcMethods();
            }
            else if ((int)Game.GetOne().GetGameType() >= 100)
            {
                AddRaceProcMethods();
            }
            else
            {
                AddCommonProcMethods();
            }
            AddCoreProcMethods();
        }

        /// <summary>
        /// The secondary command is the only key used. A command with no registered handler is
        /// dropped silently, with no log and no error. The handler receives the package content
        /// bytes and the content length; every handler in this class decodes from offset 0.
        /// </summary>
        public override void Handle(NetPackage np)
        {
            uint secCmd = np.GetSecCmd();
            if (ProcMap.ContainsKey(secCmd))
            {
                ProcMap[secCmd](np.GetContent(), np.GetContentLength());
            }
        }

        /// <summary>
        /// Lobby and table handlers for the plain fishing rooms, where the game type is below 100.
        /// Both 7 and 21 route to the same enter-table report, and the lock and password commands
        /// 13 to 20 all feed BossZhuanChangePanel.
        /// </summary>
        private void AddCommonProcMethods()
        {
            ProcMap[0] = Proc_SELECT_GAME_SERVER_RESPONSE;

            ProcMap[4] = Proc_GET_TABLE_INFO_ARRAY_RESPONSE;
            ProcMap[6] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[10] = Proc_REPORT_USER_LEAVE_TABLE;
            ProcMap[9] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[7] = Proc_REPORT_USER_ENTER_TABLE;
            ProcMap[2] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            

            ProcMap[11] = Proc_REPORT_USER_INFO;
            ProcMap[111] = Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE;
            ProcMap[113] = Proc_GM_KICK_ENTER_GAME_RESPONSE;
            
            ProcMap[13] = GET_TABLE_LOCK_STATE_ARRAY_RESPONSE;
            ProcMap[14] = REPORT_TABLE_LOCK_STATE_ARRAY;
            
            ProcMap[16] = SEND_TABLE_START_LOCK_RESPONSE;
            ProcMap[18] = CREATE_TABLE_PASSWORD_RESPONSE;
            ProcMap[20] = ENTER_GAME_TABLE_WITH_PASS_RESPONSE;
            ProcMap[21] = Proc_REPORT_USER_ENTER_TABLE;
        }

        /// <summary>
        /// Decodes the whole payload as a list of TableLockState entries and hands the list to the
        /// panel, which replaces its password and lock view of the tables.
        /// </summary>
        private void GET_TABLE_LOCK_STATE_ARRAY_RESPONSE(byte[] response, int length)        //获取桌子房间状态返回   
        {
            List<TableLockState> cmds = NetUtil.BytesToStructs<TableLockState>(response, 0, typeof(TableLockState));

            BossZhuanChangePanel.GetOne().SetTableListPwd(cmds);
        }

        /// <summary>
        /// A single-table version of the lock state list. One TableLockState is decoded and only
        /// that table's entry on the panel is updated.
        /// </summary>
        private void REPORT_TABLE_LOCK_STATE_ARRAY(byte[] response, int length)        //获取桌子房间状态返回   
        {
            TableLockState cmds = (TableLockState)NetUtil.BytesToStruct(response, 0, typeof(TableLockState));
            BossZhuanChangePanel.GetOne().SetTableListPwdOne(cmds);
        }

        /// <summary>
        /// The lock, password and password-entry responses (commands 16, 18 and 20) all decode a
        /// ResultResponse. Each one passes it to a different callback on BossZhuanChangePanel,
        /// which decides what to show for success or failure.
        /// </summary>
        private void SEND_TABLE_START_LOCK_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmds = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
           
            BossZhuanChangePanel.GetOne().sendTableLockResponse(cmds);
        }

        private void CREATE_TABLE_PASSWORD_RESPONSE(byte[] response, int length)        //创建密码返回   
        {
            ResultResponse cmds = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            
            BossZhuanChangePanel.GetOne().CreatePwdResponse(cmds);
        }

        private void ENTER_GAME_TABLE_WITH_PASS_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmds = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            BossZhuanChangePanel.GetOne().enterRoomResponse(cmds);
        }






        #region 精英赛专用
        /// <summary>
        /// Command set used while the game type is from 100 to 299. Command 0 is bound to the
        /// race-specific server-select handler, which requests race info and rewards. The other
        /// table commands reuse the shared enter, leave and user-info handlers under different
        /// numbers.
        /// </summary>
        private void AddRaceProcMethods()
        {
            ProcMap[0] = Proc_Race_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[15] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[19] = Proc_REPORT_USER_LEAVE_TABLE_RACE;
            ProcMap[18] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[16] = Proc_REPORT_USER_ENTER_TABLE;
            ProcMap[2] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[25] = Proc_REPORT_USER_INFO;

            // The handlers for commands 4, 6, 21, 23 and 24 each store data in static fields or
            // show it on a panel. The race info and reward handlers only refresh the sign-up panel
            // when the client is outside a fishing round.
            ProcMap[4] = Proc_GET_RACE_INFO_RESPONSE;//获取比赛基本信息
            ProcMap[6] = Proc_GET_RACE_REWARD_ARRAY_RESPONSE;//比赛奖励列表
            ProcMap[7] = Proc_REPORT_CUR_RACE_PEOPLE_NUM;//报名人数
            ProcMap[9] = Proc_SIGNUP_RACE_RESPONSE;//报名
            ProcMap[11] = Proc_QUIT_RACE_RESPONSE;//退赛
            ProcMap[12] = Proc_REPORT_USER_RACE_START;//进场可以比赛了
            ProcMap[13] = Proc_REPORT_USER_RACE_END;//比赛没炮弹了
            ProcMap[21] = Proc_GET_RACE_LEAVE_TIME_RESPONSE;//比赛剩余时间
            ProcMap[23] = Proc_GET_RACE_RANK_ARRAY_RESPONSE;//比赛排行版
            ProcMap[24] = Proc_REPORT_RACE_RESULT;//等级奖励
      
        }
        #endregion


        #region  大将赛专用

        /// <summary>
        /// Command set used while the game type is from 300 to 499. Command 243 marks the end of
        /// the race; leaving the table on command 8 uses a DaJiang-specific handler that checks the
        /// race state before returning to the main scene.
        /// </summary>
        private void AddDaJiangProcMethods()
        {
            ProcMap[0] = Proc_SELECT_GAME_SERVER_RESPONSE;

            ProcMap[4] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[8] = Proc_DaJiang_REPORT_USER_LEAVE_TABLE;
            ProcMap[7] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[2] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[9] = Proc_REPORT_USER_INFO;
            ProcMap[243] = Proc_REPORT_RACE_OVER;
            ProcMap[111] = Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE;
            ProcMap[113] = Proc_GM_KICK_ENTER_GAME_RESPONSE;
        }
        #endregion
        #region 对抗赛专用
        /// <summary>
        /// Command set used for game types of 500 and above. Commands 4 to 14 cover the lobby, its
        /// tables and seats; 16 to 20 cover entering and leaving the fishing table; 22 and 23 cover
        /// readiness; 24 to 31 cover the race itself and its results.
        /// </summary>
        private void AddPk2DanTouProcMethods()
        {
            ProcMap[0] = Proc_Pk2DanTou_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[4] = Proc_Pk2DanTou_GET_RACE_INFO_RESPONSE;//获取比赛基本信息
            ProcMap[6] = Proc_Pk2DanTou_GET_RACE_REWARD_ARRAY_RESPONSE;//比赛奖励列表
            ProcMap[10] = Proc_Pk2DanTou_ENTER_RACE_TABLE_RESPONSE;//进入房间
            ProcMap[11] = Proc_Pk2DanTou_REPORT_USER_ENTER_RACE_TABLE;//有人进入房间
            ProcMap[13] = Proc_Pk2DanTou_LEAVE_RACE_TABLE_RESPONSE;//离开房间
            ProcMap[14] = Proc_Pk2DanTou_REPORT_USER_LEAVE_RACE_TABLE;//有人离开房间

            // The in-table enter and leave responses are the same shared handlers used by the
            // other modes. Only the leave report (20) is specific to this mode, because it checks
            // Pk2DanTouInGamePanel's race state.
            ProcMap[16] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[17] = Proc_REPORT_USER_ENTER_TABLE;
            ProcMap[20] = Proc_Pk2DanTou_REPORT_USER_LEAVE_TABLE;
            ProcMap[19] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[2] = Proc_LEAVE_GAME_SERVER_RESPONSE;

            
            ProcMap[8] = Proc_Pk2DanTou_GET_TABLE_INFO_ARRAY_RESPONSE;
            ProcMap[22] = Proc_READY_RESPONSE;
            ProcMap[23] = Proc_REPORT_USER_READY;

            ProcMap[24] = Proc_REPORT_RACE_START;//开始
            ProcMap[25] = Proc_Pk2DanTou_REPORT_RACE_END;//结束
            ProcMap[27] = Proc_Pk2DanTou_GET_RACE_LEAVE_TIME_RESPONSE;//更新时间
            ProcMap[29] = Proc_Pk2DanTou_GET_RACE_RANK_ARRAY_RESPONSE;//排行榜
            ProcMap[30] = Proc_Pk2DanTou_REPORT_RACE_RESULT;//最终结算
            ProcMap[31] = Proc_REPORT_USER_INFO; // 告诉用户金币
        }
        #endregion

        /// <summary>
        /// Adds the in-table fishing commands shared by every mode. These cover fish spawning,
        /// cannons and bullets, catches, locking, items, bosses, skins and bounty tasks. None of
        /// these keys is used by any of the four mode sets, so they never overwrite a mode handler.
        /// </summary>
        private void AddCoreProcMethods()        //大厅 + 捕鱼 + 比赛场共有的协议处理
        {
            // Dictionary-style Add would fail on a key that is already present. The check on 200
            // therefore stands in for the whole block, and after Init's Clear it always passes.
            if (false == ProcMap.ContainsKey(200))
            {
                ProcMap.Add(200, ProcDeskUserList); // 构建桌面已有用户列表，
                ProcMap.Add(201, ProcNewComer);

                ProcMap.Add(207, Proc_REPORT_SEND_FISH);
                ProcMap.Add(205, Proc_REPORT_NEED_TIME_CHECK);
                ProcMap.Add(202, Proc_REPORT_CANNON_TYPE_ARRAY);
                ProcMap.Add(204, Proc_TIME_CHECK_RESPONSE);
                // Key 500 is assigned with the indexer instead of Add, so it replaces any existing
                // entry instead of failing. Together with 502, it lets a gold and diamond update
                // arrive in any mode.
                ProcMap[500] = Proc_REPORT_USER_INFO; // 告诉用户金币
                ProcMap.Add(209, Proc_CHANGE_CANNON_RESPONSE);
                ProcMap.Add(210, Proc_REPORT_USER_CANNON_TYPE);

                ProcMap.Add(212, Proc_CHANGE_CANNONBULLET_RESPONSE);
                ProcMap.Add(213, Proc_REPORT_USER_CANNONBULLET_TYPE);
                ProcMap.Add(215, Proc_FIRE_FAIL_RESPONSE);
                ProcMap.Add(206, Proc_REPORT_CHANGE_SCENE);
                ProcMap.Add(216, Proc_REPORT_SEND_BULLET);
                ProcMap.Add(217, Proc_REPORT_BULLET_COLLISION);
                ProcMap.Add(218, Proc_REPORT_FISH_COLLISION);
                ProcMap.Add(219, Proc_REPORT_CATCH_FISH_GROUP);

                ProcMap.Add(220, Proc_REPORT_ENERGY_CANNON);
                ProcMap.Add(222, Proc_LOCK_FISH_RESPONSE);
                ProcMap.Add(224, Proc_UNLOCK_FISH_RESPONSE);
                ProcMap.Add(225, Proc_REPORT_FISH_APPEAR);
                ProcMap.Add(226, Proc_REPORT_LOCK_SCREEN);


                ProcMap.Add(228, Proc_USE_LOCK_ITEM_RESPONSE);
                ProcMap.Add(229, Proc_REPORT_USE_LOCK_ITEM);
                ProcMap.Add(231, Proc_USE_FREEZE_ITEM_RESPONSE);
                ProcMap.Add(232, Proc_REPORT_USE_FREEZE_ITEM);
                ProcMap.Add(234, Proc_USE_BOMB_ITEM_RESPONSE);
                ProcMap.Add(235, Proc_REPORT_USE_BOMB_ITEM);

                ProcMap.Add(237, Proc_USE_CALLFISH_ITEM_RESPONSE);
                ProcMap.Add(238, Proc_REPORT_USE_CALLFISH_ITEM);
                ProcMap.Add(239, Proc_REPORT_SKILL_CATCH_FISH_LIST);
                ProcMap.Add(245, Proc_USE_DANTOU_ITME_RESPONSE);
                ProcMap.Add(248, Proc_USE_DANTOU_CATCH_FISH_RESPONSE);
                ProcMap.Add(246, Proc_REPORT_USE_DANTOU_ITEM);
                ProcMap.Add(249, Proc_REPORT_BOSS_SHIRENYU_APPEAR);
                ProcMap.Add(250, Proc_REPORT_CHANGE_FISH);
                ProcMap.Add(252, Proc_REPORT_BOSS_SHIRENYU_DISAPPEAR);
                ProcMap.Add(267, Proc_REPORT_XIAO_SHIRENYU_DISAPPEAR);
                ProcMap.Add(251, Proc_REPORT_JINSHIRENYU_ADDGOLD);
                ProcMap.Add(253, Proc_REPORT_START_CALLSRY);
                ProcMap.Add(254, Proc_REPORT_END_CALLSRY);
                ProcMap.Add(256, Proc_USE_CALLSRY_ITEM_RESPONSE);
                ProcMap.Add(257, Proc_REPORT_USE_CALLSRY_ITEM);
                ProcMap.Add(259, Proc_CLIENT_KILL_FISH_RESPONSE);
                ProcMap.Add(276, Proc_CLIENT_KILL_BOSS_RESPONSE);

                ProcMap.Add(260, Proc_REPORT_USER_CHOUJIANG);
                ProcMap.Add(278, Proc_EXCHANGE_LONGjING_RESPONSE);
                ProcMap.Add(280, Proc_GET_BOSS_LEAVE_TIME_RESPONSE);
                ProcMap.Add(261, Proc_REPORT_USER_SKIN_ARRAY);//新增用户皮肤列表消息
                ProcMap.Add(262, Proc_REPORT_GAME_ALL_USERS_SKIN_ARRAY);//新增用户皮肤使用情况
                ProcMap.Add(263, Proc_REPORT_ENTER_GAME_USER_SKIN);//新增单个皮肤使用情况
                ProcMap.Add(265, Proc_CHANGE_CANNON_SKIN_RESPONSE);//新增皮肤切换请求响应
                ProcMap.Add(266, Proc_REPORT_USER_CANNON_SKIN);

                ProcMap.Add(502, REPORT_USER_COMMON_INFO); // 告诉用户金币
                ProcMap.Add(268, Proc_CMD_XUANSHANG_MULTI_START);
                ProcMap.Add(270, Proc_CMD_XUANSHANG_MULTI_UPDATE);
                ProcMap.Add(269, Proc_CMD_XUANSHANG_MULTI_END);
            }
        }

        /// <summary>
        /// The user is looked up without being created. A report about someone not in the local
        /// user table is ignored, because the payload may describe another player.
        /// </summary>
        private void Proc_REPORT_USER_INFO(byte[] response, int length)        //有可能是其他人发的包
        {
            UserCommonInfo cmd = (UserCommonInfo)NetUtil.BytesToStruct(response, 0, typeof(UserCommonInfo));
            User u = User.GetInstance(cmd.userId, false);
            if (u == null) return;

            u.Gold = cmd.gold;
            u.BaseInfo.shell = cmd.shell;
            Pao.GetUserPao(u.Id).UpdateScore(cmd.gold);

            // In DaJiang and DuiKang play, other players' diamond slot shows their remaining
            // bullet count, which Proc_REPORT_SEND_BULLET writes there. The shell value is
            // therefore pushed to the display only for the local user, or for anyone in the other
            // modes.
            if (u.Id == UserInfo.Role.Id || (!Game.GetOne().isPlayingDaJiangType() && !Game.GetOne().isPlayingDuiKangType()))
            {
                Pao.GetUserPao(u.Id).UpdateDiamond(cmd.shell);
            }
        }

        /// <summary>
        /// Does the same work as Proc_REPORT_USER_INFO, but reads a UserRunTimeInfo payload and
        /// takes the diamond count from its zuanShi field.
        /// </summary>
        private void REPORT_USER_COMMON_INFO(byte[] response, int length)        //有可能是其他人发的包
        {
            UserRunTimeInfo cmd = (UserRunTimeInfo)NetUtil.BytesToStruct(response, 0, typeof(UserRunTimeInfo));
            User u = User.GetInstance(cmd.userId, false);
            if (u == null) return;

            u.Gold = cmd.gold;
            u.BaseInfo.shell = cmd.zuanShi;
            Pao.GetUserPao(u.Id).UpdateScore(cmd.gold);
            
            if (u.Id == UserInfo.Role.Id || (!Game.GetOne().isPlayingDaJiangType() && !Game.GetOne().isPlayingDuiKangType()))
            {
                Pao.GetUserPao(u.Id).UpdateDiamond(cmd.zuanShi);
            }
        }

        #region 大将赛专用
        /// <summary>
        /// Marks the DaJiang race as finished before doing anything else. Because of that, a
        /// leave-table report that follows does not send the player to the main scene a second
        /// time. It then leaves the game server and asks for the final race summary.
        /// </summary>
        private void Proc_REPORT_RACE_OVER(byte[] response, int length)
        {
            DaJiangInGamePanel.GetOne().raceState = DaJiangState.finished;
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            PackSender.Send_CMD_BIGRACE_FINISHINFO_REQ();
        }
        #endregion
        /// <summary>
        /// The cannon requests are sent before the result is even decoded, so they go out whether
        /// or not the server accepted the entry. The pet (JuLong) mode skips the cannon change and
        /// only requests the maximum bullet level.
        /// </summary>
        protected void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)       // 进入游戏桌 专用
        {
            if (!Game.GetOne().isPlayingJuLong())
            {
                RequestSender.Send_CHANGE_CANNON_REQUEST(UserCannons.getMaxLevelCannonId());
            }
            RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            // The base class handling runs before the scene switch. Whatever state it sets up
            // therefore already exists when the new scene starts loading.
            base.Proc_ENTER_GAME_TABLE_RESPONSE(response, length);
            if (cmd.isSuccessed)
            {
                // The scene is picked by mode in a fixed order: DaJiang, then DuiKang, then
                // JuLong, otherwise the standard fishing scene. The first check that passes wins.
                if (Game.GetOne().isPlayingDaJiangType())
                {
                    SceneManager.GetOne().LoadScene("BuyuDaJiang", true);
                }
                else if (Game.GetOne().isPlayingDuiKangType())
                {
                    SceneManager.GetOne().LoadScene("BuyuRace", true);
                }
                else if (Game.GetOne().isPlayingJuLong())
                {
                    SceneManager.GetOne().LoadScene("BuyuPet", true);
                }
                else
                {
                    SceneManager.GetOne().LoadScene("Buyu", true);

                }
                // From this point on, a game-server close calls Director.ExitRoundGame. The leave
                // handlers clear this callback when they take the player out themselves.
                GameServerClose.OnGameServerCloseCallback = Director.ExitRoundGame;
            }
        }

        /// <summary>
        /// Each byte of the payload is decoded as one table entry, so a payload of N bytes gives N
        /// tables. The panel is optional; the list is dropped when no panel exists.
        /// </summary>
        private void Proc_GET_TABLE_INFO_ARRAY_RESPONSE(byte[] response, int length)       //获取桌子列表
        {
            List<byte> cmds = NetUtil.BytesToStructs<byte>(response, 0, typeof(byte));
            if (BossZhuanChangePanel.GetOne() != null)
            {
                BossZhuanChangePanel.GetOne().SetTableList(cmds);
            }

        }

        #region 桌子状态类消息
        /// <summary>
        /// The desk list replaces the local user table entirely, so clearing it first removes
        /// players left from an earlier table. Director.Start runs only after every user has been
        /// created.
        /// </summary>
        private void ProcDeskUserList(byte[] response, int length)        // 收桌子用户列表消息
        {
            UserData.UserMap.Clear();

            List<UserGameInfo> cmds = NetUtil.BytesToStructs<UserGameInfo>(response, 0, typeof(UserGameInfo));

            foreach (UserGameInfo userInfo in cmds)
            {
                User user = User.GetInstance(userInfo.userId, true);
                user.SetUserInfo(userInfo);

                // Each banner is queued with a 3 delay instead of being shown at once. The foreach
                // variable is captured separately per iteration, so each banner shows its own
                // user's VIP level and nickname.
                GlobalTaskQueue.AddTask(delegate() {
                    TopVipComing.Show(userInfo.vipLevel, userInfo.nick, userInfo.userId);
                }, 3f);
            }
            Director.Start();
        }

        /// <summary>
        /// Handles a single player joining. The server must never report the local user as a
        /// newcomer; if it does, an exception is thrown before any state changes.
        /// </summary>
        private void ProcNewComer(byte[] response, int length)        // 有新人来啦
        {
            UserGameInfo cmd = (UserGameInfo)NetUtil.BytesToStruct(response, 0, typeof(UserGameInfo));
            if (cmd.userId == UserInfo.Role.Id)
            {
                throw new Exception(" 服务端发错包 新来用户是自己  ");
            }

            // Unlike the user-info reports, this lookup creates the user when missing, then
            // refreshes the seat models and shows the VIP arrival banner right away.
            User u = User.GetInstance(cmd.userId, true);
            u.SetUserInfo(cmd);
            Director.RefreshUserPitModel();
            TopVipComing.Show(cmd.vipLevel, cmd.nick, cmd.userId);
        }


        /// <summary>
        /// A report about the local user ends the round. A report about another user removes that
        /// player's traces from the table. Both branches act only while a fishing round is running.
        /// </summary>
        private void Proc_REPORT_USER_LEAVE_TABLE(byte[] response, int length)        // 广播其他人离开游戏桌 - 大厅，捕鱼专用，6000
        {
            UserMessage cmd = (UserMessage)NetUtil.BytesToStruct(response, 0, typeof(UserMessage));
            DebugLog.Info("其他人离开游戏 " + cmd.userId);
            if (cmd.userId == UserInfo.Role.Id)
            {
                if (Main.IsBuyuGaming())
                {
                    Director.ExitRoundGame();
                    // When either auto-jump flag is set, the common self-leave routine is skipped
                    // and only the round exit runs.
                    if (!autoJumpTo30 && !autoJumpTo300)
                    {
                        COMMON_FUNCTION_ReportUserLeaveTableSelf();
                    }
                }
            }
            else
            {
                // The order of clean-up matters. The mechanical fish and bullets owned by the
                // leaver are cleared before the user is removed, and the seat models are refreshed
                // last so they reflect the smaller user table.
                if (Main.IsBuyuGaming())
                {
                    JixieXiao.ClearByUser(cmd.userId);
                    Bullet.KillByOwnerId(cmd.userId);
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                }
            }
        }

        /// <summary>
        /// Works like the lobby version, but for the local user it also checks the race state. Once
        /// Proc_REPORT_RACE_OVER has set the state to finished, that handler's own leave request
        /// takes over and this branch does nothing.
        /// </summary>
        private void Proc_DaJiang_REPORT_USER_LEAVE_TABLE(byte[] response, int length)        // 广播其他人离开游戏桌 - 大厅，捕鱼专用，6000
        {
            UserMessage cmd = (UserMessage)NetUtil.BytesToStruct(response, 0, typeof(UserMessage));
            DebugLog.Info("其他人离开游戏 " + cmd.userId);
            if (cmd.userId == UserInfo.Role.Id)
            {
                if (DaJiangInGamePanel.GetOne().raceState != DaJiangState.finished && Main.IsBuyuGaming())
                {
                    Director.ExitRoundGame();
                    // The server-close callback is cleared before the main scene loads. Without
                    // this, a later close would run Director.ExitRoundGame a second time.
                    Demo.Common.Controller.GameServerClose.OnGameServerCloseCallback = null;
                    SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_None, false);
                }
            }
            else
            {
                if (Main.IsBuyuGaming())
                {
                    Bullet.KillByOwnerId(cmd.userId);
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                }
            }
        }
        #endregion
        /// <summary>
        /// Spawns one fish from a server report. The fish's type can also trigger announcements or
        /// boss panels before the fish object is created.
        /// </summary>
        private void Proc_REPORT_SEND_FISH(byte[] response, int length)   
        {
            CMDSSendFish cmd = (CMDSSendFish)NetUtil.BytesToStruct(response, 0, typeof(CMDSSendFish));

            // During the newbie guide, any type of 200 or above is dropped before the path lookup,
            // so no fish object is created for it.
            if (NewbieGuide.GetNewbieState() && cmd.type >= 200)//200为子弹类型
            {//新手引导不支持鱼 子弹、boss
                return;
            }

            List<FishPathPoint> path = FishPath.getPath(cmd.pathId);

            // Types 401, 402 and 403 get a non-boss arrival banner queued with a delay of 5, while
            // the fish itself is created immediately below.
            if (cmd.type == 402 || cmd.type == 401 || cmd.type == 403)//奖金鲨鱼、暴击30、终结鱼来啦
            {
                GlobalTaskQueue.AddTask(delegate()
                {
                    BossLaiXi.Show((FishType)cmd.type, false);
                }, 5);
            }

            // Types 404 and 405 show the boss banner at once and ask the server for the boss's
            // remaining time. The answer arrives on command 280 and sets the countdown panel.
            if (cmd.type == 404 || cmd.type == 405)//Boss鱼来啦
            {
                RequestSender.Send_GET_BOSS_LEAVE_TIME_REQUEST();
                BossLaiXi.Show((FishType)cmd.type, true);
            }
            if (cmd.type == 450)//布雷boss
            {
                JiXieBossPanel.GetOne().JixieBossShow(cmd.time);
            }


            // The path is looked up from the path id. The path id and path type are also passed
            // on, together with a per-fish offset vector, a start delay and an item field.
            FishBase.Create(cmd.id, cmd.type, cmd.time, path, new Vector3(cmd.pathOffsetX, cmd.pathOffsetY, cmd.pathOffsetZ), cmd.pathDelay, cmd.item, cmd.pathType, cmd.pathId);
        }

        /// <summary>
        /// Stores the room's cannon list and base score for the rest of the table session. It also
        /// back-dates the last wave time, so the wave logic sees how long ago the previous wave
        /// happened.
        /// </summary>
        private void Proc_REPORT_CANNON_TYPE_ARRAY(byte[] response, int length)
        {
            EnterGameConfig cmd = (EnterGameConfig)Demo.Lib.NetUtil.BytesToStruct(response, 0, typeof(EnterGameConfig));
            GameCommon.BulletTypeArray = cmd.cannons;
            GameCommon.FieldBaseScore = cmd.baseGold;

            // A negative wavePastTime is replaced with 7 before the back-dating below.
            if (cmd.wavePastTime < 0)//表示 永远不会出现浪潮
                cmd.wavePastTime = 7;

            // Multiplying by 10,000,000 converts seconds to 100-nanosecond ticks. With
            // wavePastTime = 7, the last wave is placed 70,000,000 ticks before the current local
            // tick.
            WaterWave.lastWaveTime = ServerTime.GetOne().GetLocalTimeTick() - (long)(cmd.wavePastTime * 10000000);
        }
        
        /// <summary>
        /// The server asks for a time check with command 205. The request sent here is answered by
        /// command 204, which Proc_TIME_CHECK_RESPONSE feeds into ServerTime.
        /// </summary>
        private void Proc_REPORT_NEED_TIME_CHECK(byte[] response, int length)      
        {
            RequestSender.Send_TIME_CHECK_REQUEST();
        }

        private void Proc_TIME_CHECK_RESPONSE(byte[] response, int length)      
        {
            CMDSTimeCheck cmd = (CMDSTimeCheck)NetUtil.BytesToStruct(response, 0, typeof(CMDSTimeCheck));
            ServerTime.TimeSycn(cmd);
        }


        private void Proc_CHANGE_CANNON_RESPONSE(byte[] response, int length)      
        {
        }

        /// <summary>
        /// Records the user's new cannon on the model first, then sets the same id on that user's
        /// cannon view and redraws its sprite.
        /// </summary>
        private void Proc_REPORT_USER_CANNON_TYPE(byte[] response, int length)       
        {
            CMDSChangeCannon cmd = (CMDSChangeCannon)NetUtil.BytesToStruct(response, 0, typeof(CMDSChangeCannon));
            User u = User.GetInstance(cmd.userId, false);
            u.CurrCannonId = cmd.cannonId;

            Pao.GetUserPao(cmd.userId).SetCannonId(cmd.cannonId).ChangePaoSprite();
        }


        private void Proc_CHANGE_CANNONBULLET_RESPONSE(byte[] response, int length)      
        {
        }

        /// <summary>
        /// Updates the bullet level on both the model and the cannon view for any player. The tip
        /// windows that follow only react to the local user.
        /// </summary>
        private void Proc_REPORT_USER_CANNONBULLET_TYPE(byte[] response, int length)       
        {
            CMDSChangeCannonBullet cmd = (CMDSChangeCannonBullet)NetUtil.BytesToStruct(response, 0, typeof(CMDSChangeCannonBullet));
            User u = User.GetInstance(cmd.userId, false);
            u.CurrBulletType = cmd.bulletType;

            Pao.GetUserPao(cmd.userId).UpdateBulletTypeScore(cmd.bulletType);
            Pao.GetUserPao(cmd.userId).ChangePaoSprite();

            // For the local user, isLock decides whether the unlock-cannon tip is shown or closed.
            if (cmd.userId == User.Role.Id)
            {
                if (cmd.isLock)
                {
                    UnlockCannonTipsPanel.Show();
                }
                else
                {
                    UnlockCannonTipsPanel.Close();
                }
            }
            // A bullet level above 9 shows the cannon-up tip. The same widget gets false in
            // DuiKang play and true in Pk2DanTou play.
            if (cmd.userId == User.Role.Id && Game.GetOne().isPlayingDuiKangType() && cmd.bulletType > 9)
            {
                WidgetPaoUpTips.Show(false);
            }
            if (cmd.userId == User.Role.Id && Game.GetOne().isPlayingPk2DanTouType() && cmd.bulletType > 9)
            {
                WidgetPaoUpTips.Show(true);
            }
        }

        /// <summary>
        /// A failed shot is treated as running low on money, and the low-funds window is triggered.
        /// </summary>
        private void Proc_FIRE_FAIL_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("开炮失败 ");
            Window_JiuJiJin.LowMoney();
        }

        /// <summary>
        /// Every reported shot updates the shooter's bullet level and gold on the model. After
        /// that, the handling splits between other players and the local user.
        /// </summary>
        private void Proc_REPORT_SEND_BULLET(byte[] response, int length)     
        {
            CMDSSendBullet cmd = (CMDSSendBullet)NetUtil.BytesToStruct(response, 0, typeof(CMDSSendBullet));
            Pao.GetUserPao(cmd.userId).UpdateBulletTypeScore(cmd.bulletType);
            User.GetInstance(cmd.userId, false).CurrBulletType = cmd.bulletType;
          
            User.GetInstance(cmd.userId, false).Gold = cmd.userScore;

            // Only other players' bullets are queued on their cannon. The local user's display is
            // updated through the race panels instead.
            if (cmd.userId != User.Role.Id)
            {
                Pao.GetUserPao(cmd.userId).AddWaitingBullet(cmd);
                // DaJiang play shows race points (userJifen) as the score; every other mode shows
                // the gold score.
                if (Game.GetOne().isPlayingDaJiangType())
                {
                    Pao.GetUserPao(cmd.userId).UpdateScore(cmd.userJifen);
                }
                else
                {
                    Pao.GetUserPao(cmd.userId).UpdateScore(cmd.userScore);
                }
                // In DaJiang and DuiKang play, the diamond slot of another player's cannon is
                // reused for their remaining bullets. The count is also kept in LastBulletNum.
                if (Game.GetOne().isPlayingDaJiangType() || Game.GetOne().isPlayingDuiKangType())
                {
                    Pao.GetUserPao(cmd.userId).UpdateDiamond(cmd.leaveBulletCount);
                    User.GetInstance(cmd.userId, false).LastBulletNum = cmd.leaveBulletCount;
                }
            }
            else
            {

                // For the local user, each race panel that currently exists is updated: the bullet
                // count on RacePanel, and the diamond, bullet count and points on
                // DaJiangInGamePanel.
                if (RacePanel.GetOne())
                {
                    RacePanel.GetOne().SetCurrBulletNum(cmd.leaveBulletCount);
                }
                if (DaJiangInGamePanel.GetOne())
                {
                    Pao.GetUserPao(cmd.userId).UpdateDiamond((int)User.GetInstance(cmd.userId, false).Diamond);
                    DaJiangInGamePanel.GetOne().SetCurrBulletNum(cmd.leaveBulletCount);
                    DaJiangInGamePanel.GetOne().SetCurrentScore(cmd.userJifen);
                }

            }
        }
        
        private void Proc_REPORT_BULLET_COLLISION(byte[] response, int length)       
        {
        }

        private void Proc_REPORT_FISH_COLLISION(byte[] response, int length)      
        {
        }

        /// <summary>
        /// Handles a group of fish caught by one shot. The payload carries the shooter and a
        /// fixed-size fish array, of which only the first count entries are read.
        /// </summary>
        private void Proc_REPORT_CATCH_FISH_GROUP(byte[] response, int length)        
        {
            CMDSCatchFishGroup cmds = (CMDSCatchFishGroup)NetUtil.BytesToStruct(response, 0, typeof(CMDSCatchFishGroup));

            long totalCoin = 0L;
            // Only fish still present locally add their catchGold and play their death. An id the
            // client no longer knows is skipped without adding to the total.
            for (int i = 0; i < cmds.count; i++)
            {
                FishBase fish = FishBase.GetOne(cmds.fishes[i].fishId);
                if (fish != null)
                {
                    totalCoin = totalCoin + cmds.fishes[i].catchGold;
                    fish.FishDead(cmds.fishes[i], cmds.userId);
                    // A warhead kill replaces the running total with the warhead gold and stops
                    // the loop. For example, catches of 100 and 200, where the second fish is
                    // warhead-killed with 5000, give a total of 5000, not 5300.
                    if (fish.GetIsDantouDead())
                    {
                        totalCoin = fish.GetDantouDeadGold();
                        break;
                    }
                }
            }

            // The server's userScore is the shooter's new gold, replacing the local value instead
            // of adding the catch to it.
            User.GetInstance(cmds.userId, false).Gold = cmds.userScore;
            if (cmds.userId == User.Role.Id)
            {
               
                // For the local user, the catch is added to OutsideGold now and subtracted from
                // UserInfo.Role.OutsideGold after a delay of 3.
                User.GetInstance(cmds.userId, false).BaseInfo.OutsideGold += totalCoin;
                GlobalTaskQueue.AddTask(delegate()
                {
                    UserInfo.Role.OutsideGold -= totalCoin;
                
                }, 3f);
            }
            if (cmds.userId == User.Role.Id)
            {
                UserInfo.Role.shell = cmds.userDiamond;
            }
            // As in the user-info handlers, the diamond display is left alone in DaJiang and
            // DuiKang play, where that slot holds bullet counts.
            if (!Game.GetOne().isPlayingDaJiangType() && !Game.GetOne().isPlayingDuiKangType())
            {
                Pao.GetUserPao(cmds.userId).UpdateDiamond(cmds.userDiamond);
            }
        }

        /// <summary>
        /// A coroutine: it waits two seconds of scaled time, then sets the gain on the given
        /// cannon. It has to be started through a MonoBehaviour's StartCoroutine to run.
        /// </summary>
        private IEnumerator lateSetGain(Pao pao, long totalCoin)
        {
            yield return new WaitForSeconds(2f);
            pao.SetGainCoin(totalCoin);
        }



        /// <summary>
        /// A scene change shows the incoming-wave banner before WaterWave switches the scene.
        /// </summary>
        private void Proc_REPORT_CHANGE_SCENE(byte[] response, int length)     
        { 
            YuChaoLaiLin.Show();
            WaterWave.ChangeScene();
        }

        /// <summary>
        /// An energyCannon value of 1 turns the energy cannon on; any other value turns it off. The
        /// effect is applied to the reporting user's cannon.
        /// </summary>
        private void Proc_REPORT_ENERGY_CANNON(byte[] response, int length)      
        { 
            ReportChangeEnergyCannon cmd = (ReportChangeEnergyCannon)NetUtil.BytesToStruct(response, 0, typeof(ReportChangeEnergyCannon));

            bool isOpen = cmd.energyCannon == 1;
            Pao.GetUserPao(cmd.userId).SetEnergyCannon(isOpen);

            // The KuangBaoZi overlay belongs to the local user only, so it is shown or destroyed
            // only when the report is about them.
            if (cmd.userId == User.Role.Id)
            {
                if (isOpen)
                {
                    KuangBaoZi.Show();
                }
                else
                {
                    KuangBaoZi.Destroy();
                }
            }
        }

        /// <summary>
        /// Handles a lock result for any player. A fishId of -1 means no fish was locked; any other
        /// id shows the aim marker on that fish and is kept in cacheLockFishId.
        /// </summary>
        private void Proc_LOCK_FISH_RESPONSE(byte[] response, int length)       
        {
            LockFish cmd = (LockFish)NetUtil.BytesToStruct(response, 0, typeof(LockFish));
            // On a failed lock, the local user gets tip 3 and auto-fire on lock is turned off.
            if (cmd.fishId == -1)
            {
                if (cmd.userId == Demo.Common.Model.UserInfo.Role.Id)
                {
                    GameTipsPanel.Show(3, 20);
                    MousePos.SetLockAutoFire(false);
                }
            }
            else
            {
                // The cached fish id is later used by Proc_USE_LOCK_ITEM_RESPONSE to re-request a
                // lock on the same fish, if it still exists.
                Aim.Show(cmd.fishId, cmd.userId);
                if (cmd.userId == UserInfo.Role.Id)
                {
                    GameTipsPanel.Show(3, 20, false);
                    MousePos.SetLockAutoFire(true);
                }
                User.GetInstance(cmd.userId, false).cacheLockFishId = cmd.fishId;
            }
            // Lock types 103 and 104 set two separate big-lock flags, on both the user model and
            // the cannon view. Other types set neither flag.
            if (cmd.lockType == 103)
            {
                User.GetInstance(cmd.userId, false).isBigLocked = true;
                Pao.GetUserPao(cmd.userId).SetBigLock(true);
            }
            else if (cmd.lockType == 104)
            {
                User.GetInstance(cmd.userId, false).isBigLocked2 = true;
                Pao.GetUserPao(cmd.userId).SetBigLock2(true);
            }

            // These fields are written on every lock report, so the user is marked as locked with
            // lockFishId = -1 even when no fish was found.
            User.GetInstance(cmd.userId, false).IsLocked = true;
            User.GetInstance(cmd.userId, false).lockFishId = cmd.fishId;
        }

        /// <summary>
        /// Undoes every lock field set by the lock response, including both big-lock flags. The
        /// marker is hidden and lockFishId is reset to -1 whatever type of lock was active.
        /// </summary>
        private void Proc_UNLOCK_FISH_RESPONSE(byte[] response, int length)     
        {
            LockFish cmd = (LockFish)NetUtil.BytesToStruct(response, 0, typeof(LockFish));
            User.GetInstance(cmd.userId, false).IsLocked = false;
            User.GetInstance(cmd.userId, false).lockFishId = -1;
            Aim.HideAim(cmd.userId);
            if (cmd.userId == Demo.Common.Model.UserInfo.Role.Id)
            {
                GameTipsPanel.Show(3, 1, false);
                MousePos.SetLockAutoFire(false);
            }
            User.GetInstance(cmd.userId, false).isBigLocked = false;
            User.GetInstance(cmd.userId, false).isBigLocked2 = false;
            Pao.GetUserPao(cmd.userId).SetBigLock(false);
            Pao.GetUserPao(cmd.userId).SetBigLock2(false);
        }

        private void Proc_REPORT_FISH_APPEAR(byte[] response, int length)       
        {
            FishAppear cmd = (FishAppear)NetUtil.BytesToStruct(response, 0, typeof(FishAppear));
            FishNotice.GetOne(cmd.fishType, cmd.fishMsg);
        }

        /// <summary>
        /// The isLock value drives the freeze on every fish in both directions. The BingDong effect
        /// is shown only when freezing starts, not when it ends.
        /// </summary>
        private void Proc_REPORT_LOCK_SCREEN(byte[] response, int length)       
        {
            CMDSLockScreen cmd = (CMDSLockScreen)NetUtil.BytesToStruct(response, 0, typeof(CMDSLockScreen));
            FishBase.FreezeAllFishes(cmd.isLock);
            if (cmd.isLock)
            {
                BingDong.Show();
            }
        }

        #region 比赛场
        /// <summary>
        /// Entry to the race lobby. It loads fish paths, syncs time, and asks for race info and
        /// rewards, whose answers arrive on race commands 4 and 6.
        /// </summary>
        private void Proc_Race_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)       // 进入大厅比赛场协议，可能需要清除一些数据如果用户没退出过本模块
        {
            DebugLog.Info("=========Proc_Race_SELECT_GAME_SERVER_RESPONSE=============");
            FishPath.LoadPathData();
           
            RequestSender.Send_TIME_CHECK_REQUEST();//设置时间
            RequestSender.Send_GET_RACE_INFO_REQUEST();//比赛基本信息
            RequestSender.Send_GET_RACE_REWARD_ARRAY_REQUEST();//比赛奖励

            // On reconnect, the flag is consumed and the waiting and loading windows are left as
            // they are. Otherwise, both are closed.
            if (UserInfo.isChongLian == true)
            {
                UserInfo.isChongLian = false;
            }
            else
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0, 75);
            }
        }

        #region 比赛信息
        /// <summary>
        /// The race info is always saved in BaoMingPanel.CurrentRaceInfo. Outside a fishing round
        /// it refreshes the sign-up panel; inside one it refreshes RacePanel's bullet info, if that
        /// panel exists.
        /// </summary>
        private void Proc_GET_RACE_INFO_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            SManRenRaceInfo cmd = (SManRenRaceInfo)NetUtil.BytesToStruct(response, 0, typeof(SManRenRaceInfo));
            DebugLog.Info("=比赛信息-------回包");
            DebugLog.Info("=比赛信息-------回包" + cmd.signUpGold);
            DebugLog.Info("=比赛信息-------回包" + cmd.name);
            DebugLog.Info("=比赛信息-------回包" + cmd.peopleNum);
            DebugLog.Info("=比赛信息-------回包" + cmd.limitBulletCount);

            BaoMingPanel.CurrentRaceInfo=cmd;
            if (!Main.IsBuyuGaming())
            {
                BaoMingPanel.GetOne().UpdateRaceInfo();
            }
            else if (RacePanel.GetOne() != null)
            {
                RacePanel.GetOne().UpdateBulletNumInfo();
            }
        }
        #endregion

        #region    奖励
        /// <summary>
        /// The reward list is stored on BaoMingPanel first. The sign-up panel is redrawn only while
        /// the client is outside a fishing round.
        /// </summary>
        private void Proc_GET_RACE_REWARD_ARRAY_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            List<SRaceReward> cmd = NetUtil.BytesToStructs<SRaceReward>(response, 0, typeof(SRaceReward));
            BaoMingPanel.rewardList = cmd;
            if (!Main.IsBuyuGaming())
            {
                BaoMingPanel.GetOne().UpdateAward();
            }
        }
        #endregion
        #region 报名人数
        /// <summary>
        /// The payload is a single int: the number of people currently signed up. It is shown only
        /// if the waiting panel exists.
        /// </summary>
        private void Proc_REPORT_CUR_RACE_PEOPLE_NUM(byte[] response, int length)
        {
            int cmd = (int)NetUtil.BytesToStruct(response, 0, typeof(int));
            BaoMingWatingPanel p=BaoMingWatingPanel.GetOne();
            if (p != null)
            {
                p.SetCurrentUser(cmd);
            }
        }
        #endregion
        #region 报名
        /// <summary>
        /// Success moves the sign-up panel into the signed-up state. Failure shows the server's
        /// reason in a toast.
        /// </summary>
        private void Proc_SIGNUP_RACE_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            DebugLog.Info("报名-回包" + cmd.isSuccessed);
            if (cmd.isSuccessed)
            {
                if (BaoMingPanel.GetOne() != null)
                {
                    BaoMingPanel.GetOne().SetStateSignedUp();
                }
            }
            else
            {
                MessageToast.Show("报名失败 : " + cmd.reason);
            }
        }
        #endregion

        #region  退赛
        /// <summary>
        /// Only a successful quit changes the sign-up panel. A failed quit is logged and nothing
        /// more.
        /// </summary>
        private void Proc_QUIT_RACE_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            DebugLog.Info("退赛-回包" + cmd.isSuccessed);
            if (cmd.isSuccessed)
            {
                if (BaoMingPanel.GetOne() != null)
                {
                    BaoMingPanel.GetOne().SetStateQuited();
                }
            }
        }
        #endregion
        #region 进场可以比赛了
        private void Proc_REPORT_USER_RACE_START(byte[] response, int length)
        {
        }
        #endregion
        #region 比赛没炮弹了,没炮弹了比赛就结束了
        private void Proc_REPORT_USER_RACE_END(byte[] response, int length)
        {
        }
        #endregion

        #region 比赛剩余时间
        /// <summary>
        /// The remaining seconds go to the race rank panel when it exists.
        /// </summary>
        private void Proc_GET_RACE_LEAVE_TIME_RESPONSE(byte[] response, int length)
        {
            SLeaveTime cmd = (SLeaveTime)NetUtil.BytesToStruct(response, 0, typeof(SLeaveTime));
            RankListPanel p = RankListPanel.GetOne();
            if (p != null)
            {
                p.SetRemainTime(cmd.seconds);
            }
            DebugLog.Info("-==时间更新收包 " + cmd.seconds);
        }
        #endregion
        #region 比赛排行榜
        /// <summary>
        /// Each entry is logged, then the whole list is passed to the race rank panel if it exists.
        /// </summary>
        private void Proc_GET_RACE_RANK_ARRAY_RESPONSE(byte[] response, int length)
        {
            List<SRaceRank> cmd = NetUtil.BytesToStructs<SRaceRank>(response, 0, typeof(SRaceRank));
            foreach (SRaceRank userRank in cmd)
            {
                DebugLog.Info("=============  cmd.nick " + userRank.nick);
                DebugLog.Info("=============  cmd.leaveBulletCount " + userRank.leaveBulletCount);
                DebugLog.Info("=============  cmd.raceGold " + userRank.raceGold);
            }
            RankListPanel p = RankListPanel.GetOne();
            if (p != null)
            {
                p.SetRankList(cmd);
            }
        }

        #endregion
        #region 命中比赛奖励
        /// <summary>
        /// Only the first entry is checked. A positive rank and a positive user id mark the race as
        /// finished and show the award list. It then requests the remaining time and rankings,
        /// whose answers come back on race commands 21 and 23 to fill RankListPanel.
        /// </summary>
        private void Proc_REPORT_RACE_RESULT(byte[] response, int length)
        {
            List<SReportRaceResult> cmd = NetUtil.BytesToStructs<SReportRaceResult>(response, 0, typeof(SReportRaceResult));
            if (cmd.Count > 0)
            {
                if (cmd[0].rank > 0 && cmd[0].userId > 0)
                {
                    RacePanel.GetOne().raceState = RaceState.finished;
                    RacePanel.GetOne().raceAward.Show(cmd);
                    RequestSender.Send_GET_RACE_LEAVE_TIME_REQUEST();
                    RequestSender.Send_GET_RACE_RANK_ARRAY_REQUEST();
                }
            }
        }
        #endregion

        /// <summary>
        /// The race version of the leave report. For the local user, the round ends and the close
        /// callback is cleared, so a later server close does not exit the round again.
        /// </summary>
        private void Proc_REPORT_USER_LEAVE_TABLE_RACE(byte[] response, int length)        // 广播其他人离开游戏桌
        {
            DebugLog.Info("====Proc_REPORT_USER_LEAVE_TABLE_RACE ");
            UserMessage cmd = (UserMessage)NetUtil.BytesToStruct(response, 0, typeof(UserMessage));
            if (cmd.userId == UserInfo.Role.Id)
            {
                if (Main.IsBuyuGaming())
                {
                    Director.ExitRoundGame();
                    Demo.Common.Controller.GameServerClose.OnGameServerCloseCallback = null;
                }
            }
            else
            {
                // For other players, the user is removed and the seats refreshed before their
                // bullets are killed. This is the reverse of the order used by the lobby and
                // DaJiang leave handlers.
                if (Main.IsBuyuGaming())
                {
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                    Bullet.KillByOwnerId(cmd.userId);
                }
            }
        }
        #endregion

        /// <summary>
        /// The bag is refreshed whatever the result, so the item count stays in step with the
        /// server.
        /// </summary>
        private void Proc_USE_LOCK_ITEM_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (!cmd.isSuccessed)
            {
                MessageToast.Show(cmd.reason);
            }
            else
            {
                // On success, if the previously locked fish is still in fishMap, a lock request is
                // sent for it again.
                if (FishBase.fishMap.ContainsKey(User.Role.cacheLockFishId))
                {
                    RequestSender.Send_LOCK_FISH_REQUEST(User.Role.cacheLockFishId);
                }
                else
                {
                    // With no cached fish to lock, auto-fire stops and tip 3 is shown. The local
                    // user is marked as locked with no target (-1), waiting for a fish to be
                    // chosen.
                    MousePos.SetAutoFire(false);
                    GameTipsPanel.Show(3, 1, true);
                    User.Role.IsLocked = true;
                    User.Role.lockFishId = -1;
                }
            }
        }
       
        private void Proc_REPORT_USE_LOCK_ITEM(byte[] response, int length)
        {
            DebugLog.Info("=-------Proc_REPORT_USE_LOCK_ITEM");
        }
        /// <summary>
        /// The freeze, bomb and call-fish item responses follow the same pattern: refresh the bag,
        /// then show the server's reason only on failure. The visible effects come from the
        /// matching report commands.
        /// </summary>
        private void Proc_USE_FREEZE_ITEM_RESPONSE(byte[] response, int length)//冰冻道具回包
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            DebugLog.Info("=-------Proc_USE_FREEZE_ITEM_RESPONSE");
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (!cmd.isSuccessed)
            {
                MessageToast.Show(cmd.reason);
            }
        }
        private void Proc_REPORT_USE_FREEZE_ITEM(byte[] response, int length)
        {
            DebugLog.Info("=-------Proc_REPORT_USE_FREEZE_ITEM");

        }

        private void Proc_USE_BOMB_ITEM_RESPONSE(byte[] response, int length)//炸弹道具回包
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            DebugLog.Info("=-------Proc_USE_BOMB_ITEM_RESPONSE炸弹");
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (!cmd.isSuccessed)
            {
                MessageToast.Show(cmd.reason);
            }
        }
        /// <summary>
        /// Plays the bomb effect at a fixed screen position for whoever used the item. The payload
        /// is not read.
        /// </summary>
        private void Proc_REPORT_USE_BOMB_ITEM(byte[] response, int length)//囍果炸弹
        {
            DebugLog.Info("=-------Proc_REPORT_USE_BOMB_ITEM   炸弹");

            HeDan.Show(new Vector3(960, 540, 0));
        }

        private void Proc_USE_CALLFISH_ITEM_RESPONSE(byte[] response, int length)//回音海螺道具回包
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            DebugLog.Info("=-------Proc_USE_CALLFISH_ITEM_RESPONSE回音螺");
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (!cmd.isSuccessed)
            {
                MessageToast.Show(cmd.reason);
            }
        }
        /// <summary>
        /// Stores the caller as lastCallFishUserId on FishBase, so later fish logic can tell who
        /// summoned fish.
        /// </summary>
        private void Proc_REPORT_USE_CALLFISH_ITEM(byte[] response, int length)//回音海螺
        {
            UserMessage cmd = (UserMessage)NetUtil.BytesToStruct(response, 0, typeof(UserMessage));
            FishBase.lastCallFishUserId = cmd.userId;
            DebugLog.Info("=-------Proc_REPORT_USE_CALLFISH_ITEM  回音螺");

        }


        /// <summary>
        /// Handles fish killed by a skill. The type decides how the caught fish die: 2 and 3 are
        /// chain lightning, 4 is a warhead kill of the main fish, and any other type is an
        /// explosion.
        /// </summary>
        private void Proc_REPORT_SKILL_CATCH_FISH_LIST(byte[] response, int length)//技能类型的 鱼 死掉
        {
            SkillCatchFishList cmd = (SkillCatchFishList)NetUtil.BytesToStruct(response, 0, typeof(SkillCatchFishList));
            FishBase fish = FishBase.GetOne(cmd.fishId);
            // Only type 1 continues when the main fish is missing locally. So for types 2, 3 and
            // 4, the fish is never null past this point.
            if ((cmd.type != 1) && fish == null)//1 炸弹 不需要处理
            {
                return;
            }

            // The main fish dies with no extra delay. It records the total gold of the whole
            // group, and its iTween is destroyed so its path movement stops.
            if (fish != null)
            {
                fish.AddDeadDelayTime(0);
                DebugLog.Info("==========mainfish 总钱数=========="+cmd.totalGold);
                
                 fish.SetMainFishTotalGold(cmd.totalGold);
                iTween.Destroy(fish.GetComponent<iTween>());
            }
            DebugLog.Info("=-------Proc_REPORT_SKILL_CATCH_FISH_LIST  死一群鱼 "+cmd.type+" "+cmd.fishId+" "+cmd.totalGold);
            // For types 2 and 3, each caught fish still present is marked as an electric death and
            // stopped. Its local position is then collected as an end point for the lightning
            // drawn from the main fish.
            if (cmd.type == 2 || cmd.type == 3)
            {
                List<Vector3> vList = new List<Vector3>();

                for (int i = 0; i < cmd.catchFishes.Length; i++)
                {
                    FishBase f = FishBase.GetOne(cmd.catchFishes[i]);
                    if (f != null)
                    {
                        f.SetDianManDead(true);
                        iTween.Destroy(f.GetComponent<iTween>());
                        vList.Add(f.transform.localPosition);
                    }
                }

                if (cmd.type == 2)
                {
                    ShanDianLian.ShowMulti(fish.transform.localPosition, vList.ToArray());
                }
                else
                {
                    ShanDianLian.ShowMulti(fish.transform.localPosition, vList.ToArray());
                }
            }
            else if (cmd.type == 4)
            {
                // For type 4, the main fish is looked up again and marked as a warhead death
                // carrying the total gold and the warhead multiplier, with a dead delay of 1.
                FishBase f = FishBase.GetOne(cmd.fishId);
                if (f != null)
                {
                    f.SetDanTouDead(true, cmd.totalGold, cmd.dantouMul);
                    f.AddDeadDelayTime(1);
                    iTween.Destroy(f.GetComponent<iTween>());

                }
            }
            else
            {
                // Every other type, type 1 included, marks each listed fish still present as an
                // explosion death with a dead delay of 1.
                for (int i = 0; i < cmd.catchFishes.Length; i++)
                {
                    FishBase f = FishBase.GetOne(cmd.catchFishes[i]);
                    if (f != null)
                    {
                        f.SetZhaDanDead(true);
                        f.AddDeadDelayTime(1);
                        iTween.Destroy(f.GetComponent<iTween>());
                    }
                }
            }
        }
        
        /// <summary>
        /// The first step of warhead use. Success shows tip 9 and the glow on the local cannon
        /// while the warhead waits for a target. Failure resets readyDanTouType to 0 and shows the
        /// reason.
        /// </summary>
        private void Proc_USE_DANTOU_ITME_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!cmd.isSuccessed)
            {
                MessageToast.Show(cmd.reason);
                User.Role.readyDanTouType = 0;
            }
            else
            {
                GameTipsPanel.Show(9, 100f, true);//使用成功才提示
                Pao.GetRolePao().ShowJuGuangFx(true);
              
            }


            DebugLog.Info("=-------Proc_USE_DANTOU_ITME_RESPONSE  弹头");
        }   
        /// <summary>
        /// The second step of warhead use. Success hides the tip, clears readyDanTouType and the
        /// glow, and refreshes the bag. Failure shows a toast asking the player to click a golden
        /// fish.
        /// </summary>
        private void Proc_USE_DANTOU_CATCH_FISH_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("=-------Proc_USE_DANTOU_CATCH_FISH_RESPONSE  弹头");
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!cmd.isSuccessed)
            {
                MessageToast.Show("请点击黄金鱼使用");
            }
            else
            {
                GameTipsPanel.Show(9, 100f, false);
                User.Role.readyDanTouType = 0;
                Pao.GetRolePao().ShowJuGuangFx(false);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        } 
        /// <summary>
        /// Shows the warhead effect on the target fish for whichever user fired it. Nothing is
        /// shown if the fish is already gone locally.
        /// </summary>
        private void Proc_REPORT_USE_DANTOU_ITEM(byte[] response, int length)//弹神
        {


            DanTouCatchFish cmd = (DanTouCatchFish)NetUtil.BytesToStruct(response, 0, typeof(DanTouCatchFish));
            FishBase fish = FishBase.GetOne(cmd.fishId);
            if (fish != null)
            {
                DanTou.Show(fish.gameObject, cmd.userId,cmd.dantouType);
            }
            DebugLog.Info("=-------Proc_REPORT_USE_DANTOU_ITEM  弹头");
        }
        /// <summary>
        /// When the mechanical boss appears, FishBase.Kuaidianpao runs, all bullets on screen are
        /// cleared, and the boss banner is shown. The panel's zhongtujinchang flag is reset to
        /// false first.
        /// </summary>
        private void Proc_REPORT_BOSS_SHIRENYU_APPEAR(byte[] response, int length)
        {
            FishBase.Kuaidianpao();
            Bullet.ClearAll();
            JiXieBossPanel.GetOne().zhongtujinchang = false;
            BossLaiXi.Show(FishType.Fish_JixieBoss, true);

        }
        /// <summary>
        /// Shows the lost gold as a negative number on the user, then refreshes user info from the
        /// server. The reported fish is treated as a JixieXiao and grown.
        /// </summary>
        private void Proc_REPORT_CHANGE_FISH(byte[] response, int length)
        {
            ChangeFish cmd = (ChangeFish)NetUtil.BytesToStruct(response, 0, typeof(ChangeFish));
            MissDongHua.Show(cmd.userId,"-"+cmd.lostGold);
            PackSender.GetUserInfo(true);
            ((JixieXiao)FishBase.GetOne(cmd.fishId)).ChangeBigger();
        }
        private void Proc_REPORT_BOSS_SHIRENYU_DISAPPEAR(byte[] response, int length)
        {
            JiXieBossPanel.GetOne().JixieBossHide();
        }
        private void Proc_REPORT_XIAO_SHIRENYU_DISAPPEAR(byte[] response, int length)
        {
            JiXieBossPanel.GetOne().JixieXiaoDisapear();
        }
        /// <summary>
        /// Each entry shows the added gold and a coin animation from that user's cannon top to
        /// their coin position. User info is refreshed once after all entries, not once per entry.
        /// </summary>
        private void Proc_REPORT_JINSHIRENYU_ADDGOLD(byte[] response, int length)
        {
            List<FishAddGold> cmds = NetUtil.BytesToStructs<FishAddGold>(response, 0, typeof(FishAddGold));
            foreach (FishAddGold cmd in cmds)
            {
                MissDongHua.Show(cmd.userId, "+" + cmd.gold, 2f,0);

                JinbiFrame.showCoin(Pao.GetUserPao(cmd.userId).GetPaoUpPos(), Pao.GetUserPao(cmd.userId).GetCoinPositon(), 4, true, true,0,0);
            }
            PackSender.GetUserInfo(true);
        }
        /// <summary>
        /// The two call-boss reports switch JiXieBossPanel.CanCallBoss on and off. The flag is only
        /// set while the panel exists.
        /// </summary>
        private void Proc_REPORT_START_CALLSRY(byte[] response, int length)
        {
            if (JiXieBossPanel.GetOne() != null)
                JiXieBossPanel.GetOne().CanCallBoss = true;
        }
        private void Proc_REPORT_END_CALLSRY(byte[] response, int length)
        {
            if (JiXieBossPanel.GetOne() != null)
                JiXieBossPanel.GetOne().CanCallBoss = false;
        }
        /// <summary>
        /// Only the bag is refreshed; the visible result arrives through command 257.
        /// </summary>
        private void Proc_USE_CALLSRY_ITEM_RESPONSE(byte[] response, int length)
        {
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }
        /// <summary>
        /// Records the caller in FishBase.lastCallFishUserId, just as the call-fish report does,
        /// then shows the summoning effect for that user.
        /// </summary>
        private void Proc_REPORT_USE_CALLSRY_ITEM(byte[] response, int length)
        {
            UserMessage cmd = (UserMessage)NetUtil.BytesToStruct(response, 0, typeof(UserMessage));
            FishBase.lastCallFishUserId = cmd.userId;
            ShenDengSRY.Show(cmd.userId);
        }
        /// <summary>
        /// The payload is a single long gold value, passed to step 6 of the newbie guide.
        /// </summary>
        private void Proc_CLIENT_KILL_FISH_RESPONSE(byte[] response, int length)
        {
            long gold = (long)NetUtil.BytesToStruct(response, 0, typeof(long));
            NewbieGuide.Step6(gold);



        }
        /// <summary>
        /// The payload is a single long gold value. Coins fly from the origin to the local cannon,
        /// the score panel shows the gold at the cannon top, and the boss part of the beginner
        /// guide is marked finished.
        /// </summary>
        private void Proc_CLIENT_KILL_BOSS_RESPONSE(byte[] response, int length)
        {
            long gold = (long)NetUtil.BytesToStruct(response, 0, typeof(long));

            JinbiFrame.showCoin(Vector3.zero, Pao.GetRolePao().transform.localPosition, 5, true, true, 0, 0);
            ScorePanel.GetOne(UserInfo.Role.Id, Pao.GetRolePao().GetPaoUpPos(), gold, "奖金鲨鱼", 1, 0);
            Window_BeginnerGuide.GetOne().OnFinishBossDaoDanGuide();
        }
        /// <summary>
        /// Another player's lottery draw is shown. A report about the local user is ignored.
        /// </summary>
        private void Proc_REPORT_USER_CHOUJIANG(byte[] response, int length)
        {
            CaijinChoujiang_OtherUser cmd = (CaijinChoujiang_OtherUser)NetUtil.BytesToStruct(response, 0, typeof(CaijinChoujiang_OtherUser));
            if (cmd.userId != User.Role.Id)
            { 
                   ChouJiangZhong.Show(cmd); 
    }
        }
        /// <summary>
        /// The payload is a long. A negative value means the exchange failed. Any other value
        /// becomes both the MoJing count and the local user's gold.
        /// </summary>
        private void Proc_EXCHANGE_LONGjING_RESPONSE(byte[] response, int length)
        {
            long gold = (long)NetUtil.BytesToStruct(response, 0, typeof(long));
            if (gold < 0)
            {
                MessageToast.Show("兑换失败！");
                return;
            }
            MoJingModel.Instance.MoJingNum = gold;
            Demo.Buyu.Model.User.Role.Gold =gold; 

            MessageToast.Show("兑换成功，获取了100万龙晶！");  
        }

        /// <summary>
        /// The payload is a single float of remaining boss time. It is applied only while the
        /// countdown panel exists.
        /// </summary>
        private void Proc_GET_BOSS_LEAVE_TIME_RESPONSE(byte[] response, int length)//boss剩余时间
        {
            float restTime = (float)NetUtil.BytesToStruct(response, 0, typeof(float));
          

            if (BossCountDownPanel.GetOne())
            {
                BossCountDownPanel.GetOne().SetEndTime(restTime);
            }
        }


        /// <summary>
        /// All five skin handlers do nothing while the JuLong pet mode is running. Outside it, this
        /// one replaces the local skin list and reopens the cannon-change panel on its skin tab, if
        /// that panel is open.
        /// </summary>
        private void Proc_REPORT_USER_SKIN_ARRAY(byte[] response, int length)//新增用户皮肤列表消息
        {
            if (!Demo.Common.Model.Game.GetOne().isPlayingJuLong())
            {
                List<UserSkin> cmds = NetUtil.BytesToStructs<UserSkin>(response, 0, typeof(UserSkin));
                Demo.Common.Model.UserCannons.SetSkinList(cmds);
                if (PaoChange.GetOne() != null)
                {
                    PaoChange.Show(PaoChange.PaoType.skinPao);
                }
            }
        }
        /// <summary>
        /// Applies each listed user's skin to their cannon view and redraws the sprite, covering
        /// everyone already at the table.
        /// </summary>
        private void Proc_REPORT_GAME_ALL_USERS_SKIN_ARRAY(byte[] response, int length)//新增用户皮肤使用情况
        {
            if (!Demo.Common.Model.Game.GetOne().isPlayingJuLong())
            {
                List<UserSkin> cmds = NetUtil.BytesToStructs<UserSkin>(response, 0, typeof(UserSkin));
                foreach (UserSkin cmd in cmds)
                {
                    Pao.GetUserPao(cmd.userId).SetSkinId(cmd.skinId).ChangePaoSprite();
                }
            }
        }
        private void Proc_REPORT_ENTER_GAME_USER_SKIN(byte[] response, int length)//新增单个皮肤使用情况
        {
            if (!Demo.Common.Model.Game.GetOne().isPlayingJuLong())
            {
                UserSkin cmd = (UserSkin)NetUtil.BytesToStruct(response, 0, typeof(UserSkin));
                Pao.GetUserPao(cmd.userId).SetSkinId(cmd.skinId).ChangePaoSprite();
            }
        }
        /// <summary>
        /// The single-user skin reports (263 and 266) decode one UserSkin and apply it the same way
        /// the full array does.
        /// </summary>
        private void Proc_REPORT_USER_CANNON_SKIN(byte[] response, int length)
        {
            if (!Demo.Common.Model.Game.GetOne().isPlayingJuLong())
            {
                UserSkin cmd = (UserSkin)NetUtil.BytesToStruct(response, 0, typeof(UserSkin));
                Pao.GetUserPao(cmd.userId).SetSkinId(cmd.skinId).ChangePaoSprite();
            }
        }
        /// <summary>
        /// A failed skin change shows the server's reason. A successful one changes nothing here;
        /// the new skin comes through the skin reports.
        /// </summary>
        private void Proc_CHANGE_CANNON_SKIN_RESPONSE(byte[] response, int length)//新增皮肤切换请求响应
        {
            if (!Demo.Common.Model.Game.GetOne().isPlayingJuLong())
            {
                ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
                if (!cmd.isSuccessed)
                {
                    MessageToast.Show(cmd.reason);
                }
            }
        }


         /// <summary>
         /// The three bounty commands pass their decoded struct straight to Window_TaskXuanShang:
         /// start opens the window, update sets task progress, and end reports someone finishing.
         /// </summary>
         private void Proc_CMD_XUANSHANG_MULTI_START(byte[] response, int length)//悬赏令
        {
           XuanshangConfigStart cmd = (XuanshangConfigStart)NetUtil.BytesToStruct(response, 0, typeof(XuanshangConfigStart));
           Window_TaskXuanShang.show(cmd);
        }

        private void Proc_CMD_XUANSHANG_MULTI_UPDATE(byte[] response, int length)//悬赏令
        {
            XuanshangUpdate cmd = (XuanshangUpdate)NetUtil.BytesToStruct(response, 0, typeof(XuanshangUpdate));
            Window_TaskXuanShang.setTaskInfo(cmd);
            
        }

        private void Proc_CMD_XUANSHANG_MULTI_END(byte[] response, int length)//悬赏令
        {
            XuanshangEnd cmd = (XuanshangEnd)NetUtil.BytesToStruct(response, 0, typeof(XuanshangEnd));
            Window_TaskXuanShang.someoneDone(cmd);
        }

        #region 对抗场大厅

        /// <summary>
        /// Entry to the Pk2DanTou lobby. Race info, table list and rewards are requested before the
        /// path data loads; their answers arrive on this mode's commands 4, 8 and 6.
        /// </summary>
        private void Proc_Pk2DanTou_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            RequestSender.Pk2Dantou_Send_GET_RACE_INFO_REQUEST();
            RequestSender.Pk2Dantou_Send_GET_TABLE_INFO_ARRAY_REQUEST();
            RequestSender.Pk2Dantou_Send_GET_RACE_REWARD_ARRAY_REQUEST();
            FishPath.LoadPathData();

            RequestSender.Send_TIME_CHECK_REQUEST();//设置时间

            // As in the race lobby, a reconnect only clears the reconnect flag, while a normal
            // entry closes the waiting and loading windows.
            if (UserInfo.isChongLian == true)
            {
                UserInfo.isChongLian = false;
            }
            else
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0, 75);
            }
        }

        #region 比赛信息
        /// <summary>
        /// Bullet total and race duration are stored in static fields on Pk2DanTouInGamePanel, so
        /// they are available when the in-game panel opens. The lobby panel, if open, shows the
        /// table count and opening hours.
        /// </summary>
        private void Proc_Pk2DanTou_GET_RACE_INFO_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            RaceInfo cmd = (RaceInfo)NetUtil.BytesToStruct(response, 0, typeof(RaceInfo));

            Pk2DanTouInGamePanel.TotalBulletNum = cmd.bulletCount;
            Pk2DanTouInGamePanel.TotalTime = cmd.totalTime;//接到服务器给的时间

            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().SetEmptyTable(cmd.maxTableId);//出桌子

                Pk2DanTouPanel.GetOne().SetOpeningTime(cmd.startTime, cmd.endTime);//开放时间
            }
        }
        #endregion

        #region    奖励

        /// <summary>
        /// The reward list is kept in a static field, so a lobby panel opened later can use it. An
        /// open panel is updated immediately.
        /// </summary>
        private void Proc_Pk2DanTou_GET_RACE_REWARD_ARRAY_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            Pk2DanTouPanel.RewardList = NetUtil.BytesToStructs<RaceReward>(response, 0, typeof(RaceReward));
            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().SetReward(Pk2DanTouPanel.RewardList);
            }
        }
        #endregion



        /// <summary>
        /// The static seat map is rebuilt from the full table list before the lobby panel, if open,
        /// redraws from it.
        /// </summary>
        private void Proc_Pk2DanTou_GET_TABLE_INFO_ARRAY_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            List<InTableUser> cmds = NetUtil.BytesToStructs<InTableUser>(response, 0, typeof(InTableUser));

            Pk2DanTouPanel.SetTableUserMap(cmds);

            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().UpdateTableUserList();
            }
        }

        /// <summary>
        /// Only a failure is shown. The seat itself arrives through the enter-table report (11).
        /// </summary>
        private void Proc_Pk2DanTou_ENTER_RACE_TABLE_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!cmd.isSuccessed)
            {
                MessageToast.Show(cmd.reason);
            }


        }

        /// <summary>
        /// The seat map is updated before anything is drawn. So when the local user's own entry is
        /// reported, the table-match check below already sees their new table.
        /// </summary>
        private void Proc_Pk2DanTou_REPORT_USER_ENTER_RACE_TABLE(byte[] response, int length)//有人进入房间
        {
            InTableUser cmd = (InTableUser)NetUtil.BytesToStruct(response, 0, typeof(InTableUser));

            Pk2DanTouPanel.UpdateTableUserMap(cmd);

            if (Pk2DanTouPanel.GetOne())
            {
                Pk2DanTouPanel.GetOne().SetTableUser(cmd);

                // Table details are shown only when the entering user sits at the same table as
                // the local user, which includes the local user's own arrival.
                if (Pk2DanTouPanel.TableUserMap.ContainsKey(UserInfo.Role.Id))
                {
                    if (cmd.tableId == Pk2DanTouPanel.TableUserMap[UserInfo.Role.Id].tableId)
                    {
                        Pk2DanTouPanel.GetOne().ShowTableInfo(cmd.tableId);
                    }
                }
            }
        }

        /// <summary>
        /// A failed leave shows a fixed "cannot leave yet" toast; success is handled by the leave
        /// report (14).
        /// </summary>
        private void Proc_Pk2DanTou_LEAVE_RACE_TABLE_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));

            if (!cmd.isSuccessed)
            {
                MessageToast.Show("暂时不能离开");
            }
        }

        /// <summary>
        /// Reports about users not in the seat map are ignored. For known users, the stored entry
        /// replaces the decoded one, so the seat that gets cleared is the one held locally.
        /// </summary>
        private void Proc_Pk2DanTou_REPORT_USER_LEAVE_RACE_TABLE(byte[] response, int length)//有人离开房间
        {
            InTableUser cmd = (InTableUser)NetUtil.BytesToStruct(response, 0, typeof(InTableUser));
            if (!Pk2DanTouPanel.TableUserMap.ContainsKey(cmd.userId))
            {
                return;
            }

            cmd = Pk2DanTouPanel.TableUserMap[cmd.userId];

            Pk2DanTouPanel.RemoveTableUserMap(cmd);

            if (Pk2DanTouPanel.GetOne())
            {
                Pk2DanTouPanel.GetOne().EmptyTableUser(cmd);
                // Only the local user's own departure closes the table view on the lobby panel.
                if (cmd.userId == UserInfo.Role.Id)
                {
                    Pk2DanTouPanel.GetOne().LeaveTable();
                }
            }
        }
     
        #endregion


        #region 比赛场 子协议
        #region 准备回包
        /// <summary>
        /// A failed ready request shows a fixed toast; the ready state itself comes through command
        /// 23.
        /// </summary>
        private void Proc_READY_RESPONSE(byte[] response, int length)//result 用户比赛数据
        {
            ResultResponse cmd = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));

            if (!cmd.isSuccessed)
            {
                MessageToast.Show("没有准备成功");
            }
        }
        #endregion

        #region 有人准备了
        /// <summary>
        /// Reads the user's seat entry from the map, sets the new ready status, and writes the
        /// entry back before the lobby panel redraws both the table and the seat.
        /// </summary>
        private void Proc_REPORT_USER_READY(byte[] response, int length)
        {
            UserReadyStatus cmd = (UserReadyStatus)NetUtil.BytesToStruct(response, 0, typeof(UserReadyStatus));

            InTableUser itu = Pk2DanTouPanel.TableUserMap[cmd.userId];
            itu.status = cmd.status;
            Pk2DanTouPanel.UpdateTableUserMap(itu);

            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().UpdateTableUser(itu);
                Pk2DanTouPanel.GetOne().UpdateInTableUser(itu);
            }
        }
        #endregion

        #region 比赛场开发开始，可以开炮了，时间倒计时也开始了
        private void Proc_REPORT_RACE_START(byte[] response, int length)
        {
        }
        #endregion

        #region 比赛场结束
        /// <summary>
        /// Only acts while the in-game panel exists. It marks the race finished and requests the
        /// remaining time and rankings, whose answers arrive on commands 27 and 29 to fill
        /// Pk2DanTouRankListPanel.
        /// </summary>
        private void Proc_Pk2DanTou_REPORT_RACE_END(byte[] response, int length)
        {
            if (Pk2DanTouInGamePanel.GetOne() != null)
            {
                Pk2DanTouInGamePanel.GetOne().raceState = Pk2DanTouState.finished;
                RequestSender.Pk2Dantou_Send_GET_RACE_LEAVE_TIME_REQUEST();
                RequestSender.Pk2Dantou_Send_GET_RACE_RANK_ARRAY_REQUEST();
            }
        }
        #endregion

        /// <summary>
        /// Works like the DaJiang leave handler. The local user is sent to the main scene only if
        /// the race has not finished; other players are removed from the table.
        /// </summary>
        private void Proc_Pk2DanTou_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
        {
            UserMessage cmd = (UserMessage)NetUtil.BytesToStruct(response, 0, typeof(UserMessage));
            DebugLog.Info("其他人离开游戏 " + cmd.userId);
            if (cmd.userId == UserInfo.Role.Id)
            {
                if (Pk2DanTouInGamePanel.GetOne().raceState != Pk2DanTouState.finished && Main.IsBuyuGaming())
                {
                    Director.ExitRoundGame();
                    Demo.Common.Controller.GameServerClose.OnGameServerCloseCallback = null;
                    SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_None, false);
                }
            }
            else
            {
                if (Main.IsBuyuGaming())
                {
                    Bullet.KillByOwnerId(cmd.userId);        // 当有人发生进入该模块时会刷新用户池，这里不同
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                }
            }
        }
        #endregion

        #region 比赛排行榜
        /// <summary>
        /// The decoded ranking goes to the Pk2DanTou rank panel, only while it exists.
        /// </summary>
        private void Proc_Pk2DanTou_GET_RACE_RANK_ARRAY_RESPONSE(byte[] response, int length)
        {
            List<SRaceRank> cmd = NetUtil.BytesToStructs<SRaceRank>(response, 0, typeof(SRaceRank));

            Pk2DanTouRankListPanel p = Pk2DanTouRankListPanel.GetOne();
            if (p != null)
            {
                p.SetRankList(cmd);
            }
        }

        #endregion

        #region 比赛剩余时间
        /// <summary>
        /// The remaining seconds go to the Pk2DanTou rank panel, only while it exists.
        /// </summary>
        private void Proc_Pk2DanTou_GET_RACE_LEAVE_TIME_RESPONSE(byte[] response, int length)
        {
            SLeaveTime cmd = (SLeaveTime)NetUtil.BytesToStruct(response, 0, typeof(SLeaveTime));

            Pk2DanTouRankListPanel p = Pk2DanTouRankListPanel.GetOne();
            if (p != null)
            {
                p.SetRemainTime(cmd.seconds);
            }
        }
        #endregion

        #region 命中比赛奖励
        private void Proc_Pk2DanTou_REPORT_RACE_RESULT(byte[] response, int length)
        {
            List<SReportRaceResult> cmd = NetUtil.BytesToStructs<SReportRaceResult>(response, 0, typeof(SReportRaceResult));
        }

        #endregion

        /// <summary>
        /// Holds the shared Proc returned by GetOne. It stays null until the first GetOne call.
        /// </summary>
        public static Proc instance = null;
    }
}
