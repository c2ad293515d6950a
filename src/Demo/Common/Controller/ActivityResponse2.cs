/*
 * Server-pushed handlers for tip banners, activity links, the Multiple1000 cannon forge and the
 * XUANSHANG task. Each decodes the package content from offset 0 into its struct or list and
 * passes it to a static member of a view class. The forge handlers store the config in
 * Window_ForgePao.ForgePaoConfig and send both purchase replies to the same ForgePaoResult. The
 * XUANSHANG handlers come in multi and single groups that share structs and make the same window
 * calls: START calls show, UPDATE calls setTaskInfo and END calls someoneDone.
 */
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 横幅提示数据
    /// </summary>
    public class Handle_CMD_TIPS_SHOW : ProcAbs
    {
        public Handle_CMD_TIPS_SHOW()
        {
        }
        public override void Handle(NetPackage np)
        {
            TipsPosition tips = (TipsPosition)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(TipsPosition));
            // The tip positions go straight to TipsWidget's static setter and are not stored here.
            Demo.Common.View.TipsWidget.setTipsPositions(tips);

        }
    }


    /// <summary>
    /// 推送活动链接字符串
    /// </summary>
    public class Handle_CMD_ACTIVITY_URL : ProcAbs
    {
        public Handle_CMD_ACTIVITY_URL()
        {
        }
        public override void Handle(NetPackage np)
        {
            ActUrl r = (ActUrl)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ActUrl));
            DebugLog.Info("web活动推送字符串:" + r.url);

            // Only the log uses r.url. The activities board is opened with ActivityType.none
            // regardless of the pushed string.
            Demo.Common.View.Window_ActivitiesBoardPanel.Show(Demo.Common.View.ActivityType.none);
        }
    }

    //-------------------------1000倍为活动 回复-----------------------

    /// <summary>
    /// 2014 年 10 月 28 日 22:29:11
    /// 返回大炮倍率的配置信息
    /// </summary>
    public class Handle_CMD_MULTIPLE1000_CONFIG_REP : ProcAbs
    {
        public Handle_CMD_MULTIPLE1000_CONFIG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            // The whole config list on Window_ForgePao is replaced, so code reading ForgePaoConfig
            // afterwards sees only the entries from this package.
            Demo.Common.View.Window_ForgePao.ForgePaoConfig = NetUtil.BytesToStructs<CannonMultiple1000>(np.GetContent(), 0, typeof(CannonMultiple1000));
            // Logs each level entry's costs and neighbours. An empty package replaces the config
            // with an empty list and logs only the final line.
            foreach (var item in Demo.Common.View.Window_ForgePao.ForgePaoConfig)
            {
                DebugLog.Info("锻造炮配置返回: Multiple->"  + item.Multiple+",NeedZuanshi->"+item.NeedZuanshi+",Pre->"+item.Pre+",Next->"+item.Next+",CostGold->"
                    +item.CostGold+",NeedCaiLiao->"+item.NeedCaiLiao + ",DefiniteSucCost->" + item.DefiniteSucCost);
            }
            DebugLog.Info("锻造炮配置返回");
        }
    }

    /// <summary>
    /// 2014 年 10 月 28 日 22:29:35
    /// 材料购买的返回
    /// </summary>
    public class Handle_CMD_MULTIPLE1000_CAILIAOBUY_REP : ProcAbs
    {
        public Handle_CMD_MULTIPLE1000_CAILIAOBUY_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            
            BuyMultiple1000Rep r = (BuyMultiple1000Rep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(BuyMultiple1000Rep));
            DebugLog.Info("锻造炮结果返回: result->" + r.result + ",rewardGold->" + r.rewardGold + ",failReward->" + r.failReward + ",reason->" + r.reason);
            // Material and gold purchases decode the same BuyMultiple1000Rep and call the same
            // ForgePaoResult. Only this material handler logs the result fields.
            Demo.Common.View.Window_ForgePao.ForgePaoResult(r);
        }
    }

    /// <summary>
    /// 2014 年 10 月 28 日 22:29:56
    /// 金币购买的返回
    /// </summary>
    public class Handle_CMD_MULTIPLE1000_GOLDBUY_REP : ProcAbs
    {
        public Handle_CMD_MULTIPLE1000_GOLDBUY_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            BuyMultiple1000Rep r = (BuyMultiple1000Rep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(BuyMultiple1000Rep));
            Demo.Common.View.Window_ForgePao.ForgePaoResult(r);
        }
    }

    //-------------------------玄赏王击杀多人 回复-----------------------
    public class Handle_CMD_XUANSHANG_MULTI_START : ProcAbs
    {
        public Handle_CMD_XUANSHANG_MULTI_START()
        {
        }
        public override void Handle(NetPackage np)
        {
            XuanshangConfigStart task = (XuanshangConfigStart)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(XuanshangConfigStart));
            // START, UPDATE and END for the multi-kill task reach Window_TaskXuanShang in the same
            // way as the single-kill group below, so the window is given no separate signal of
            // which group sent a call.
            Demo.Common.View.Window_TaskXuanShang.show(task);
        }
    }
    public class Handle_CMD_XUANSHANG_MULTI_UPDATE : ProcAbs
    {
        public Handle_CMD_XUANSHANG_MULTI_UPDATE()
        {
        }
        public override void Handle(NetPackage np)
        {
            
            XuanshangUpdate task = (XuanshangUpdate)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(XuanshangUpdate));
            // Each update is decoded on its own and passed to setTaskInfo; nothing about earlier
            // updates is kept in this handler.
            Demo.Common.View.Window_TaskXuanShang.setTaskInfo(task);
        }
    }
    public class Handle_CMD_XUANSHANG_MULTI_END : ProcAbs
    {
        public Handle_CMD_XUANSHANG_MULTI_END()
        {
        }
        public override void Handle(NetPackage np)
        {
            XuanshangEnd task = (XuanshangEnd)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(XuanshangEnd));
            // END passes the finish data to someoneDone; this handler does not close or reset the
            // task window itself.
            Demo.Common.View.Window_TaskXuanShang.someoneDone(task);
        }
    }

    //-------------------------玄赏王击杀一个人 回复-----------------------
    public class Handle_CMD_XUANSHANG_SINGLE_START : ProcAbs
    {
        public Handle_CMD_XUANSHANG_SINGLE_START()
        {
        }
        public override void Handle(NetPackage np)
        {

            XuanshangConfigStart task = (XuanshangConfigStart)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(XuanshangConfigStart));
            // Same struct and same window call as the multi START handler above.
            Demo.Common.View.Window_TaskXuanShang.show(task);
        }
    }
    public class Handle_CMD_XUANSHANG_SINGLE_UPDATE : ProcAbs
    {
        public Handle_CMD_XUANSHANG_SINGLE_UPDATE()
        {
        }
        public override void Handle(NetPackage np)
        {
            
            XuanshangUpdate task = (XuanshangUpdate)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(XuanshangUpdate));
            Demo.Common.View.Window_TaskXuanShang.setTaskInfo(task);
        }
    }
    public class Handle_CMD_XUANSHANG_SINGLE_END : ProcAbs
    {
        public Handle_CMD_XUANSHANG_SINGLE_END()
        {
        }
        public override void Handle(NetPackage np)
        {
            XuanshangEnd task = (XuanshangEnd)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(XuanshangEnd));
            Demo.Common.View.Window_TaskXuanShang.someoneDone(task);
        }
    }
}
