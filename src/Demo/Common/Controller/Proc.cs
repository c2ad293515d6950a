/*
 * Packet handlers, each a ProcAbs subclass whose Handle(NetPackage) decodes the packet content
 * with NetUtil.BytesToStruct and then updates UI or static state, or sends follow-up requests
 * through PackSender. Several handlers share static state with other code:
 * LoginSuccess.LoginAtLastTime, HeartBeatPackage.lastHeartBeatTime (polled by HeartBeatCheck), and
 * the listener list of ProcUserInfoResponse. Success is read from a 1 in Rep_Type or RepType on
 * most replies.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.Activity;
using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Common.View;
using Demo.Common.Model;
using System.Text;
using Demo.Common.FriendAndChat;
using Demo.RealNameVerify;
namespace Demo.Common.Controller
{
    public class BaseController
    {

    }


    /// <summary>
    /// Registration reply: RepType 1 counts as success, and any other value shows rep.reason as a
    /// toast.
    /// </summary>
    public class RegisterResponse : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            SRegUserRep rep = (SRegUserRep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SRegUserRep));
            
            // The loading window is closed on both outcomes, before the result is examined.
            Window_Loading.OnClose();
            if (rep.RepType == 1)
            {
                Window_FirstLoginReward.setCanOpenBeginnersGuide(true);

                Demo.Buyu.View.NewbieGuide.SetNewbieState(true); // 新用户转为新手引导
				HallController.GetOne().WindowRegister.SetActive(false);
				// The referral id is sent only when a stored tuid exists and is positive, so the
				// uint cast never sees zero or a negative value; for example, tuid 0 is skipped.
				if(LocalStorage.HasKey("tuid") && LocalStorage.GetInt("tuid") > 0)
				{
					PackSender.Send_CMD_SET_REFERRALS((uint)LocalStorage.GetInt("tuid"));
				}
            }
            else
            {
				MessageToast.Show(rep.reason,MessageToast.speed.normal,"[73BDEE]");
            }
        }
    }

    /// <summary>
    /// Runs after a successful login: marks the socket as in normal play, sends the initial batch
    /// of requests and resets exit-related flags.
    /// </summary>
    public class LoginSuccess : ProcAbs
    {
        /// <summary>
        /// Set true on each successful login; this handler never sets it back to false.
        /// </summary>
        public static bool LoginAtLastTime = false;

        public override void Handle(NetPackage np)
        {
            GlobalSocket.isNormalPlaying = true;
            DebugLog.Info("---------------------------------登录成功");
            //向服务器请求游戏列表。	
            PackSender.getGameList();

            PackSender.GetUserInfo();
		    
			SdkConnect.SdkOthers.HttpLog((int)SdkConnect.HttpLogState.login);

			PackSender.Send_CMD_GAME_COMMON_CONFIG_REQ (); //游戏公共配置查询

            LoginAtLastTime = true;
            //调整退出条件
            Demo.Common.View.Window_Exit.canCancel = false;
            Window_Exit.playedGame = false;
            Window_JiuJiJin.hasJiuJiJinWaiting = false;
            Demo.Common.Activity.RequestSender.Send_CMD_ACTIVITY_AVAILABLE_LIST_REQ();

            ///实名认证
            Demo.RealNameVerify.RequestSender.SendRealNameVerify();

            Demo.Common.FriendAndChat.RequestSender.Send_CMD_FRIENDS_LIST_REQ();
            Demo.Common.FriendAndChat.RequestSender.Send_CMD_FRIENDS_APPLY_LIST_REQ();
            Demo.Common.FriendAndChat.RequestSender.Send_CMD_FRIENDS_BLACK_LIST_REQ();
            Demo.Common.FriendAndChat.RequestSender.Send_CMD_CUSTOMER_SERVICE_CHATLIST_REQ();
        }
    }

    public class LoginFailue : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The payload is read as UTF-16 text (Encoding.Unicode), not as a struct, and appended
            // to the failure toast.
            string result = Encoding.Unicode.GetString(np.GetContent());
            Window_Loading.OnClose();
            MessageToast.Show("登录失败:" + result, MessageToast.speed.normal, "[73BDEE]");
            // The login panel is shown again only when needSdkLogin() returns 0; otherwise only
            // the toast is shown.
            if (SdkConnect.SdkLogin.needSdkLogin() == 0)
            {
              HallController.GetOne().ShowLoginPanel();
            }
        }
    }

    /// <summary>
    /// Heartbeat tracking: each reply stamps lastHeartBeatTime, and the static HeartBeatCheck sends
    /// the next heartbeat and closes the socket once replies stop arriving.
    /// </summary>
    public class HeartBeatPackage : ProcAbs
    {
        /// <summary>
        /// Local tick count of the last heartbeat reply; while it is 0 (no reply yet) the timeout
        /// check is skipped.
        /// </summary>
        public static long lastHeartBeatTime;
        static GlobalTaskQueue.DelegateTask ks;
        /// <summary>
        /// Timeout in seconds, multiplied by TimeSpan.TicksPerSecond to compare with tick counts.
        /// </summary>
        public static int timeOutValue=10;
        public override void Handle(NetPackage np)
        {
            lastHeartBeatTime = ServerTime.GetOne().GetLocalTimeTick();
            // Hiding the offline tip is queued on GlobalTaskQueue rather than called directly.
            GlobalTaskQueue.AddTask(OfflineTips.hideTips,0);
		}

        public static void HeartBeatCheck()
        {        
			// A heartbeat is sent only when a server IP is set and the socket reports connected;
			// the timeout check below runs either way.
			if(Define.serverIp!= string.Empty && GlobalSocket.GetInstance(false).isSocketConnect())
			{
			    PackSender.SendHeartBeat();
			}

            long now = ServerTime.GetOne().GetLocalTimeTick();
            // With the default of 10, a gap of more than 100,000,000 ticks (10 s) since the last
            // reply sets needReconnect and closes the socket.
            if (lastHeartBeatTime != 0 && now - lastHeartBeatTime > timeOutValue * TimeSpan.TicksPerSecond)
            {
                OfflineTips.needReconnect = true;
                GlobalSocket.OnSocketClose();
            }
        }      
    }

    public class Proc_FriendList : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

        }
    }

    public class Proc_FriendInfo : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            
        }
    }


    public class Proc_AllMail : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

            //收到邮件列表
            List<SMailInfo> mailList = NetUtil.BytesToStructs<SMailInfo>(np.GetContent(), 0, typeof(SMailInfo));
        }
    }
    /// <summary>
    /// Rep_Type 1 picks the success title; the dialog body is always the server's reason.
    /// </summary>
    public class Proc_CMD_FRIENDS_SENDMSG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            //收到发送消息的回复
            CommonRes common = (CommonRes)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonRes));
            string msg = common.Rep_Type == 1 ? "发送成功" : "发送失败";
            MessageBox.Show(msg,common.reason,1,"返回");
        }
    }
    /// <summary>
    /// Same success test and dialog as the send-message reply.
    /// </summary>
    public class Proc_AddFriendResponse : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            //收到添加好友请求的回复
            CommonRes common = (CommonRes)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonRes));
            string msg = common.Rep_Type == 1 ? "发送成功" : "发送失败";
            MessageBox.Show(msg,common.reason,1,"返回");
        }
    }
    /// <summary>
    /// Shows the server's reason whatever the result, with a fixed title.
    /// </summary>
    public class Proc_AddFriendReplyResponse : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            //收到同意好友的回复
            CommonRes common = (CommonRes)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonRes));
            MessageBox.Show("添加好友",common.reason,1,"返回");
        }
    }
    public class Proc_RemoveFriendResponse : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

        }
    }
    public class Proc_SearchFriendResponse : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

        }
    }
    public class Proc_CMD_LOGIN_NEEDVERIFY_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

        }
    }
    public class Proc_CMD_LOGIN_WITH_VERIFY_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

        }
    }
    public class Proc_CMD_LOGIN_CLOSE_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            CommonRes rep = (CommonRes)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonRes));
        }
    }
    public class Proc_CMD_LOGIN_OPEN_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            CommonRes rep = (CommonRes)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonRes));
        }
    }
    public class Proc_CMD_BANK_GETINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            SBankDepReq rep = (SBankDepReq)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SBankDepReq));
        }
    }
    /// <summary>
    /// On success, bank info is requested again before the toast; a failure only shows a toast.
    /// </summary>
    public class Proc_CMD_BANK_POPOUT_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            CommonRes rep = (CommonRes)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonRes));
            if(rep.Rep_Type == 1)
            {
                PackSender.SendGetBankInfo();
                MessageToast.Show("取钱成功 " + rep.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
				MessageToast.Show("取钱失败:" + rep.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }
    }
    /// <summary>
    /// Same flow as the withdrawal reply, but it reports the result with a dialog instead of a
    /// toast.
    /// </summary>
    public class Proc_CMD_BANK_DEP_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            CommonRes rep = (CommonRes)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CommonRes));
            if (rep.Rep_Type == 1)
            {
                PackSender.SendGetBankInfo();
                MessageBox.Show("存钱成功", rep.reason, 1, "返回", null, null, "确认");
            }
            else
            {
                MessageBox.Show("存钱失败", rep.reason, 1, "返回", null, null, "确认");
            }
        }
    }
    /// <summary>
    /// Closes the socket with needReconnect false, unlike the heartbeat timeout, which sets it true
    /// before closing.
    /// </summary>
    public class KickUser : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            OfflineTips.needReconnect = false;
            GlobalSocket.OnSocketClose();
        }
    }

    /// <summary>
    /// Stores the common user info, then notifies listeners kept in a static list shared by every
    /// instance; listeners are added and removed through the static methods.
    /// </summary>
    public class ProcUserInfoResponse : ProcAbs
    {
        public delegate void cbUpdateInfo();
        /// <summary>
        /// Duplicates are allowed, and RemoveCallback drops only the first matching entry.
        /// </summary>
        private static List<cbUpdateInfo> cbList = new List<cbUpdateInfo>();
        private static bool isInitedIosIAP = false;
        public static void AddCallback(cbUpdateInfo cb)
        {
            cbList.Add(cb);
        }
         public static void RemoveCallback(cbUpdateInfo cb)
        {
            cbList.Remove(cb);
        }
        public override void Handle(NetPackage np)
        {
            UserCommonInfo info = (UserCommonInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(UserCommonInfo));
            DebugLog.Info("22222222222222222222222   ->gold:" + info.gold + "->shell:" + info.shell + "->pearl:" + info.pearl + "->HuaFeiPoint:" + info.HuaFeiPoint + "->LuckPoint:" + info.LuckPoint+"->DepTolMoney:"+info.DepTolMoney);
            UserInfo.SetRoleCommonInfo(info);
            Window_Login.setGuestUser();

            // needASynUserName is a one-shot flag, cleared here after the last login username is
            // updated.
            if (Handle_CMD_MODIFY_NICK_CACHE.needASynUserName)
            {
                Window_Login.changeLastLoginUsername();
                Handle_CMD_MODIFY_NICK_CACHE.needASynUserName = false;
            }
            Window_JiuJiJin.LowMoney(false);
			// The loop runs over a copy so a callback can add or remove callbacks while others are
			// notified; an exception from one callback is logged and the rest still run.
			List<cbUpdateInfo> tempCblist = new List<cbUpdateInfo>(cbList);
			for (int i = 0, cnt = tempCblist.Count; i < cnt; ++i)
			{
				try
				{
					tempCblist[i]();
				}
				catch(Exception e)
				{
					DebugLog.Info("cb update info error " + e.Message);
				}
			}
        }
    }

    /// <summary>
    /// A res of 0 shows the reason as a toast; other values show nothing here.
    /// </summary>
    public class ReconnectRes : ProcAbs
    {

        public override void Handle(NetPackage np)
        {
            ReconnectRep rep = (ReconnectRep)NetUtil.BytesToStruct(np.GetContent(), typeof(ReconnectRep));
            if (rep.res == 0)
            {
                MessageToast.Show(rep.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }
    }
    public class ContinueBefore : ProcAbs
    {
        public static uint LastPlayingGame = 0;
        public override void Handle(NetPackage np)
        {
        }
    }
    public class LoginTask : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }

    }
    public class Proc_CMD_TASK_7DAY_QIANDAO_GETINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }
    /// <summary>
    /// On success, the 7-day sign-in info is requested again after the dialog; a failure only shows
    /// the dialog.
    /// </summary>
    public class Proc_CMD_TASK_7DAY_QIANDAO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponseLong rs = (ResultResponseLong)NetUtil.BytesToStruct(np.GetContent(), typeof(ResultResponseLong));
            if (rs.isSuccessed)
            {
                MessageBox.Show("签到成功", rs.reason, 1, "返回");
                PackSender.Send_CMD_TASK_7DAY_QIANDAO_GETINFO_REQ();
            }
            else
            {
                MessageBox.Show("签到失败", rs.reason, 1, "返回");
                
            }
        }
    }
    public class Proc_CMD_TASK_31DAY_QIANDAO_GETINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }
    /// <summary>
    /// Same flow as the 7-day reply, but it requests the 31-day info again.
    /// </summary>
    public class Proc_CMD_TASK_31DAY_QIANDAO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponseLong rs = (ResultResponseLong)NetUtil.BytesToStruct(np.GetContent(), typeof(ResultResponseLong));
            if (rs.isSuccessed)
            {
                MessageBox.Show("签到成功", rs.reason, 1, "返回");
                PackSender.Send_CMD_TASK_31DAY_QIANDAO_GETINFO_REQ();
            }
            else
            {
                MessageBox.Show("签到失败", rs.reason, 1, "返回");
            }
        }
    }
    public class Proc_CMD_TASK_31DAY_BUQIANDAO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }

    public class Proc_CMD_SCORE_GOTINFO_REP:ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The payload is a single int, stored directly as the role's score.
            int score = (int)NetUtil.BytesToStruct(np.GetContent(), typeof(int));
            DebugLog.Info("--------score------------ "+score);
            UserInfo.Role.Score = score;
        }
    }
}
