/*
 * Each class here is a ProcAbs handler whose Handle method takes one NetPackage. Most of them
 * decode the package content from offset 0, either as one struct with NetUtil.BytesToStruct or as
 * a list with BytesToStructs. The decoded value then goes to a static method of a view window
 * (Window_Bag, Window_Share, Window_TomorrowReward, Window_OpenGift) or into a static field.
 * Static fields hold state that outlives any one handler instance, such as the client message
 * table and the user session. Other code reads that state through the class name. The limit-mall
 * purchase handler sends further requests on success, and the replies to those arrive through
 * their own handlers.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.View;
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.View;



namespace Demo.Common.Controller
{

    //使用物品返回
    public class Handle_CMD_ITEM_USE_REP : ProcAbs
    {
        public Handle_CMD_ITEM_USE_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            // The cast is needed because BytesToStruct returns an untyped object, and the Type
            // argument decides how the bytes are laid out. Window_Bag.OnUseBack is static, so the
            // result is delivered whether or not a bag window instance exists.
            UseItemRep result = (UseItemRep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(UseItemRep));
            DebugLog.Info("------使用物品  返回------");
            Window_Bag.OnUseBack(result);
        }
    }

    //关闭相关功能
    public class Handle_CMD_BUTTONS_OFF_REP : ProcAbs
    {
        public Handle_CMD_BUTTONS_OFF_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("相关功能已关闭-返回->isSuccessed:" + result.isSuccessed + "->reason:" + result.reason);
            // The server-supplied reason becomes the body text of the message box, so the user
            // sees whatever text the server sent for the closed feature.
            MessageBox.Show("提示", result.reason, 1, "返回", null, null, "确认", null);

        }
    }

    //首充大礼领取礼包返回
    public class Handle_CMD_FIRSTCHARGE_GETREWARD_REP : ProcAbs
    {
        public Handle_CMD_FIRSTCHARGE_GETREWARD_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("首充大礼 获取礼包 返回");

        }
    }

    //-------------服务端推动-----
    //---------客户端提示--
    public class Handle_CMD_GET_CLIENT_MSG_REP : ProcAbs 
    {
        /// <summary>
        /// Static table keyed by message id, shared by every instance of this handler and read
        /// through getMSG. Entries are only added or overwritten, never removed, so ids from
        /// earlier packets stay available after later ones arrive.
        /// </summary>
        static Dictionary<int,string> msg = new Dictionary<int,string>();
        public Handle_CMD_GET_CLIENT_MSG_REP()
        {
            
        }
        public override void Handle(NetPackage np)
        {
            // One package carries a sequence of ClientMsg records, and each becomes one list
            // element. An empty package yields an empty list and leaves the table unchanged.
            List<ClientMsg> result = NetUtil.BytesToStructs<ClientMsg>(np.GetContent(), 0, typeof(ClientMsg));

            for (int i = 0; i < result.Count; i++)
            {
                // Indexer assignment rather than Add, so a repeated id replaces the stored text
                // instead of throwing. Within one package the last record with a given id wins.
                msg[result[i].id] = result[i].msg;
            }
        }
        /// <summary>
        /// Looks up the text for id and optionally fills its placeholders. It can be called before
        /// any client messages have arrived; in that case it returns the empty string.
        /// </summary>
        public static string getMSG(int id,string[] replace = null)
        {
            string ret = string.Empty;
            // An unknown id leaves ret as string.Empty. Formatting the empty string with replace
            // still yields the empty string, so callers get no error for missing ids.
            if (msg.ContainsKey(id))
            {
                ret = msg[id];
            }
            if (null != replace)
            {
                // The string[] is passed as the params object[] argument, so each element fills
                // one placeholder. For example, text "{0} got {1}" with replace {"A","5"} gives "A
                // got 5". A placeholder index at or beyond replace.Length makes string.Format
                // throw FormatException.
                ret = string.Format(ret,replace);
            }
            return ret;
        }
    }
    /// <summary>
    /// 分享开关
    /// </summary>
    public class Handle_CMD_SHARE_STATUS_REP : ProcAbs
    {
        public Handle_CMD_SHARE_STATUS_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            ShareStatus result = (ShareStatus)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ShareStatus));
            DebugLog.Error("分享开关" + result.canShare);
            // Hands the decoded share switch to Window_Share, which receives every share-related
            // reply in this file through static setters.
            Window_Share.setShareStatus(result);
        }
    }
    /// <summary>
    /// 分享配置
    /// </summary>
    public class Handle_CMD_SHARE_CONFIG_REP : ProcAbs
    {
        public Handle_CMD_SHARE_CONFIG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<ShareConfig> result = NetUtil.BytesToStructs<ShareConfig>(np.GetContent(), 0, typeof(ShareConfig));
            DebugLog.Error("分享配置" + result.Count);
            // The share configuration arrives as a list of ShareConfig records and is passed to
            // the window whole, with no filtering.
            Window_Share.setShareConfig(result);
        }
    }
    /// <summary>
    /// 邀请数据
    /// </summary>
    public class Handle_CMD_INVITE_USERDETAIL_REP : ProcAbs
    {
        public Handle_CMD_INVITE_USERDETAIL_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<InviteConfig> result = NetUtil.BytesToStructs<InviteConfig>(np.GetContent(), 0, typeof(InviteConfig));
            DebugLog.Error("用户分享数据" + result.Count);
            Window_Share.setInviteConfig(result);
        }
    }
    /// <summary>
    /// 邀请邀请码结果
    /// </summary>
    public class Handle_CMD_INVITE_ACTIVE_REP : ProcAbs
    {
        public Handle_CMD_INVITE_ACTIVE_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Error("邀请码填写结果" + result.isSuccessed);
            // The invite-code result and the share result (below) use the same ResultResponse
            // struct but go to different window setters.
            Window_Share.setInviteResult(result);
        }
    }
    /// <summary>
    /// 分享结果
    /// </summary>
    public class Handle_CMD_SHARE_REP : ProcAbs
    {
        public Handle_CMD_SHARE_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Error("分享结果" + result.isSuccessed);
            Window_Share.setShareResult(result);
        }
    }
    /// <summary>
    /// 返回剩余金额（所有可提现）
    /// </summary>
    public class Handle_CMD_COMMISION_REMAINMONEY_REP : ProcAbs
    {
        public Handle_CMD_COMMISION_REMAINMONEY_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
    /// <summary>
    /// 提现结果返回
    /// </summary>
    public class Handle_CMD_COMMISION_GETCASH_REP : ProcAbs
    {
        public Handle_CMD_COMMISION_GETCASH_REP()
        {
        }
        public override void Handle(NetPackage np)
        {

        }
    }
    /// <summary>
    /// 返回提现记录
    /// </summary>
    public class Handle_CMD_COMMISION_GETLOG_REP : ProcAbs
    {
        public Handle_CMD_COMMISION_GETLOG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<UserCommisionLog> result = NetUtil.BytesToStructs<UserCommisionLog>(np.GetContent(), 0, typeof(UserCommisionLog));
            DebugLog.Info("用户激活邀请码 返回result.count" + result.Count);
        }
    }
    /// <summary>
    /// 用户等级提升
    /// </summary>
    public class Handle_CMD_EXP_LEVELUP : ProcAbs
    {
        public Handle_CMD_EXP_LEVELUP()
        {
        }
        public override void Handle(NetPackage np)
        {
            UserLevelup result = (UserLevelup)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(UserLevelup));
            // The level number is used twice: as a string in the second argument and inside the
            // congratulation text. The rewards shown come straight from result.items.
            Window_OpenGift.show(result.items, result.level.ToString(), "恭喜您升到 " + result.level + " 级, 获得如下奖励:",
                0, null, Window_OpenGift.titleType.levelUp, "领 取");

            GameTipsPanel.Show(2, 3f, true);
        }
    }

    /// <summary>
    /// 七日大礼包活动配置
    /// </summary>
    public class Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP : ProcAbs
    {
        public Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            
            HappySevenDays result = (HappySevenDays)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(HappySevenDays));
            DebugLog.Info("新手7日大礼包配置返回:" + "daysFromReg" + "->" + result.daysFromReg + "," +
                "alreadyGet" + "->" + result.alreadyGet);
           // Stores the seven-day configuration (including daysFromReg and alreadyGet) in the
           // window; the claim reply below goes to rewardResult.
           Window_TomorrowReward.setConfig(result);
        }
    }
    /// <summary>
    /// 七日礼包领取返回
    /// </summary>
    public class Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_REP : ProcAbs
    { 
        public Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("新手7日大礼包领取结果");
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
           Window_TomorrowReward.rewardResult(result);
        }
    }
    /// <summary>
    /// 限时特惠商城列表
    /// </summary>
    public class Handle_CMD_LIMITMALL_GETLIST_REP : ProcAbs
    {
        public Handle_CMD_LIMITMALL_GETLIST_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<MallConfig> result = NetUtil.BytesToStructs<MallConfig>(np.GetContent(), 0, typeof(MallConfig));
        }
    }
    /// <summary>
    /// 购买限时抢购的某个商品
    /// </summary>
    public class Handle_CMD_LIMITMALL_BUY_REP : ProcAbs
    {
        public Handle_CMD_LIMITMALL_BUY_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            ResultResponseWithInt result = (ResultResponseWithInt)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponseWithInt));
            DebugLog.Info("购买限时抢购的某个商品-返回->isSuccessed:" + result.isSuccessed + "->reason:" + result.reason);
            // The toast shows the server reason whether or not the purchase succeeded.
            MessageToast.Show(result.reason,MessageToast.speed.normal);
            if (result.isSuccessed)
            {
                // On success, four requests go out: user info, bag items, user cannons and the
                // limit-mall list. Each is refreshed through its own response handler, including
                // Handle_CMD_LIMITMALL_GETLIST_REP above.
                PackSender.GetUserInfo();
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                PackSender.Send_CMD_GET_USERCANNON_REQ();
                PackSender.Send_CMD_LIMITMALL_GETLIST_REQ();

            }
        }
    }
    //--------奖券预约返回------
    public class Handle_CMD_LOTTERY_NEW : ProcAbs
    {
        public Handle_CMD_LOTTERY_NEW()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_LOTTERY_SELCETNO_REP : ProcAbs
    {
        public static bool PushHuaFeiDuiHuanOnce = false;
        public Handle_CMD_LOTTERY_SELCETNO_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_LOTTERY_TIME_REP : ProcAbs
    {
        public Handle_CMD_LOTTERY_TIME_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_LOTTERY_DETAIL_REP : ProcAbs
    {
        public Handle_CMD_LOTTERY_DETAIL_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_LOTTERY_RESULT : ProcAbs
    {
        public Handle_CMD_LOTTERY_RESULT()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
    //用户session
    public class Handle_CMD_USER_SESSION_REP : ProcAbs
    {
        /// <summary>
        /// Starts as a default userSession so readers never see null before the first session
        /// package. Each package replaces it wholesale.
        /// </summary>
        public static userSession UserSession = new userSession();

        public Handle_CMD_USER_SESSION_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            userSession r = (userSession)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(userSession));
            
            UserSession = r;
            
            // The session is stored before the task is queued, so anything the queued
            // GetActivyInfo reads from UserSession already holds the new value.
            GlobalTaskQueue.AddTask(Window_ActivitiesBoardPanel.GetActivyInfo, 1);
        }

    }
}
