/*
 * Turns client actions into outgoing server requests. Each public static method picks one
 * Message_First_CMD value and sometimes builds a payload from its arguments, from SdkOthers device
 * and channel queries, from CalcUtil version values or from shared state in UserInfo, the stored
 * user session and Model.Game, then passes both to NetUtil. Most methods go through the
 * SendGameRequest wrappers at the top, which forward unchanged. A few call NetUtil directly, and
 * three assemble a header-only packet and write it to GlobalSocket themselves. The class keeps no
 * state, so call order matters only where a payload reads shared state that must already hold
 * current values, such as the reconnect request. Replies are not read anywhere here.
 */
using System.Collections.Generic;

using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Lib;
using SdkConnect;
using UnityEngine;

namespace Demo.Common.Network
{
    /// <summary>
    /// Has only static members and no fields, so nothing is created, cached or disposed. Every
    /// method is a one-shot send built from its arguments and whatever shared state it reads at
    /// call time.
    /// </summary>
    public class PackSender
    {
        /// <summary>
        /// 基础封包发送
        /// </summary>
        /// <param name="cmd"></param>
        public static void SendGameRequest(Message_First_CMD cmd)
        {
            // Entry point for requests that carry no body. Most payload-less methods below end
            // here, so they all share whatever this NetUtil call does with a bare command.
            NetUtil.SendGameRequest(cmd);
        }
        /// <summary>
        /// 泛型封包发送
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <param name="msg"></param>
        public static void SendGameRequest<T>(Message_First_CMD cmd, T msg)
        {
            // T is normally inferred from the argument at the call site, so a bare int, a uint, a
            // long and a request struct each reach NetUtil under a different T. Passing a value of
            // another numeric type changes which generic instantiation runs.
            NetUtil.SendGameRequest<T>(cmd, msg);
        }
        /// <summary>
        /// 泛型封包发送  LIST
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmd"></param>
        /// <param name="msg"></param>
        static void SendGameRequest<T>(Message_First_CMD cmd, List<T> msg)
        {
            // Private, so only methods of this class can reach it. Overload resolution picks it
            // whenever the argument's static type is List<T>: with an explicit element type the
            // single-item form cannot bind at all, and without one this parameter is the more
            // specific match.
            NetUtil.SendGameRequest<T>(cmd, msg);
        }

        /// <summary>
        /// 心跳发送
        /// </summary>
        public static void SendHeartBeat()
        {
            // The heartbeat is just the CMD_STR command with no payload. Nothing here schedules or
            // repeats it, so the caller controls the interval.
            SendGameRequest(Message_First_CMD.CMD_STR);
        }

        /// <summary>
        /// 发送注册命令
        /// </summary>
        public static void sendRegister(SRegUser userInfo)
        {
            // The caller supplies the whole SRegUser. No field is checked or filled in here before
            // it is sent.
            SendGameRequest<SRegUser>(Message_First_CMD.CMD_REG_USER_Request, userInfo);
        }

        /// <summary>
        /// 发送登录命令
        /// </summary>
        public static void sendLogin(string userName, string password, int loginType = 0)
        {
            // The fields are filled in a fixed way: login type, account and password as given,
            // lengths from the strings, then device details from SdkOthers and version numbers
            // from CalcUtil, all read at the moment of the call.
            SLoginInfo loginInfo = new SLoginInfo();
            // When the caller omits loginType, the default 0 is what gets sent.
            loginInfo.LoginType = loginType;
            loginInfo.cAccount = userName;
            loginInfo.cPassword = password;
            // string.Length counts UTF-16 chars, not encoded bytes. "abc" gives 3, and a name with
            // non-ASCII letters still gives its char count. A null userName or password throws
            // here, before anything is sent.
            loginInfo.LenAccount = userName.Length;
            loginInfo.LenPsw = password.Length;
            // These SDK queries run on every login call, so the device values reflect the moment
            // of sending rather than a copy kept by this class.
            loginInfo.cAndroidVer = SdkOthers.getPhoneVersion();// 设备系统版本
            loginInfo.cPhone_model = SdkOthers.getPhoneModel();// 设备型号标识
            loginInfo.cIMEI = SdkOthers.getDeviceId();// 设备ID
            loginInfo.cpsID = SdkOthers.getCpsID();
            // Both parts of the server version come from CalcUtil. Send_CMD_GAME_COMMON_CONFIG_REQ
            // sends the same pair, so both requests report matching version numbers.
            loginInfo.versionNo = CalcUtil.GetServerVersion();
            loginInfo.versionNoLittle = CalcUtil.GetServerVersionLittle();
            SendGameRequest<SLoginInfo>(Message_First_CMD.CMD_LOGIN, loginInfo);
        }

        /// <summary>
        /// 发送登陆提交验证
        /// </summary>
        public static void SendLoginVerify(string verify)
        {
            // Three senders share SVerifyPhoneReq. This one and the unbind request leave wKey
            // empty and carry only the code, while SendBindPhone puts the phone number into wKey.
            SVerifyPhoneReq req = new SVerifyPhoneReq();
            req.wKey = string.Empty;
            req.wCode = verify;
            SendGameRequest<SVerifyPhoneReq>(Message_First_CMD.CMD_LOGIN_WITH_VERIFY_REQ, req);
        }

        /// <summary>
        /// 发送断线重连
        /// </summary>
        public static void SendReconnectServer()
        {
            // uid comes from UserInfo.Role and token from the session held in
            // Handle_CMD_USER_SESSION_REP.UserSession. Both must hold the current login's values
            // before this runs, because whatever they contain at that moment is sent as is.
            ReconnectReq req = new ReconnectReq
            {
                uid = UserInfo.Role.Id,
                token = Handle_CMD_USER_SESSION_REP.UserSession.session
            };
            SendGameRequest<ReconnectReq>(Message_First_CMD.CMD_USER_RECONNET_REQ, req);
        }


        //绑定手机
        public static void SendBindPhone(string phoneNo, string verify)
        {
            SVerifyPhoneReq req = new SVerifyPhoneReq();
            // wKey carries the phone number here, unlike the login-verify and unbind payloads,
            // which send it empty.
            req.wKey = phoneNo;
            req.wCode = verify;
            SendGameRequest<SVerifyPhoneReq>(Message_First_CMD.CMD_LOGIN_OPEN_REQ, req);
        }

        //解绑定手机
        public static void SendUnbundPhone(string verify)
        {
            // Same shape as the login verification payload, with an empty key and only the code.
            // The two requests differ only in the command they use.
            SVerifyPhoneReq req = new SVerifyPhoneReq();
            req.wKey = string.Empty;
            req.wCode = verify;
            SendGameRequest<SVerifyPhoneReq>(Message_First_CMD.CMD_LOGIN_CLOSE_REP, req);
        }

        /// <summary>
        /// 
        /// 并获得一些通用的数据为以后的请求做准备
        /// 
        /// 当在捕鱼或龙宫中且forceAll为false时，由对应游戏发送请求协议
        /// 否则发送通用的获取自身信息协议
        /// 
        /// </summary>
        /// <param name="forceAll"></param>
        public static void GetUserInfo(bool forceAll = true)
        {
            // Order of checks: the fishing game is tested first, so when both game states hold,
            // the Buyu sender wins. With forceAll true (the default), both game branches fall
            // through to the common request. For example, GetUserInfo(false) with IsBuyuGaming()
            // false while LongGong is playing reaches the LongGong sender, and GetUserInfo() in
            // the same state sends CMD_GET_SELF_INFO_REQ.
            if (Main.IsBuyuGaming() && !forceAll)
            {
                // The fishing game's own request goes through a static sender instead of this
                // class's wrappers.
                Buyu.Network.RequestSender.Send_GET_USER_COMMON_INFO_REQUEST();
            }
            else
            {
                // This branch is reached only when the fishing-game branch was not taken. If
                // forceAll is true it falls through to the common request whatever
                // isPlayingLongGong returns.
                if (Model.Game.GetOne().isPlayingLongGong() && !forceAll)
                {
                    // The LongGong request goes through the sender's Instance rather than a static
                    // call.
                    LongGong.Network.RequestSender.Instance.Send_GET_USER_COMMON_INFO_REQUEST();
                }
                else
                {
                    // Fallback for every other case, including every call made with forceAll true.
                    SendGameRequest(Message_First_CMD.CMD_GET_SELF_INFO_REQ);
                }
            }
        }


        /// <summary>
        /// 请求游戏大厅列表信息
        /// </summary>
        public static void getGameList()
        {
            // Asks for the full hall game list with no filter. Narrowing by type or id is done by
            // the three selection requests below.
            SendGameRequest(Message_First_CMD.CMD_USER_GOT_ALLGAMELIST);
        }

        /// <summary>
        /// 
        /// 点击之后，倍选择 子游戏列表
        /// 
        /// </summary>
        /// <param name="gameType"></param>
        public static void sendGetGameTypeServerList(int gameType)
        {
            // All three selection requests build the same SUserSelectGameType and differ in the
            // command and in what the int means. Only this one also updates local state.
            SUserSelectGameType selectGameType = new SUserSelectGameType();
            selectGameType.dwGameType = gameType;
            // GamePlatform is fixed at 0 in all three selection requests.
            selectGameType.GamePlatform = 0;
            // The chosen type is stored in Model.Game before sending, so local state shows the new
            // type even if no reply arrives. C# allows any int in this enum cast, so the stored
            // value is whatever number was passed.
            Model.Game.GetOne().SetGameType((GameType)gameType);
            // Calls NetUtil directly rather than the local wrapper. The result is the same call,
            // because the generic wrapper only forwards.
            NetUtil.SendGameRequest<SUserSelectGameType>(Message_First_CMD.CMD_GET_GAME_TYPE_SERVER_LIST_REQ, selectGameType);
        }


        /// <summary>
        /// 大厅里的游戏三种类型
        /// </summary>
        /// <param name="gameType"></param>
        public static void sendGameType(int gameType)
        {
            SUserSelectGameType selectGameType = new SUserSelectGameType();
            selectGameType.dwGameType = gameType;
            selectGameType.GamePlatform = 0;
            // Sends the type selection without touching Model.Game, unlike
            // sendGetGameTypeServerList.
            NetUtil.SendGameRequest<SUserSelectGameType>(Message_First_CMD.CMD_USER_SELECTGAMETYPE, selectGameType);
        }


        /// <summary>
        /// 子游戏列表项
        /// </summary>
        /// <param name="gameId"></param>
        public static void sendGetGameId(int gameId)
        {
            SUserSelectGameType selectGameType = new SUserSelectGameType();
            // The game id goes into the dwGameType field of the type-selection struct.
            // Send_CMD_USER_SELECTGAMEID sends the same command with a bare int, so the two
            // methods produce different payloads under one command.
            selectGameType.dwGameType = gameId;
            selectGameType.GamePlatform = 0;
            NetUtil.SendGameRequest<SUserSelectGameType>(Message_First_CMD.CMD_USER_SELECTGAMEID, selectGameType);
        }

        /// <summary>
        /// 获取银行信息
        /// </summary>
        public static void SendGetBankInfo()
        {
            // Sends the same command as Send_CMD_BANK_GETINFO_REQ, which also writes a log line
            // first.
            SendGameRequest(Message_First_CMD.CMD_BANK_GETINFO_REQ);
        }

        //修改用户昵称
        public static void SendChangeNick(SUpdate_Nick data)
        {
            // Which SendChangeNick runs depends on the compile-time type of the argument. An
            // SUpdate_Nick goes out as CMD_UPDATE_NICK_REQ, and an SUpdate_Nick_PSW as
            // CMD_UPDATE_NICK_PSW_REQ.
            SendGameRequest<SUpdate_Nick>(Message_First_CMD.CMD_UPDATE_NICK_REQ, data);
        }

        //修改用户昵称
        public static void SendChangeNick(SUpdate_Nick_PSW data)
        {
            // The variant with a password field has its own command and payload type, so the
            // overloads never share a command.
            SendGameRequest<SUpdate_Nick_PSW>(Message_First_CMD.CMD_UPDATE_NICK_PSW_REQ, data);
        }


        //拉取七天签到配置
        public static void Send_CMD_TASK_7DAY_QIANDAO_GETINFO_REQ()
        {
            // Builds the packet by hand: a header holding only the command id, cast to uint, then
            // turned into the full byte form. No payload follows the header.
            PackageHead head = NetUtil.GetPackageHead((uint)Message_First_CMD.CMD_TASK_7DAY_QIANDAO_GETINFO_REQ);
            byte[] sendBytes = NetUtil.GetFullPackageMsgBytes(head);
            // Writes straight to the GlobalSocket singleton and skips NetUtil.SendGameRequest, so
            // anything that method does beyond these steps does not happen for this request.
            GlobalSocket.GetInstance().sendBytes(sendBytes);
        }


        //拉取新月份签到配置
        public static void Send_CMD_TASK_31DAY_QIANDAO_GETINFO_REQ()
        {
            // The neighbouring 31-day requests use the plain wrapper, while the seven-day config
            // and make-up sign-in requests take the hand-built path.
            SendGameRequest(Message_First_CMD.CMD_TASK_31DAY_QIANDAO_GETINFO_REQ);
        }

        //领取签到
        public static void Send_CMD_TASK_31DAY_QIANDAO_REQ()
        {
            // Takes no day or index, so the request says nothing about which day is being claimed.
            SendGameRequest(Message_First_CMD.CMD_TASK_31DAY_QIANDAO_REQ);
        }


        //领取补签
        public static void Send_CMD_TASK_31DAY_BUQIANDAO_REQ()
        {
            // Same hand-built, header-only path as the seven-day config request: packet head, full
            // bytes, then a direct socket write.
            PackageHead head = NetUtil.GetPackageHead((uint)Message_First_CMD.CMD_TASK_31DAY_BUQIANDAO_REQ);
            byte[] sendBytes = NetUtil.GetFullPackageMsgBytes(head);
            GlobalSocket.GetInstance().sendBytes(sendBytes);
        }


        //天天签到拉取累计积分
        public static void Send_CMD_SCORE_GOTINFO_REQ()
        {
            // Again header-only and written straight to GlobalSocket, skipping the NetUtil
            // wrapper.
            PackageHead head = NetUtil.GetPackageHead((uint)Message_First_CMD.CMD_SCORE_GOTINFO_REQ);
            byte[] sendBytes = NetUtil.GetFullPackageMsgBytes(head);
            GlobalSocket.GetInstance().sendBytes(sendBytes);
        }

        //加好友赠送金币
        public static void Send_CMD_SET_REFERRALS(uint uid)
        {
            // The uid is sent alone as a uint payload, so T is inferred as uint.
            SendGameRequest<uint>(Message_First_CMD.CMD_SET_REFERRALS, uid);
        }


        //拉取游戏的在线人数
        public static void Send_CMD_GOT_GAMES_ONLINENUM_REQ()
        {
            DebugLog.Info("====Send_CMD_GOT_GAMES_ONLINENUM_REQ==");
            SendGameRequest(Message_First_CMD.CMD_GOT_GAMES_ONLINENUM_REQ);
        }

        //拉取服务器状态
        public static void Send_CMD_GOT_NOW_GS_STATE_REQ()
        {
            DebugLog.Info("====CMD_GOT_NOW_GS_STATE_REQ==");
            SendGameRequest(Message_First_CMD.CMD_GOT_NOW_GS_STATE_REQ);
        }


        //发送选择的子游戏id
        public static void Send_CMD_USER_SELECTGAMEID(int gameId)
        {
            DebugLog.Info("====CMD_USER_SELECTGAMEID==");
            // The game id goes out as a lone int rather than inside SUserSelectGameType.
            SendGameRequest<int>(Message_First_CMD.CMD_USER_SELECTGAMEID, gameId);
        }

        //拉取物品基础信息
        public static void Send_CMD_GET_ITEMINFO_NEWEST_REQ()
        {
            DebugLog.Info("请求物品信息");
            // Payload-less. The item base info and the bag contents are two separate requests and
            // can be sent in either order from here.
            SendGameRequest(Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REQ);
        }

        //拉取背包
        public static void Send_CMD_GET_BAGITEM_REQ()
        {
            DebugLog.Info("请求背包");
            SendGameRequest(Message_First_CMD.CMD_GET_BAGITEM_REQ);
        }

        //请求银行数据
        public static void Send_CMD_BANK_GETINFO_REQ()
        {
            DebugLog.Info("请求银行数据");
            // Same command as SendGetBankInfo; the only difference is this log line.
            SendGameRequest(Message_First_CMD.CMD_BANK_GETINFO_REQ);
        }


        /// <summary>
        /// 银行 存 gold= 多少
        /// </summary>
        /// <param name="gold"></param>
        public static void Send_CMD_BANK_DEP_REQ(long gold, string Pwd)
        {
            DebugLog.Info("请求存款");
            // Deposit and withdrawal build the same UserGoldChangeReq with gold and Pwd. Only the
            // command differs, so the command chosen fixes what gold means to the server.
            UserGoldChangeReq req = new UserGoldChangeReq();
            req.gold = gold;//存钱金额
            req.Pwd = Pwd;
            // The long gold amount and the password string are passed through exactly as the
            // caller gave them.
            SendGameRequest<UserGoldChangeReq>(Message_First_CMD.CMD_BANK_SAVEIN_REQ, req);
        }


        /// <summary>
        ///  银行 取
        /// </summary>
        /// <param name="gold">这个其实是银行账户里留下的余额</param>
        public static void Send_CMD_BANK_POPOUT_REQ(long gold, string Pwd)
        {
            DebugLog.Info("请求取款");
            UserGoldChangeReq req = new UserGoldChangeReq();
            req.gold = gold;
            req.Pwd = Pwd;
            // The same struct and field as the deposit, sent under the take-out command.
            SendGameRequest<UserGoldChangeReq>(Message_First_CMD.CMD_BANK_TAKEOUT_REQ, req);
        }


        //拉取炮的基础数量（小鱼雷、大鱼雷）
        public static void Send_CMD_GET_CANNONCONFIG_REQ()
        {
            DebugLog.Info("请求炮的基础信息");
            // The cannon base config and the user's owned cannons are fetched by two separate
            // payload-less commands.
            SendGameRequest(Message_First_CMD.CMD_GET_CANNONCONFIG_REQ);
        }

        //拉取用户拥有的炮
        public static void Send_CMD_GET_USERCANNON_REQ()
        {
            DebugLog.Info("请求用户拥有的炮");
            SendGameRequest(Message_First_CMD.CMD_GET_USERCANNON_REQ);
        }

        //合成炮
        public static void Send_CMD_SYNCANNON_REQ(int cannonId)
        {
            DebugLog.Info("请求合成炮" + cannonId);
            // Synthesis and upgrade build an identical SynCannonReq holding only cannonId. The
            // command alone tells the two actions apart.
            SynCannonReq req = new SynCannonReq();
            req.cannonId = cannonId;//炮的id
            SendGameRequest(Message_First_CMD.CMD_SYNCANNON_REQ, req);
        }

        //升级炮
        public static void Send_CMD_UPGRADECANNON_REQ(int cannonId)
        {
            DebugLog.Info("请求升级炮" + cannonId);
            SynCannonReq req = new SynCannonReq();
            req.cannonId = cannonId;//炮的id
            SendGameRequest(Message_First_CMD.CMD_UPGRADECANNON_REQ, req);
        }

        /// <summary>
        /// 购买炮
        /// </summary>
        public static void Send_CMD_BUY_NOLIMITCANNON_REQ(int cannonId)
        {
            // Unlike synthesis and upgrade, the cannon id goes out as a bare int, not wrapped in
            // SynCannonReq.
            SendGameRequest(Message_First_CMD.CMD_BUY_NOLIMITCANNON_REQ, cannonId);
        }

        //--------------------------------------------------------------------------------

        //拉取排行榜数据
        public static void Send_CMD_RANK_TODAY_REQ()
        {
            DebugLog.Info("请求排行榜数据--");
            // Payload-less. No date or page is sent, so the ranking returned is whatever the
            // server pairs with this command.
            SendGameRequest(Message_First_CMD.CMD_RANK_TODAY_REQ);
        }

        //拉取首次充值数据
        public static void Send_CMD_GET_FIRSTCHARGE_LIST_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_GET_FIRSTCHARGE_LIST_REQ);
        }

        //拉取炮的倍数配置
        public static void Send_CMD_GET_MULTIPLECONFIG_REQ()
        {
            DebugLog.Info("=====Send_CMD_GET_MULTIPLECONFIG_REQ======");
            // The general multiple config and the user's own multiples are separate payload-less
            // commands, like the cannon config pair above.
            SendGameRequest(Message_First_CMD.CMD_GET_MULTIPLECONFIG_REQ);
        }

        //拉取用户的炮倍数配置
        public static void Send_CMD_GET_USERMULTIPLE_REQ()
        {
            DebugLog.Info("=====Send_CMD_GET_USERMULTIPLE_REQ======");
            SendGameRequest(Message_First_CMD.CMD_GET_USERMULTIPLE_REQ);
        }

        //请求炮倍购买
        public static void Send_CMD_BUY_CANNONMULTIPLE_REQ()
        {
            // The purchase carries no cannon or multiple id, so the request holds nothing but the
            // command.
            SendGameRequest(Message_First_CMD.CMD_BUY_CANNONMULTIPLE_REQ);
        }

        //拉取炮台皮肤的配置
        public static void Send_CMD_GET_CANNONSKIN_CONFIG_REQ()
        {
            DebugLog.Info("=====Send_CMD_GET_CANNONSKIN_CONFIG_REQ======");
            SendGameRequest(Message_First_CMD.CMD_GET_CANNONSKIN_CONFIG_REQ);
        }

        //请求或领取救济金
        public static void Send_CMD_GAME_LIFEGOLD_REQ(int type)
        {
            DebugLog.Info("请求救济金");
            // One command covers both checking and claiming, and the caller's type value, sent
            // unchanged as an int, is the only thing that tells them apart.
            SendGameRequest(Message_First_CMD.CMD_GAME_LIFEGOLD_REQ, type);
        }

        //请求银行记录
        public static void Send_CMD_BANK_GETLOG_REQ()
        {
            DebugLog.Info("请求银行记录");
            // Payload-less. No date range or page is sent with the bank log request.
            SendGameRequest(Message_First_CMD.CMD_BANK_GETLOG_REQ);
        }


        //请求VIP介绍配置
        public static void Send_CMD_VIP_CONFIG_REQ()
        {
            DebugLog.Info("请求VIP介绍");
            SendGameRequest(Message_First_CMD.CMD_VIP_CONFIG_REQ);
        }

        /// <summary>
        ///  在线奖励 请求配置
        /// </summary>
        public static void Send_CMD_REWARD_TIMECONFIG_GET_REQ()
        {
            DebugLog.Info("在线奖励请求配置");
            // The three online-reward requests (config, elapsed time, claim) are separate
            // payload-less commands, and nothing here enforces an order between them.
            SendGameRequest(Message_First_CMD.CMD_REWARD_TIMECONFIG_GET_REQ);
        }


        /// <summary>
        /// 在线奖励-请求在线时长
        /// </summary>
        public static void Send_CMD_REWARD_GAMETIME_GET_REQ()
        {
            DebugLog.Info("在线奖励-请求在线时长");
            SendGameRequest(Message_First_CMD.CMD_REWARD_GAMETIME_GET_REQ);
        }

        /// <summary>
        /// 在线奖励-请求领取
        /// </summary>
        public static void Send_CMD_REWARD_TIMEREWARD_GET_REQ()
        {
            DebugLog.Info("在线奖励-请求领取");
            SendGameRequest(Message_First_CMD.CMD_REWARD_TIMEREWARD_GET_REQ);
        }


        /// <summary>
        /// 玩家等级经验介绍-请求配置
        /// </summary>
        public static void Send_CMD_EXP_GETCONFIG_REQ()
        {
            DebugLog.Info("玩家等级经验介绍-请求");
            SendGameRequest(Message_First_CMD.CMD_EXP_GETCONFIG_REQ);
        }

        /// <summary>
        /// 绑定手机-请求
        /// </summary>
        public static void Send_CMD_BIND_PHONE_REQ(BindPhone bindPhoneInfo)
        {
            DebugLog.Info("绑定手机-请求" + bindPhoneInfo.Code + "-" + bindPhoneInfo.Phone);
            // The caller builds the whole BindPhone object. Code and Phone are read here only for
            // the log line.
            SendGameRequest(Message_First_CMD.CMD_BIND_PHONE_REQ, bindPhoneInfo);
        }

        /// <summary>
        /// 修改用户个人资料
        /// </summary>
        public static void Send_CMD_UPDATE_HEAD_PIC_NICK_REQ(ChangeUserInfo_REQ ChangeUserInfo)
        {
            DebugLog.Info("提交修改用户资料->昵称:" + ChangeUserInfo.nick + "头像:" + ChangeUserInfo.picid + "性别:" + ChangeUserInfo.Sex);
            // ChangeUserInfo_REQ carries nick, picid and Sex together, so the nickname, avatar and
            // gender change in one request.
            SendGameRequest(Message_First_CMD.CMD_UPDATE_HEAD_PIC_NICK_REQ, ChangeUserInfo);
        }

        /// <summary>
        /// 请求当前系统时间
        /// </summary>
        public static void Send_CMD_SYSTIME_GET_REQ()
        {
            DebugLog.Info("请求当前时间");
            // Payload-less. The reply is where the server time comes from.
            SendGameRequest(Message_First_CMD.CMD_SYSTIME_GET_REQ);
        }

        /// <summary>
        /// 打开邮件-请求
        /// </summary>
        public static void Send_CMD_MAIL_GETITEM_REQ(int id)
        {
            DebugLog.Info("打开邮件-请求->id:" + id);
            // The mail id is sent as a bare int.
            SendGameRequest(Message_First_CMD.CMD_MAIL_GETITEM_REQ, id);
        }


        /// <summary>
        /// 获取Mall商城商品配置请求
        /// </summary>
        public static void Send_CMD_MALL_GETLIST_REQ()
        {
            // The channel id here is a fixed literal, while other channel-aware requests read it
            // from SdkOthers.getCpsID() or take it as an argument.
            int cpsId = 171220;
            DebugLog.Info("Mall商城商品配置-请求");
            SendGameRequest(Message_First_CMD.CMD_MALL_GETLIST_REQ, cpsId);
        }

        /// <summary>
        /// 购买渠道商城商品-请求
        /// </summary>
        public static void Send_CMD_MALL_BUY_REQ(MallBuyReq MallBuyReqTmp)
        {
            DebugLog.Info("购买Mall商城的某个商品-请求:" + MallBuyReqTmp.goodsId);
            // MallBuyReq is filled by the caller, and goodsId is read only for the log line.
            SendGameRequest(Message_First_CMD.CMD_MALL_BUY_REQ, MallBuyReqTmp);
        }


        //--兑换商城
        /// <summary>
        /// 获取Shop商城商品配置请求
        /// </summary>
        public static void Send_CMD_DUIHUANMALL_GETLIST_REQ()
        {
            DebugLog.Info("Shop商城商品配置-请求");
            // The exchange shop list and its exchange log are separate payload-less commands.
            SendGameRequest(Message_First_CMD.CMD_DUIHUANMALL_GETLIST_REQ);
        }


        /// <summary>
        /// 请求Shop商城兑换记录
        /// </summary>
        public static void Send_CMD_DUIHUANLOG_REQ()
        {
            DebugLog.Info("Shop商城兑换记录-请求");
            SendGameRequest(Message_First_CMD.CMD_DUIHUANLOG_REQ);
        }

        /// <summary>
        /// 客户端cdkey兑换
        /// </summary>
        public static void Send_CMD_CDKEY_REQ(CDkey CDkeyTmp)
        {
            DebugLog.Info("CDKEY兑换-请求");
            // The CDkey object is forwarded as the caller built it.
            SendGameRequest(Message_First_CMD.CMD_CDKEY_REQ, CDkeyTmp);
        }
        /// <summary>
        /// 客户端道具合成
        /// </summary>
        public static void Send_CMD_ITEM_HECHENG_REQ(hechengInfo info)
        {
            DebugLog.Info("道具合成-请求");
            // hechengInfo is forwarded unchanged. Which items combine is decided entirely by its
            // contents.
            SendGameRequest(Message_First_CMD.CMD_ITEM_HECHENG_REQ, info);
        }

        /// <summary>
        /// 获取贵族礼包 奖励
        /// </summary>
        public static void Send_CMD_MONTHCARD_GETREWARD_REQ()
        {
            DebugLog.Info("贵族礼包  获取礼包-请求");
            // Claiming the monthly-card reward and asking for its status are separate commands,
            // and neither carries a payload.
            SendGameRequest(Message_First_CMD.CMD_MONTHCARD_GETREWARD_REQ);
        }

        /// <summary>
        /// 获取月卡状态(剩余时间,能否领取)
        /// </summary>
        public static void Send_CMD_MONTHCARD_STATUS_REQ()
        {
            DebugLog.Info("月卡状态(剩余时间,能否领取)-请求");
            SendGameRequest(Message_First_CMD.CMD_MONTHCARD_STATUS_REQ);
        }



        /// <summary>
        /// 关于用户月卡信息-请求
        /// </summary>
        public static void Send_CMD_USEROTHERINFO_GET_REQ()
        {
            DebugLog.Info("关于用户月卡信息-请求");
            // Also payload-less, and a separate command from the month-card status request above.
            SendGameRequest(Message_First_CMD.CMD_USEROTHERINFO_GET_REQ);
        }

        /// <summary>
        /// 请求与服务器交互时的一些配置
        /// </summary>
        public static void Send_CMD_GET_CLIENT_MSG_REQ()
        {
            // Payload-less and sent without a log line, unlike most requests in this class.
            SendGameRequest(Message_First_CMD.CMD_GET_CLIENT_MSG_REQ);
        }

        /// <summary>
        /// 抽奖配置-请求
        /// </summary>
        public static void Send_CMD_CHOUJIANG_GETCONFIG_REQ()
        {
            DebugLog.Info("抽奖配置-请求");
            // Config, single draw and broadcast are three payload-less commands with no draw id or
            // count in any of them.
            SendGameRequest(Message_First_CMD.CMD_CHOUJIANG_GETCONFIG_REQ);
        }

        /// <summary>
        /// 抽奖-请求
        /// </summary>
        public static void Send_CMD_CHOUJIANG_GETONE_REQ()
        {
            DebugLog.Info("抽奖-请求");
            SendGameRequest(Message_First_CMD.CMD_CHOUJIANG_GETONE_REQ);
        }

        /// <summary>
        /// 抽奖-请求中奖-广播
        /// </summary>
        public static void Send_CMD_CHOUJIANG_BROADCAST_REQ()
        {
            DebugLog.Info("中奖广播-请求");
            SendGameRequest(Message_First_CMD.CMD_CHOUJIANG_BROADCAST_REQ);
        }

        /// <summary>
        /// 新手任务-请求
        /// </summary>
        public static void Send_CMD_TASK_LIST_NEWPLAYER_REQ()
        {
            DebugLog.Info("新手任务-请求");
        }
        /// <summary>
        /// 新手任务  领取奖励-请求
        /// </summary>
        public static void Send_CMD_TASK_REWARD_NEWPLAYER_REQ()
        {
            DebugLog.Info("新手任务  领取奖励-请求");
            // Claims without a task id, unlike the daily per-task claim, which passes a task type.
            SendGameRequest(Message_First_CMD.CMD_TASK_REWARD_NEWPLAYER_REQ);
        }

        /// <summary>
        /// 新手悬赏任务-请求
        /// </summary>
        public static void Send_CMD_NEWPLAYERTASK_GETNEXT_REQ()
        {
            DebugLog.Info("新手悬赏任务-请求");
            // Payload-less. Moving to the next bounty task carries no current task id.
            SendGameRequest(Message_First_CMD.CMD_NEWPLAYERTASK_GETNEXT_REQ);
        }

        /// <summary>
        /// 秀秀拉取奖励池
        /// </summary>
        public static void Send_CMD_XIUXIU_PRIZECONFIG_REQ()
        {
            // The XiuXiu prize-pool and next-time requests take no arguments. Only the reward
            // claim below sends data.
            SendGameRequest(Message_First_CMD.CMD_XIUXIU_PRIZECONFIG_REQ);
        }

        /// <summary>
        /// 秀秀拉取下次秀秀时间
        /// </summary>
        public static void Send_CMD_XIUXIU_NEXTTIME_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_XIUXIU_NEXTTIME_REQ);
        }

        /// <summary>
        /// 秀秀领取奖励
        /// </summary>
        public static void Send_CMD_XIUXIU_GETREWARD_REQ(List<CommonItemNum> num)
        {
            // The explicit <CommonItemNum> with a List argument can bind only to the private list
            // overload, so the whole list goes out in one request.
            SendGameRequest<CommonItemNum>(Message_First_CMD.CMD_XIUXIU_GETREWARD_REQ, num);
        }

        /// <summary>
        /// 秀秀请求开始秀秀
        /// </summary>
        public static void Send_CMD_XIUXIU_USERSTART_REQ()
        {
            // Starting XiuXiu carries no payload.
            SendGameRequest(Message_First_CMD.CMD_XIUXIU_USERSTART_REQ);
        }

        /// <summary>
        /// 拉取幸运福袋剩余领取时间
        /// </summary>
        public static void Send_CMD_XINGYUNFUDAI_REMAINTIME_REQ()
        {
            // Payload-less request for the lucky-bag remaining time.
            SendGameRequest(Message_First_CMD.CMD_XINGYUNFUDAI_REMAINTIME_REQ);
        }

        /// <summary>
        /// 新手悬赏任务  领取奖励-请求
        /// </summary>
        public static void Send_CMD_NEWPLAYERTASK_GETREWARD_REQ(int data)
        {
            DebugLog.Info("新手悬赏任务  领取奖励-请求" + data);
            // The bounty task value is sent as a bare int.
            SendGameRequest(Message_First_CMD.CMD_NEWPLAYERTASK_GETREWARD_REQ, data);
        }

        /// <summary>
        /// 每日任务-请求
        /// </summary>
        public static void Send_CMD_TASK_LIST_DAILY_REQ()
        {
            DebugLog.Info("每日任务-请求");
            // Daily task list, per-task claim, finish-all config and finish-all claim are four
            // commands. Only the per-task claim carries a value.
            SendGameRequest(Message_First_CMD.CMD_TASK_LIST_DAILY_REQ);
        }

        /// <summary>
        /// 每日任务  领取奖励-请求
        /// </summary>
        public static void Send_CMD_TASK_REWARD_DAILY_REQ(int taskType)
        {
            DebugLog.Info("每日任务  领取奖励-请求:" + taskType);
            // taskType is sent as a bare int, and the log line shows the same number.
            SendGameRequest(Message_First_CMD.CMD_TASK_REWARD_DAILY_REQ, taskType);
        }

        /// <summary>
        /// 每日任务  领取完成所有日常任务奖励配置-请求
        /// </summary>
        public static void Send_CMD_TASK_CONFIG_FINISHALL_REQ()
        {
            DebugLog.Info("每日任务  领取完成所有日常任务奖励配置-请求");
            SendGameRequest(Message_First_CMD.CMD_TASK_CONFIG_FINISHALL_REQ);
        }

        /// <summary>
        /// 每日任务  领取完成所有日常任务奖励-请求
        /// </summary>
        public static void Send_CMD_TASK_REWARD_FINISHALL_REQ()
        {
            DebugLog.Info("每日任务  领取完成所有日常任务奖励-请求");
            // The finish-all claim sends no task list, just the command.
            SendGameRequest(Message_First_CMD.CMD_TASK_REWARD_FINISHALL_REQ);
        }

        /// <summary>
        /// 首充大礼  获取礼包 请求
        /// </summary>
        public static void Send_CMD_FIRSTCHARGE_GETREWARD_REQ()
        {
            DebugLog.Info("首充大礼  获取礼包 请求");
            // Claims the first-charge gift with no payload. Send_CMD_FIRSTCHARGE_NEXT_REQ
            // separately asks about the next tier.
            SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_GETREWARD_REQ);
        }

        /// <summary>
        /// 请求签名数据
        /// </summary>
        /// <param name="taskType"></param>
        public static void Send_CMD_DEP_GOT_SIGN_REQ(paySign taskType)
        {
            DebugLog.Error("支付签名-请求->channel_type:" + taskType.channel_type + "->UserID:" + taskType.UserID + "->BuyThingsID:" + taskType.BuyThingsID + "->BuyNum:" + taskType.BuyNum + "->CpsID:" + taskType.CpsID + "->lenChannelUID:" + taskType.lenChannelUID + "->channelUID:" + taskType.channelUID);
            // The paySign object is forwarded unchanged after all of its fields have been read for
            // the log line.
            SendGameRequest(Message_First_CMD.CMD_DEP_GOT_SIGN_REQ, taskType);
        }

        /// <summary>
        /// 上传支付凭证
        /// </summary>
        public static void Send_CMD_apple_receipt_REQ(ApplePay data)
        {
            DebugLog.Info("ios支付凭证上传");
            // Two receipt commands exist, each with its own payload type. Which one runs depends
            // on whether the caller holds an ApplePay or an ApplePay2.
            SendGameRequest(Message_First_CMD.CMD_apple_receipt_REQ, data);
        }

        /// <summary>
        /// 上传支付凭证2
        /// </summary>
        public static void Send_CMD_apple_receipt2_REQ(ApplePay2 data)
        {
            Debug.Log("ios支付凭证上传");
            // Logs through Unity's Debug.Log rather than DebugLog, then sends the ApplePay2 as
            // given.
            SendGameRequest(Message_First_CMD.CMD_apple_receipt2_REQ, data);
        }
        /// <summary>
        /// 发送使用物品请求
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_ITEM_USE_REQ(CommonItemNum data)
        {
            DebugLog.Info("使用物品-请求->itemId:" + data.itemId + "->itemNum:" + data.itemNum);
            // CommonItemNum is sent whole. itemId and itemNum are read only for the log line.
            SendGameRequest(Message_First_CMD.CMD_ITEM_USE_REQ, data);
        }


        /// <summary>
        /// 发送提交留言请求
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_LIUYAN_REQ(Liuyan data)
        {
            DebugLog.Info("提交留言->liuyan:" + data.liuyan);
            // The Liuyan object is forwarded as built. Its liuyan text appears in the log line.
            SendGameRequest(Message_First_CMD.CMD_LIUYAN_REQ, data);
        }

        /// <summary>
        /// 发送提交新手指引请求
        /// </summary>
        public static void Send_CMD_USERGUIDE_REQ()
        {
            DebugLog.Info("打开新手引导后通知服务器");
            // Payload-less notice sent once the user guide has been opened.
            SendGameRequest(Message_First_CMD.CMD_USERGUIDE_REQ);
        }

        /// <summary>
        /// 发送分享开关状态请求
        /// </summary>
        public static void Send_CMD_SHARE_STATUS_REQ()
        {
            DebugLog.Error("请求分享功能开关");
            // The payload is whatever SdkOthers.getCpsID() returns, read fresh on each call. Its
            // declared type decides T.
            SendGameRequest(Message_First_CMD.CMD_SHARE_STATUS_REQ, SdkOthers.getCpsID());
        }

        /// <summary>
        /// 发送分享语句请求
        /// </summary>
        public static void Send_CMD_SHARE_CONFIG_REQ()
        {
            DebugLog.Error("请求分享配置");
            // Same channel-id payload as the share status request, sent under the share config
            // command.
            SendGameRequest(Message_First_CMD.CMD_SHARE_CONFIG_REQ, SdkOthers.getCpsID());
        }

        /// <summary>
        /// 请求同享获得金币数量
        /// </summary>
        public static void Send_CMD_INVITE_USERDETAIL_REQ()
        {
            DebugLog.Error("请求用户分享数据");
            // Payload-less; no user id is passed.
            SendGameRequest(Message_First_CMD.CMD_INVITE_USERDETAIL_REQ);
        }


        /// <summary>
        /// 发送请求分享结果
        /// </summary>
        /// <param name="type"></param>
        public static void Send_CMD_SHARE_REQ(int type)
        {
            DebugLog.Error("发送分享结果：" + type);
            // The share result type goes out as a bare int.
            SendGameRequest(Message_First_CMD.CMD_SHARE_REQ, type);
        }

        /// <summary>
        /// 发送用户邀请码
        /// </summary>
        /// <param name="code"></param>
        public static void Send_CMD_INVITE_ACTIVE_REQ(uint code)
        {
            DebugLog.Error("发送用户邀请码：" + code);
            // The invite code is sent as a uint, so T is uint here.
            SendGameRequest(Message_First_CMD.CMD_INVITE_ACTIVE_REQ, code);
        }

        //获得分成总额，余额等数据
        public static void Send_CMD_COMMISION_REMAINMONEY_REQ()
        {
            DebugLog.Info("获得分成总额，余额等数据");
            // Balance, cash-out and rebate log are three payload-less commands. The cash-out
            // request carries no amount.
            SendGameRequest(Message_First_CMD.CMD_COMMISION_REMAINMONEY_REQ);
        }

        //提现
        public static void Send_CMD_COMMISION_GETCASH_REQ()
        {
            DebugLog.Info("提现");
            SendGameRequest(Message_First_CMD.CMD_COMMISION_GETCASH_REQ);
        }

        //返利明细
        public static void Send_CMD_COMMISION_GETLOG_REQ()
        {
            DebugLog.Info("返利明细");
            SendGameRequest(Message_First_CMD.CMD_COMMISION_GETLOG_REQ);
        }


        //领取七日大礼包
        public static void Send_CMD_ACTIVITY_HAPPYSEVENDAYS_REQ()
        {
            DebugLog.Info("请求领取新手7日大礼包");
            // Claiming the seven-day gift and fetching its config are separate payload-less
            // commands.
            SendGameRequest(Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_REQ);
        }

        //请求七日大礼包配置
        public static void Send_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ()
        {
            DebugLog.Info("请求新手7日大礼包配置");
            SendGameRequest(Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ);
        }

        //请求限时抢购配置
        public static void Send_CMD_LIMITMALL_GETLIST_REQ()
        {
            DebugLog.Info("请求限时抢购商城");
            // Payload-less fetch of the limited-time shop list.
            SendGameRequest(Message_First_CMD.CMD_LIMITMALL_GETLIST_REQ);
        }

        /// <summary>
        /// 支付成功的回掉
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_DEP_GOT_CALL_SERVER_REQ(DepGotCallServer data)
        {
            DebugLog.Info("支付成功通知服务器,订单号" + data.orderId);
            // DepGotCallServer is forwarded as built, and orderId is read only for the log line.
            SendGameRequest(Message_First_CMD.CMD_DEP_GOT_CALL_SERVER_REQ, data);
        }

        /// <summary>
        /// 发送大乐透
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_LOTTERY_SELCETNO_REQ(NewNo data)
        {
            DebugLog.Info("发送大乐透 " + data.No);
            DebugLog.Info("发送大乐透 pay " + data.payGold);
        }

        /// <summary>
        /// 请求下一次开奖剩余时间
        /// </summary>
        public static void Send_CMD_LOTTERY_TIME_REQ()
        {
            DebugLog.Info("大乐透 请求下一次开奖剩余时间");
        }

        /// <summary>
        /// 请求用户投注记录
        /// </summary>
        public static void Send_CMD_LOTTERY_DETAIL_REQ()
        {
            DebugLog.Info("请求用户投注记录");
        }

        /// <summary>
        /// 拉取下一档首冲奖励金额
        /// </summary>
        public static void Send_CMD_FIRSTCHARGE_NEXT_REQ()
        {
            // Payload-less. No current tier is sent with it.
            SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_NEXT_REQ);
        }

        /// <summary>
        /// 拉取新资源版本
        /// </summary>
        public static void Send_CMD_ASSETBUNDLEVERSIONINFO_REQ()
        {
            AssetBundleVersionInfoReq req = new AssetBundleVersionInfoReq();
            req.platform = 1;
            req.cpsId = SdkOthers.getCpsID();
            // The full client version string from CalcUtil, separate from the server big/little
            // pair used at login. platform above is a fixed 1, while
            // Send_CMD_GAME_COMMON_CONFIG_REQ asks SdkOthers.getPlatformId(), so the two requests
            // take platform from different sources.
            req.clientVersion = CalcUtil.GetClientVersionFull();
            SendGameRequest(Message_First_CMD.CMD_ASSETBUNDLEVERSIONINFO_REQ, req);
        }

        /// <summary>
        /// 拉取彩金配置
        /// </summary>
        public static void Send_CMD_CAIJIN_CONFIG_REQ()
        {
            // Config, detail and personal info for the caijin feature are three payload-less
            // commands.
            SendGameRequest(Message_First_CMD.CMD_CAIJIN_CONFIG_REQ);
        }

        /// <summary>
        /// 拉取彩金详细信息
        /// </summary>
        public static void Send_CMD_CAIJIN_DETAIL_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_CAIJIN_DETAIL_REQ);
        }

        /// <summary>
        /// 拉取彩金个人信息
        /// </summary>
        public static void Send_CMD_CAIJIN_USERINFO_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_CAIJIN_USERINFO_REQ);
        }

        /// <summary>
        /// 使用彩金
        /// </summary>
        public static void Send_CMD_CAIJIN_CHOUJIANG_REQ(int caijinType)
        {
            // caijinType is sent as a bare int.
            SendGameRequest(Message_First_CMD.CMD_CAIJIN_CHOUJIANG_REQ, caijinType);
        }


        /// <summary>
        /// 发送上报FPS请求
        /// </summary>
        /// <param name="fpss"></param>
        public static void Send_CMD_COMMIT_FPS(CommitFPS fpss)
        {
            DebugLog.Info("提交FPS");
        }


        /// <summary>
        /// 
        /// 拉取锻造配置
        /// 
        /// </summary>
        public static void Send_CMD_MULTIPLE1000_CONFIG_REQ()
        {
            DebugLog.Info("拉取锻造炮的配置");
            // Config, material forge and gold forge are three commands. Only the material forge
            // carries a value.
            SendGameRequest(Message_First_CMD.CMD_MULTIPLE1000_CONFIG_REQ);
        }


        /// <summary>
        /// 
        /// 材料兑换炮台
        /// 
        /// </summary>
        public static void Send_CMD_MULTIPLE1000_CAILIAOBUY_REQ(int useCatalyst)
        {
            DebugLog.Info("请求材料锻造下级炮,是否使用催化剂:" + useCatalyst);
            // useCatalyst is an int flag passed through as is, and the log prints its numeric
            // value.
            SendGameRequest(Message_First_CMD.CMD_MULTIPLE1000_CAILIAOBUY_REQ, useCatalyst);
        }

        /// <summary>
        /// 
        /// 使用金币兑换炮台
        /// 
        /// </summary>
        public static void Send_CMD_MULTIPLE1000_GOLDBUY_REQ()
        {
            DebugLog.Info("请求金币锻造下级炮");
            // The gold forge carries no payload. The cost and the target cannon are not chosen on
            // this side.
            SendGameRequest(Message_First_CMD.CMD_MULTIPLE1000_GOLDBUY_REQ);
        }


        /// <summary>
        /// 
        /// 赠送物品
        /// 
        /// </summary>
        public static void Send_CMD_ITEM_USERSEND_REQ(itemUserSend data)
        {
            DebugLog.Info("赠送物品,接受者昵称:" + data.userNick + ",物品id:" + data.itemId + ",物品数量:" + data.itemNum);
            // itemUserSend is forwarded as built. The receiver is named by nickname in userNick,
            // not by id.
            SendGameRequest(Message_First_CMD.CMD_ITEM_USERSEND_REQ, data);
        }

        /// <summary>
        /// 拉取大奖赛基础信息
        /// </summary>
        public static void Send_CMD_BIGRACE_BASEINFO_REQ()
        {
            DebugLog.Info("拉取大奖赛的配置数据");
            // The race base info and the race results are separate payload-less commands.
            SendGameRequest(Message_First_CMD.CMD_BIGRACE_BASEINFO_REQ);
        }

        /// <summary>
        /// 拉取大奖赛比赛结果
        /// </summary>
        public static void Send_CMD_BIGRACE_FINISHINFO_REQ()
        {
            DebugLog.Info("拉取大奖赛的比赛结果数据");
            SendGameRequest(Message_First_CMD.CMD_BIGRACE_FINISHINFO_REQ);
        }

        /// <summary>
        /// 拉取聊天内容
        /// </summary>
        public static void Send_CMD_CHAT_MSG_REQ(CMDChat data)
        {
            DebugLog.Info("发送聊天消息:context" + data.context + ",type=" + data.type);
            // CMDChat is sent as given. context and type are read only for logging.
            SendGameRequest(Message_First_CMD.CMD_CHAT_MSG_REQ, data);
        }

        /// <summary>
        /// 获得自己的元宝
        /// </summary>
        public static void Send_CMD_YUANBAO_PC_GETNUM_REQ()
        {
            DebugLog.Info("拉取自己的元宝");
            // Own ingot count and the purchasable ingot list are separate payload-less commands.
            SendGameRequest(Message_First_CMD.CMD_YUANBAO_PC_GETNUM_REQ);
        }

        /// <summary>
        /// 获得可购买的元宝数量
        /// </summary>
        public static void Send_CMD_PCYUANBAO_LIST_REQ()
        {
            DebugLog.Info("拉取可购买的元宝数量");
            SendGameRequest(Message_First_CMD.CMD_PCYUANBAO_LIST_REQ);
        }

        /// <summary>
        /// 
        /// 7日狂欢  拉取数据
        /// 
        /// </summary>
        public static void Send_CMD_MULTIPLE_7DAYS_CONFIG_REQ()
        {
            DebugLog.Info("拉取7日狂欢数据");
        }

        /// <summary>
        /// 
        /// 7日狂欢  领取奖励
        /// 
        /// </summary>
        public static void Send_CMD_MULTIPLE_7DAYS_REWARD_REQ(int data)
        {
            DebugLog.Info("请求领取7日狂欢礼品" + data);
        }

        /// <summary>
        /// 
        /// 开服福利  请求
        /// 
        /// </summary>
        public static void Send_CMD_FESTIVAL_STATUS_REQ()
        {
            DebugLog.Info("请求活动小红点");
            // Payload-less status request.
            SendGameRequest(Message_First_CMD.CMD_FESTIVAL_STATUS_REQ);
        }

        /// <summary>
        /// 
        /// 蓝钻特权  请求信息
        /// 
        /// </summary>
        public static void Send_CMD_QQ_LANZUAN_USERINFO_REQ()
        {
            DebugLog.Info("请求蓝钻信息");
            // Blue and yellow diamond requests mirror each other: an info request with no payload,
            // then claim requests that each send a single int.
            SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_USERINFO_REQ);
        }

        /// <summary>
        /// 
        /// 蓝钻特权  请求领取
        /// 
        /// lanzuanLevel : 数字
        /// </summary>
        public static void Send_CMD_QQ_LANZUAN_GETLIBAO_REQ(int data)
        {
            DebugLog.Info("请求领取蓝钻奖励" + data);
            // data is sent as a bare int, the same way as the yellow-diamond claim below.
            SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_REQ, data);
        }

        /// <summary>
        /// 
        /// 黄钻特权  请求信息
        /// 
        /// </summary>
        public static void Send_CMD_QQ_HUANGZUAN_USERINFO_REQ()
        {
            DebugLog.Info("请求黄钻信息");
            SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_USERINFO_REQ);
        }

        /// <summary>
        /// 
        /// 黄钻特权  请求领取
        /// 
        /// lanzuanLevel : 数字
        /// </summary>
        public static void Send_CMD_QQ_HUANGZUAN_GETLIBAO_REQ(int data)
        {
            DebugLog.Info("请求领取黄钻奖励" + data);
            // Mirrors the blue-diamond claim under the yellow-diamond command.
            SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_REQ, data);
        }

        /// <summary>
        /// 领取蓝钻等级礼包
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REQ(int data)
        {
            DebugLog.Info("请求领取蓝钻等级礼包" + data);
            // The level-gift claims use separate commands from the plain gift claims, each with
            // one int.
            SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REQ, data);
        }

        /// <summary>
        /// 领取黄钻等级礼包
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ(int data)
        {
            DebugLog.Info("请求领取黄钻等级礼包" + data);
            SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ, data);
        }

        /// <summary>
        /// 拉取其他用户的黄钻信息
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ(uint data)
        {
            DebugLog.Info("拉取其他用户黄钻信息" + data);
            // The other user's id goes out as a uint. The blue-diamond lookup below sends it the
            // same way.
            SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ, data);
        }

        /// <summary>
        /// 拉取其他用户的蓝钻信息
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_QQ_LANZUAN_OTHER_USERINFO_REQ(uint data)
        {
            DebugLog.Info("拉取其他用户蓝钻信息" + data);
            SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_OTHER_USERINFO_REQ, data);
        }

        /// <summary>
        /// 拉取夺宝配置
        /// </summary>
        public static void Send_CMD_DUOBAO_PRIZECONFIG_REQ()
        {
            DebugLog.Info("拉取夺宝配置");
            // Prize config, pool reset or fetch, start and rank are four duobao commands. Only
            // pool and start carry a value.
            SendGameRequest(Message_First_CMD.CMD_DUOBAO_PRIZECONFIG_REQ);
        }

        /// <summary>
        /// 拉取或主动重置夺宝奖池
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_DUOBAO_RESETPOOL_REQ(int data)
        {
            DebugLog.Info("拉取或主动重置夺宝奖池" + data);
            // The single int is the only input, so it alone distinguishes fetching the pool from
            // resetting it.
            SendGameRequest(Message_First_CMD.CMD_DUOBAO_RESETPOOL_REQ, data);
        }

        /// <summary>
        /// 向服务器请求开始夺宝
        /// </summary>
        /// <param name="data"></param>
        public static void Send_CMD_DUOBAO_START_REQ(int data)
        {
            DebugLog.Info("请求开始夺宝" + data);
            // The start request sends one int and nothing else.
            SendGameRequest(Message_First_CMD.CMD_DUOBAO_START_REQ, data);
        }

        /// <summary>
        /// 拉取排行榜
        /// </summary>
        public static void Send_CMD_DUOBAO_RANK_REQ()
        {
            DebugLog.Info("拉取积分排行");
            SendGameRequest(Message_First_CMD.CMD_DUOBAO_RANK_REQ);
        }

        /// <summary>
        /// 拉取百金夺宝的配置数据
        /// </summary>
        public static void Send_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ()
        {
            // The baijin variant has its own config and start commands, parallel to the plain
            // duobao pair.
            SendGameRequest(Message_First_CMD.CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ);
        }

        /// <summary>
        /// 请求开始百金夺宝
        /// </summary>
        public static void Send_CMD_DUOBAO_BAIJIN_START_REQ(int data)
        {
            // Sent without a log line, unlike the plain duobao start.
            SendGameRequest(Message_First_CMD.CMD_DUOBAO_BAIJIN_START_REQ, data);
        }

        /// <summary>
        /// 请求充值弹窗的开关状态
        /// </summary>
        public static void Send_CMD_CHARGEPOPUP_STATUS_REQ()
        {
            // The channel id from SdkOthers.getCpsID() is the whole payload.
            SendGameRequest(Message_First_CMD.CMD_CHARGEPOPUP_STATUS_REQ, SdkOthers.getCpsID());
        }

        /// <summary>
        /// 渠道支付配置
        /// </summary>
        public static void Send_CMD_GETPAYTYPE_REQ()
        {
            // ResultResponse is reused as the request body: isSuccessed is set true, reasonCode
            // carries the channel id from SdkOthers.getCpsID(), and reason holds a fixed string
            // literal.
            ResultResponse response = new ResultResponse();
            response.isSuccessed = true;
            response.reasonCode = SdkOthers.getCpsID();
            response.reason = "1.50.5";
            DebugLog.Info("拉取渠道支付方式");
            SendGameRequest(Message_First_CMD.CMD_GETPAYTYPE_REQ, response);
        }

        /// <summary>
        /// 请求新手7天乐等是否开启
        /// </summary>
        public static void Send_CMD_DAILYBUY_STATUS_REQ()
        {
            DebugLog.Info("拉取每日特惠今日已买过的商品");
            // Payload-less status request.
            SendGameRequest(Message_First_CMD.CMD_DAILYBUY_STATUS_REQ);
        }


        /// <summary>
        /// 请求Mall商城禁止显示项的列表
        /// </summary>
        public static void Send_CMD_MALL_CPSFORBID_REQ(int cpsId)
        {
            DebugLog.Info("渠道禁止显示的商城商品");
            // cpsId comes from the caller here rather than from SdkOthers, so the caller picks
            // which channel is asked about. The next three requests work the same way.
            SendGameRequest(Message_First_CMD.CMD_MALL_CPSFORBID_REQ, cpsId);
        }

        /// <summary>
        /// 请求小游戏禁止显示项的列表
        /// </summary>
        public static void Send_CMD_XIAOYOUXI_STATUS_REQ(int cpsId)
        {
            DebugLog.Info("渠道禁止显示的小游戏");
            // Same caller-supplied channel id, sent as an int under the mini-game status command.
            SendGameRequest(Message_First_CMD.CMD_XIAOYOUXI_STATUS_REQ, cpsId);
        }

        /// <summary>
        /// 请求手机绑定状态
        /// </summary>
        public static void Send_CMD_BINDPHONE_STATUS_REQ(int cpsId)
        {
            DebugLog.Info("渠道手机绑定状态");
            // Caller-supplied channel id, sent under the phone-binding status command.
            SendGameRequest(Message_First_CMD.CMD_BINDPHONE_STATUS_REQ, cpsId);
        }

        /// <summary>
        /// 请求新手七日任务特惠是否开启
        /// </summary>
        /// <param name="cpsId"></param>
        public static void Send_CMD_DAILY_TEHUI_STATUS_REQ(int cpsId)
        {
            DebugLog.Info("渠道特惠开放状态");
            // Caller-supplied channel id, sent under the daily deal status command.
            SendGameRequest(Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REQ, cpsId);
        }

        /// <summary>
        /// 获取VIP每日金币
        /// </summary>
        public static void Send_CMD_VIP_DAYFREEGOLD_REQ()
        {
            // VIP daily gold and VIP daily presents are separate payload-less commands.
            SendGameRequest(Message_First_CMD.CMD_VIP_DAYFREEGOLD_REQ);
        }

        /// <summary>
        /// 获取VIP每日礼包
        /// </summary>
        public static void Send_CMD_VIP_DAILYPRESENTS_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_VIP_DAILYPRESENTS_REQ);
        }

        /// <summary>
        /// 请求七日乐
        /// </summary>
        public static void Send_CMD_TASK_7DAYS_CONFIG_REQ()
        {
            DebugLog.Info("拉取新手七天乐");
            // Fetching the seven-day config and confirming it are separate commands, and neither
            // carries a day index.
            SendGameRequest(Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REQ);
        }

        /// <summary>
        /// 请求确认七日乐
        /// </summary>
        public static void Send_CMD_TASK_7DAYS_REWARD_REQ()
        {
            DebugLog.Info("确认完成新手七天乐");
            SendGameRequest(Message_First_CMD.CMD_TASK_7DAYS_REWARD_REQ);
        }

        /// <summary>
        /// 请求发送检测按钮是否按下
        /// </summary>
        /// <param name="checkBtn"></param>
        public static void Send_CMD_COMMIT_CHECK_BUTTON(CommitCheckButtonPanel checkBtn)
        {
            DebugLog.Info("点击按钮上报数据");
            // CommitCheckButtonPanel is forwarded exactly as the caller built it.
            SendGameRequest(Message_First_CMD.CMD_COMMIT_CHECK_BUTTON, checkBtn);
        }

        /// <summary>
        /// 请求判断按钮是否按下
        /// </summary>
        public static void Send_CMD_GET_USERACTION_REQ()
        {
            DebugLog.Info("点击按钮是否上报");
            // Payload-less counterpart that asks the server for the reporting state.
            SendGameRequest(Message_First_CMD.CMD_GET_USERACTION_REQ);
        }

        /// <summary>
        /// 请求 Longgong 配置
        /// </summary>
        public static void Send_CMD_LONGGONG_CONGIF()
        {
            // Payload-less and not logged.
            SendGameRequest(Message_First_CMD.CMD_LONGGONG_CONGIF_REQ);
        }

        /// <summary>
        /// 获取通用的配置信息
        /// </summary>
        public static void Send_CMD_GAME_COMMON_CONFIG_REQ()
        {
            // Platform and channel come from SdkOthers, and the version pair is the same one
            // sendLogin sends, all read at call time.
            GameCommonConfigReq req = new GameCommonConfigReq();
            req.platform = SdkOthers.getPlatformId();
            req.cpsId = SdkOthers.getCpsID();
            req.bigVersion = CalcUtil.GetServerVersion();
            req.littleVersion = CalcUtil.GetServerVersionLittle();
            SendGameRequest(Message_First_CMD.CMD_GAME_COMMON_CONFIG_REQ, req);
        }

        //yy信息返回,点击进入yy频道的时候，发送这个协议,拿到yy频道的信息
        public static void Send_CMD_YY_REWARD_CONFIG_REQ()
        {
            DebugLog.Info("yy特权配置");
            // Reward config, user info, newcomer gift and login gift are payload-less yy commands.
            // Only the multiple and level gifts below send a value.
            SendGameRequest(Message_First_CMD.CMD_YY_REWARD_CONFIG_REQ);
        }

        //点击进入yy频道的时候，发送这个协议,拿到yy频道的信息
        public static void Send_CMD_YY_USERINFO_REQ()
        {
            DebugLog.Info("yy个人信息");
            SendGameRequest(Message_First_CMD.CMD_YY_USERINFO_REQ);
        }

        //新手礼包领取
        public static void Send_CMD_YY_NEWPLAYER_REWARD_REQ()
        {
            DebugLog.Info("新手礼包");
            SendGameRequest(Message_First_CMD.CMD_YY_NEWPLAYER_REWARD_REQ);
        }

        //累计登陆领取
        public static void Send_CMD_YY_LOGIN_REWARD_REQ()
        {
            DebugLog.Info("累计登陆礼包");
            SendGameRequest(Message_First_CMD.CMD_YY_LOGIN_REWARD_REQ);
        }

        //炮倍解锁礼包领取
        public static void Send_CMD_YY_MULTIPLE_REWARD_REQ(int cpsId)
        {
            DebugLog.Info("炮倍解锁礼包");
            // The argument named cpsId is the request's whole int payload.
            SendGameRequest(Message_First_CMD.CMD_YY_MULTIPLE_REWARD_REQ, cpsId);
        }


        //yy等级礼包
        public static void Send_CMD_YY_YYLEVEL_REWARD_REQ(int cpsId)
        {
            DebugLog.Info("yy等级礼包");
            // The same single-int payload shape as the multiple gift, under the level-gift
            // command.
            SendGameRequest(Message_First_CMD.CMD_YY_YYLEVEL_REWARD_REQ, cpsId);
        }

        //是否开启yy频道
        public static void Send_CMD_YY_SPECIALICON_STATUS_REQ()
        {
            DebugLog.Info("yy频道开关");
            // Unlike the two yy gift claims, this request reads the channel id from SdkOthers
            // instead of taking it as an argument.
            SendGameRequest(Message_First_CMD.CMD_YY_SPECIALICON_STATUS_REQ, SdkOthers.getCpsID());
        }
        /// <summary>
        /// 用户昵称查询服务器ID
        /// </summary>
        public static void Send_CMD_GM_GOT_SERVERID_REQ(string nick)
        {
            // The nickname is wrapped in GM_find_nick and sent as given, with no trimming or
            // length check here.
            GM_find_nick GMUserUseItemtReq = new GM_find_nick();
            GMUserUseItemtReq.nick = nick;
            SendGameRequest(Message_First_CMD.CMD_GM_GOT_SERVERID_REQ, GMUserUseItemtReq);
        }

        /// <summary>
        /// 日常任务
        /// </summary>
        public static void Send_CMD_DAILYTASK_LIST_REQ()
        {
            // Task list and activity list are separate payload-less commands.
            SendGameRequest(Message_First_CMD.CMD_DAILYTASK_LIST_REQ);
        }

        /// <summary>
        /// 日常活跃
        /// </summary>
        public static void Send_CMD_DAILYTASK_HUOYUE_LIST_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_DAILYTASK_HUOYUE_LIST_REQ);
        }

        /// <summary>
        /// 每日任务领取奖励
        /// </summary>
        /// <param name="taskId"></param>
        public static void Send_CMD_DAILYTASK_GETREWARD_REQ(int taskId)
        {
            // Only taskId is set on the DailyTaskGetRewardRep, so any other field goes out with
            // the value a new instance starts with.
            DailyTaskGetRewardRep req = new DailyTaskGetRewardRep();
            req.taskId = taskId;
            SendGameRequest(Message_First_CMD.CMD_DAILYTASK_GETREWARD_REQ, req);
        }

        /// <summary>
        /// 每日任务领取活跃奖励
        /// </summary>
        /// <param name="huoyueType"></param>
        /// <param name="huoyueId"></param>
        public static void Send_CMD_DAILYTASK_HUOYUE_GETREWARD_REQ(int huoyueType, int huoyueId)
        {
            DailyTaskGetHuoyueReward req = new DailyTaskGetHuoyueReward();
            req.huoyueType = huoyueType;
            // The huoyueId argument is stored in the huoyueduNum field, and huoyueType goes into
            // the field of the same name.
            req.huoyueduNum = huoyueId;
            SendGameRequest(Message_First_CMD.CMD_DAILYTASK_HUOYUE_GETREWARD_REQ, req);
        }

        /// <summary>
        /// 称号配置
        /// </summary>
        public static void Send_CMD_TITLE_CONFIG_REQ()
        {
            // Title config, owned titles and current title are three payload-less commands. Only
            // the change request sends a value.
            SendGameRequest(Message_First_CMD.CMD_TITLE_CONFIG_REQ);
        }

        /// <summary>
        /// 拥有的称号
        /// </summary>
        public static void Send_CMD_TITLE_USERINFO_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_TITLE_USERINFO_REQ);
        }

        /// <summary>
        /// 拥有的称号
        /// </summary>
        public static void Send_CMD_TITLE_USER_NOW_USE_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_TITLE_USER_NOW_USE_REQ);
        }

        /// <summary>
        /// 改变当前称号
        /// </summary>
        /// <param name="titileId"></param>
        public static void Send_CMD_TITLE_USER_CHANGE_REQ(int titileId)
        {
            // The chosen title id goes out as a bare int.
            SendGameRequest(Message_First_CMD.CMD_TITLE_USER_CHANGE_REQ, titileId);
        }

        /// <summary>
        /// 请求礼包配置
        /// </summary>
        public static void Send_CMD_GROUPBUY_CONFIG_LIST_REQUEST()
        {
            // Config, buy info and the activity status are payload-less. Only the reward claim
            // carries an id.
            SendGameRequest(Message_First_CMD.CMD_GROUPBUY_CONFIG_LIST_REQ);
        }

        /// <summary>
        /// 请求购买情况
        /// </summary>
        public static void Send_CMD_GROUPBUY_GET_BUY_INFO_REQUEST()
        {
            SendGameRequest(Message_First_CMD.CMD_GROUPBUY_GET_BUY_INFO_REQ);
        }

        /// <summary>
        /// 请求领取奖励
        /// </summary>
        /// <param name="id"></param>
        public static void Send_CMD_GROUPBUY_REWARD_REQUEST(int id)
        {
            // The reward id is sent as a bare int.
            SendGameRequest(Message_First_CMD.CMD_GROUPBUY_REWARD_REQ, id);
        }

        /// <summary>
        /// 获取红点
        /// </summary>
        public static void Send_CMD_GROUPBUY_ACTIVITY_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_GROUPBUY_ACTIVITY_REQ);
        }

        /// <summary>
        /// 7天充值获取信息
        /// </summary>
        public static void Send_CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ()
        {
            // The seven-day recharge info and reward claim are payload-less commands.
            SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public static void Send_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ()
        {
            SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ);
        }

        /// <summary>
        /// 龙晶转导弹，默认一颗
        /// </summary>
        public static void CMD_LONGJING_TO_DAODAN_REQ()
        {
            // No count is sent; the method takes no parameters and the packet holds only the
            // command.
            SendGameRequest(Message_First_CMD.CMD_LONGJING_TO_DAODAN_REQ);
        }

        /// <summary>
        /// 请求龙晶剩余数
        /// </summary>
        public static void CMD_LONGJING_REMIAN_REQ()
        {
            // Payload-less request for the remaining longjing count.
            SendGameRequest(Message_First_CMD.CMD_LONGJING_REMIAN_REQ);
        }
    }
}
