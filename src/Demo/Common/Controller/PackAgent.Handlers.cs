/*
 * More server-reply handlers, one ProcAbs subclass per message. Each Handle decodes the NetPackage
 * content from offset 0 with NetUtil, then updates UserInfo, Items or windows, shows a toast or
 * box, or sends follow-up requests through PackSender. The recharge reply chains a delayed
 * user-info refresh, bag and other-info requests, and flag updates on Window_SignInPanel and
 * Window_JiuJiJin. The two nickname replies read the pending value held by Window_ChangeNick and
 * use it to rewrite the saved login entry. The item-info reply stores the item table and then
 * requests the bag, with one extra request for a single SDK channel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Common.Network;
namespace Demo.Common.Controller
{
    public class Handle_SingleBagInfo : ProcAbs
    {
        public Handle_SingleBagInfo()
        {

        }

        public override void Handle(NetPackage np)
        {
            SBag_SingleThing information = (SBag_SingleThing)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SBag_SingleThing));

            // Each package carries one SBag_SingleThing, which is passed straight to the role's
            // UpdateBagData.
            UserInfo.Role.UpdateBagData(information);
        }

    }
    public class Handle_ShopSingleThings : ProcAbs
    {
        public Handle_ShopSingleThings()
        {

        }

        public override void Handle(NetPackage np)
        {
            SShopItem information = (SShopItem)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SShopItem));
        }
 
    }
    public class Handle_YuanbaoShopSingleThings : ProcAbs
    {
        public Handle_YuanbaoShopSingleThings()
        {

        }

        public override void Handle(NetPackage np)
        {
            SShopItem information = (SShopItem)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SShopItem));
          
           
        }
 
    }
    public class Handle_GotSystemNews : ProcAbs
    {
        public Handle_GotSystemNews()
        {

        }

        public override void Handle(NetPackage np)
        {
            SNewsSingleData information1 = (SNewsSingleData)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SNewsSingleData));
        
        }
   
    }

    public class Handle_LaBaMsg : ProcAbs
    {
        public Handle_LaBaMsg()
        {

        }

        public override void Handle(NetPackage np)
        {
          
        }
 
    }


    public class Handle_GiveMoney : ProcAbs
    {
        public Handle_GiveMoney()
        {

        }

        public override void Handle(NetPackage np)
        {
            
        }
    }
   
    public class Handle_ErrorMessage : ProcAbs
    {
        public Handle_ErrorMessage()
        {

        }

        public override void Handle(NetPackage np)
        {
            // The server's text appears in a single-button box with no callback, so pressing the
            // button only dismisses it.
            SErrorMsg msg = (SErrorMsg)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(SErrorMsg));
            MessageBox.Show("", msg.msg, 1, "返回", null, null, "确认", null, null);
         
        }
 
    }
    public class Handle_ShopBuy : ProcAbs
    {
        public Handle_ShopBuy()
        {

        }

        public override void Handle(NetPackage np)
        {
            
        }
    
    }
    public class Handle_YuanbaoShopBuy : ProcAbs
    {
        public Handle_YuanbaoShopBuy()
        {

        }

        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_DEP_GOLD_BY_RMB_REP : ProcAbs
    {
        public Handle_CMD_DEP_GOLD_BY_RMB_REP()
        {

        }

        public override void Handle(NetPackage np)
        {
            // On success, the reason text from ResultResponseLong becomes the body of the box.
            ResultResponseLong result = (ResultResponseLong)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponseLong));
            if (result.isSuccessed)
            {
                // The user-info refresh is delayed one second through a coroutine started on the
                // Main object, while the bag request goes out at once.
                Main.GetOne().StartCoroutine(lateRefresh());
                PackSender.Send_CMD_GET_BAGITEM_REQ();

                // OnSubmit runs later, when the box button is pressed, not at this point.
                MessageBox.Show("充值成功", result.reason, 1, "确定", OnSubmit, null, "确认", null, null);
                PackSender.Send_CMD_USEROTHERINFO_GET_REQ();
                // The gift is claimed only if window_YueKa reports that it can be.
                if (window_YueKa.canGetGift())
                {
                    window_YueKa.GetGift();
                }

                // Both chargedToday flags are set before RefreshJJCState is called.
                Window_SignInPanel.detailSign.chargedToday = true;
                Window_JiuJiJin.chargedToday = true;
                Window_JiuJiJin.RefreshJJCState();
            }
            else
            {
                MessageBox.Show("充值失败", "哎~~充值未能成功！捕鱼里又少了一个高富帅了！", 1, "返回", null, null, "确认", null, null);
            }
            // After either outcome, the web view is closed unless a small game is running.
            if (!Main.IsSmallGaming())
            {
                UniWebDemo.OnOutClose();
            }
            
          

        }
		/// <summary>
		/// The key joins a prefix, the role id and today's date formatted as yyyyMMdd. The first
		/// press on a given day stores 1 under that key and shows Window_WXTips. Later presses that
		/// day by the same role find the key and do nothing.
		/// </summary>
		public static void OnSubmit(GameObject go)
		{
			string kkk = "XWTipsed_" + UserInfo.Role.Id + "_" + System.DateTime.Now.ToString("yyyyMMdd");
			if(!LocalStorage.HasKey(kkk))
			{
				LocalStorage.SetInt(kkk, 1);
				Window_WXTips.show();
			}
		}

       /// <summary>
       /// Waits one second of scaled game time, then calls GetUserInfo(true).
       /// </summary>
       public static IEnumerator lateRefresh()
        {
            yield return new WaitForSeconds(1);
            PackSender.GetUserInfo(true);
        }


    }
    public class Handle_ServerConfig : ProcAbs
    {
        public Handle_ServerConfig()
        {

        }

        public override void Handle(NetPackage np)
        {
           
        }
    }

    public class Handle_UpdateNick2 : ProcAbs
    {
        public Handle_UpdateNick2()
        {

        }

        public override void Handle(NetPackage np)
        {
            ResultResponse information = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            // A failed result shows its reason in a slow toast and returns before the pending
            // nickname is read.
            if (!information.isSuccessed)
            {
                MessageToast.Show(information.reason, MessageToast.speed.slow, "[73BDEE]");
                return;
            }

            // An empty nick in the pending SUpdate_Nick skips the login-record rewrite but still
            // reaches the toast and refresh below.
            SUpdate_Nick nick =Window_ChangeNick.getNickPSW2();

            if (nick.nick.Length > 0)
            {
                // getUserLoginInfo is called for the old name before that name is deleted. The
                // entry is then re-added under the new nick with Window_Login's current userPass
                // and userLoginType. The pending value is reset to an empty struct so a later
                // reply does not see it.
                Window_Login.getUserLoginInfo(UserInfo.Role.Name);
                Window_Login.DeleteUserName(UserInfo.Role.Name);
                Window_Login.advanceUserNames(nick.nick, Window_Login.userPass, Window_Login.userLoginType);
                Window_ChangeNick.setNickPSW2(new SUpdate_Nick());
                Window_ChangeNick.Close();
            }

            // Every successful reply ends with the reason toast plus a user-info and bag refresh,
            // whether or not a nickname was pending.
            MessageToast.Show(information.reason, MessageToast.speed.normal, "[73BDEE]");
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }
    
    }

    public class Handle_UpdateNick : ProcAbs
    {
        public Handle_UpdateNick()
        {

        }

        public override void Handle(NetPackage np)
        {
            ResultResponse information = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            if (!information.isSuccessed)
            {
                MessageToast.Show(information.reason, MessageToast.speed.slow, "[73BDEE]");
                return;
            }

            SUpdate_Nick_PSW nick = Window_ChangeNick.getNickPSW();

            // Unlike Handle_UpdateNick2, both nick and password must be non-empty here, and the
            // entry is re-added with the new password and login type 0.
            if (nick.nick.Length > 0 && nick.PSW.Length > 0)
            {
                Window_Login.DeleteUserName(UserInfo.Role.Name);
                Window_Login.advanceUserNames(nick.nick, nick.PSW, 0);
                Window_ChangeNick.setNickPSW(new SUpdate_Nick_PSW());
                Window_ChangeNick.Close();
            }

            MessageToast.Show(information.reason, MessageToast.speed.normal, "[73BDEE]");
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }
    
    }

    public class Handle_UpdateHead : ProcAbs
    {
     
        public Handle_UpdateHead()
        {

        }

        public override void Handle(NetPackage np)
        {

        }
    }
	public class Handle_CMD_VIP_GET_REWARD_ONLINE_REP : ProcAbs
    {
        public Handle_CMD_VIP_GET_REWARD_ONLINE_REP() { }

        public override void Handle(NetPackage np)
        {
        }
    }
	public class Handle_CMD_VIP_WITHDRAW_REWARD_REP : ProcAbs
    {
        public Handle_CMD_VIP_WITHDRAW_REWARD_REP() { }

        public override void Handle(NetPackage np)
        {
        }
    }
	public class Handle_CMD_REWARD_CHILD_GET_REP : ProcAbs
    {
        public Handle_CMD_REWARD_CHILD_GET_REP() { }

        public override void Handle(NetPackage np)
        {
        }
    }
	public class Handle_CMD_REWARD_CHILD_WITHDRAW_REP : ProcAbs
    {
        public Handle_CMD_REWARD_CHILD_WITHDRAW_REP() { }

        public override void Handle(NetPackage np)
        {
        }
    }
	public class Handle_CMD_ACTIVITY_ZHUANPAN_ONLINETIME_REP : ProcAbs
    {
        public Handle_CMD_ACTIVITY_ZHUANPAN_ONLINETIME_REP() { }

        public override void Handle(NetPackage np)
        {
            // The payload is read as a single int from offset 0 and is only logged.
            int lasttime = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
            DebugLog.Info("lasttime   " + lasttime);
            DebugLog.Error("转盘已经被删了 zhuanpan has been deleted");
        }
    }
	public class Handle_CMD_ACTIVITY_ZHUANPAN_START_REP : ProcAbs
    {
        public Handle_CMD_ACTIVITY_ZHUANPAN_START_REP() { }

        public override void Handle(NetPackage np)
        {
        }
    }
	public class Handle_CMD_ACTIVITY_ZHUANPAN_RESULT_REP : ProcAbs
    {
        public Handle_CMD_ACTIVITY_ZHUANPAN_RESULT_REP() { }

        public override void Handle(NetPackage np)
        {
            // Only logs an error; the payload is not read.
            DebugLog.Error("转盘已经被删了 zhuanpan has been deleted");
        }
    }
    public class Handle_CMD_ACTIVITY_REWARD_TICKET_REP : ProcAbs
    {
        public Handle_CMD_ACTIVITY_REWARD_TICKET_REP()
        {

        }

        public override void Handle(NetPackage np)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            
            // Both outcomes use a normal-speed toast; only the prefix differs, and the server's
            // reason follows it.
            if (!result.isSuccessed)
            {
                MessageToast.Show("兑换失败" + result.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                MessageToast.Show("兑换成功 " + result.reason, MessageToast.speed.normal, "[73BDEE]");
            }    
        }
    }
    public class Handle_CMD_GET_ITEMINFO_REP : ProcAbs
    {
     
        public Handle_CMD_GET_ITEMINFO_REP()
        {

        }

        public override void Handle(NetPackage np)
        {
            DebugLog.Info("接受物品信息");
            // The item table is stored through Items.setItemList before the bag request goes out.
            List<ItemInfo> BagInfo = NetUtil.BytesToStructs<ItemInfo>(np.GetContent(), 0, typeof(ItemInfo));

            //物品信息
            Items.setItemList(BagInfo);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            // The extra request is sent only when getsdkSP returns that one channel string; other
            // channels skip it.
            if (SdkConnect.SdkOthers.getsdkSP() == "tencentPC")
            {
                PackSender.Send_CMD_QQ_LANZUAN_USERINFO_REQ();
            }
        }
    }

}
