/*
 * Collects handlers for MULTIPLE upgrades, feature switches, seven-day tasks, the next
 * first-charge item and LongJing exchange. Each one decodes the packet body from offset 0 and then
 * updates static view or model state, shows a window, or sends follow-up requests through
 * PackSender. The two upgrade gift handlers open Window_OpenGift with the fields of a UseItemRep.
 * The 1000UP variant also passes Jump300 as the callback argument. The LongJing handlers work as a
 * pair: a successful exchange requests the remaining count, and the reply to that request updates
 * MoJingModel and the forge window.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using Demo.Common.Model;
	using Demo.Buyu.Network;
	using System.Collections.Generic;
	public class Handle_CMD_MULTIPLE_XXXXUP : ProcAbs
	{
		public Handle_CMD_MULTIPLE_XXXXUP () { }
		
		public override void Handle(NetPackage np)
		{
			UseItemRep req = (UseItemRep)NetUtil.BytesToStruct (np.GetContent (), 0, typeof(UseItemRep));
			Window_OpenGift.show(req.libaoContent, req.libaoName, req.otherDescription, 0, null, Window_OpenGift.titleType.normal, StrUtil.GetText("领取奖励"));

            // Only while a Buyu game is running, asks that game to change its maximum cannon
            // bullet setting after the gift window is shown.
            if (Main.IsBuyuGaming())
            {
                RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
            }

            if (Window_ZhiSheng.GetOne() != null)
            {
                Window_ZhiSheng.GetOne().Close();
            }
		}
	}

    public class Handle_CMD_MULTIPLE_1000UP : ProcAbs
    {
        public Handle_CMD_MULTIPLE_1000UP() { }
        public static int ApplePayType = 2;
        public override void Handle(NetPackage np)
        {
			UseItemRep req = (UseItemRep)NetUtil.BytesToStruct (np.GetContent (), 0, typeof(UseItemRep));
			Window_OpenGift.show(req.libaoContent,req.libaoName,req.otherDescription,0,Jump300,Window_OpenGift.titleType.normal,StrUtil.GetText("立即体验"));
        }

		static GlobalTaskQueue.DelegateTask kv;
		/// <summary>
		/// Refreshes the multiple and user info from the server, then changes the cached user state
		/// directly before moving the player to another game.
		/// </summary>
		public static void Jump300()
		{
			#region 增加炮台倍率刷新
			PackSender.Send_CMD_GET_USERMULTIPLE_REQ();
			#endregion
			PackSender.GetUserInfo(true);
			// Adds 280000 to the cached gold right away, without waiting for the reply to the
			// GetUserInfo request sent just above.
			Model.UserInfo.Role.Gold += 280000;	
			// Raises the cached max multiple to a floor of 1000. A value of 500 becomes 1000,
			// while 2000 is left as it is.
			if (Model.UserInfo.MyCurrentMaxPaoBeishu <1000) {
				Model.UserInfo.MyCurrentMaxPaoBeishu=1000;
			}
			
			// In a JingDian game, only types JingDian_1 and JingDian_2 show loading, leave the
			// table and set autoJumpTo300; other JingDian types stop here. Outside JingDian, the
			// method shows loading and sends game type 3.
			if (Model.Game.GetOne().isPlayingJingDianType())
			{
				if (Model.Game.GetOne().GetGameType() == Model.GameType.JingDian_1 ||
                    Model.Game.GetOne().GetGameType() == Model.GameType.JingDian_2)
				{
					Window_Loading.show ();
					GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST ();
					Buyu.Controller.Proc.autoJumpTo300 = true;
				}
			}
			else
			{
				Window_Loading.show ();
				PackSender.sendGameType (3);
			}
		}
    }

    public class Handle_CMD_MULTIPLE_VIPUP : ProcAbs
    {
        public Handle_CMD_MULTIPLE_VIPUP() { }

        public override void Handle(NetPackage np)
        {
            Multiple_VipUp param = (Multiple_VipUp)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(Multiple_VipUp)); 
            VipUpMultiple.show(param);
            // Stores the new max multiple after VipUpMultiple has been shown with the same reply.
            UserInfo.MyCurrentMaxPaoBeishu = param.newMultiple;
        }

    }

    public class Handle_CMD_DAILYBUY_STATUS_REP : ProcAbs
    {
        public Handle_CMD_DAILYBUY_STATUS_REP() { }

        public override void Handle(NetPackage np)
        {

        }
    }

    public class Handle_CMD_MALL_CPSFORBID_REP : ProcAbs
    {
        public Handle_CMD_MALL_CPSFORBID_REP() { }

        public override void Handle(NetPackage np)
        {
            // The decoded ints become the forbid list handed to MallGoods. The log shows only how
            // many there are.
            List<int> param = NetUtil.BytesToStructs<int>(np.GetContent(), 0, typeof(int));
            DebugLog.Info("兑换开关" + param.Count);
            MallGoods.setForbidList(param);
        }

    }

    public class Handle_CMD_XIAOYOUXI_STATUS_REP : ProcAbs
    {
        public Handle_CMD_XIAOYOUXI_STATUS_REP() { }

        public override void Handle(NetPackage np)
        {
            List<int> param = NetUtil.BytesToStructs<int>(np.GetContent(), 0, typeof(int));
            DebugLog.Info("小游戏开关" + param.Count);
        }
    }

    public class Handle_CMD_BINDPHONE_STATUS_REP : ProcAbs
    {
        public Handle_CMD_BINDPHONE_STATUS_REP() { }

        public override void Handle(NetPackage np)
        {
            // Reads the body as a single bool and passes it straight to Window_BindPhone.
            bool param = (bool)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(bool));
            DebugLog.Info("绑定手机功能开关" + param);
            Window_BindPhone.setCpsIsOpenBindPhone(param);
        }
    }

    public class Handle_CMD_DAILY_TEHUI_STATUS_REP : ProcAbs
    {
        public Handle_CMD_DAILY_TEHUI_STATUS_REP() { }

        public override void Handle(NetPackage np)
        {
            bool param = (bool)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(bool));
            DebugLog.Info("特惠功能开关" + param);
        }
    }

    public class Handle_CMD_TASK_7DAYS_CONFIG_REP : ProcAbs
    {
        public Handle_CMD_TASK_7DAYS_CONFIG_REP() { }
        public static int ApplePayType = 2;
        public override void Handle(NetPackage np)
        {
            List<Task7days> param = NetUtil.BytesToStructs<Task7days>(np.GetContent(), 0, typeof(Task7days));
            DebugLog.Info("收到七天乐任务");
            Window_NoviceSevenDayPanel.setData(param);
        }
    }

    public class Handle_CMD_TASK_7DAYS_REWARD_REP : ProcAbs
    {
        public Handle_CMD_TASK_7DAYS_REWARD_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponse param = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("七天乐任务之一" + param.isSuccessed + "," + param.reason);
            // showRewards is called whatever isSuccessed holds. The result itself is only logged.
            Window_NoviceSevenDayPanel.showRewards();
        }
    }

    public class Handle_CMD_FIRSTCHARGE_NEXT_REP : ProcAbs
    {
        public Handle_CMD_FIRSTCHARGE_NEXT_REP() { }

        public override void Handle(NetPackage np)
        {
            FirstChargeGoodsId param = (FirstChargeGoodsId)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(FirstChargeGoodsId));
            Window_ZhiSheng.GoodsId = param;
            // The reply's id field is cast directly to ShowType, so its numeric values have to
            // match that enum's members.
            Window_ZhiSheng.type = (ShowType)param.id;
        }
    }

    public class Handle_CMD_LONGJING_TO_DAODAN_REP : ProcAbs
    {
        public Handle_CMD_LONGJING_TO_DAODAN_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponse param = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            // On success, asks for the LongJing remainder and the bag items. The forge window's
            // missile button collider is turned back on only if that window is open. On failure, a
            // toast shows the reason appended to the message.
            if (param.isSuccessed)
            {
                PackSender.CMD_LONGJING_REMIAN_REQ();
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                if (Window_ForgePao.GetOne() != null)
                {
                    (Window_ForgePao.GetOne().mBtu_GuidedMissile.GetComponent<UnityEngine.BoxCollider>()).enabled = true;
                }
            }
            else
            {
                MessageToast.Show("兑换失败" + param.reason);
            }
        }
    }

    public class Handle_CMD_LONGJING_REMIAN_REP : ProcAbs
    {
        public Handle_CMD_LONGJING_REMIAN_REP() { }

        public override void Handle(NetPackage np)
        {
            long param = (long)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(long));
            // Stores the count in MoJingModel first, so the forge window's SetPetInfo runs after
            // the new value is in place.
            Singleton<MoJingModel>.Instance.MoJingNum = param;
            if (Window_ForgePao.GetOne() != null)
            {
                Window_ForgePao.GetOne().SetPetInfo();
            }
        }
    }
}
