/*
 * Five handlers keep the GroupPayData singleton in step with the server's group-buy activity. The
 * config handler forwards the button settings. The buy-info handler stores the whole GroupBuyInfo
 * and copies its spend and head-count fields. The activity handler stores the start and end times
 * as ticks. A report handler answers a server notice by requesting fresh buy info and refreshing
 * the panel, and the reward handler shows either a gift window or a toast.
 */
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    public class Handle_CMD_GROUPBUY_CONFIG_LIST_RESPONSE : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<GroupBuyConfig> configList = NetUtil.BytesToStructs<GroupBuyConfig>(np.GetContent(), 0, typeof(GroupBuyConfig)); //按钮配置信息
            // The decoded list is passed to GetButtonConfig unchanged.
            DevelopEngine.MonoSingleton<GroupPayData>.Instance.GetButtonConfig(configList); //收到按钮配置信息，获取
        }
    }
    /// <summary>
    /// The packet body is never read here; the notice only triggers a new buy-info request.
    /// </summary>
    public class Handle_REPORT_GROUPBUY_GET_BUY_INFO : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            PackSender.Send_CMD_GROUPBUY_GET_BUY_INFO_REQUEST();

            // The panel is shown only when GetOne returns an instance, so no panel is opened from
            // this notice when none exists.
            if (Window_ShouChongTuanGouPanel.GetOne() != null)
            {
                Window_ShouChongTuanGouPanel.Show();
            }
        }
    }
    public class Handle_CMD_GROUPBUY_GET_BUY_INFO_RESPONSE : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            GroupBuyInfo Data = (GroupBuyInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(GroupBuyInfo)); //所有团购信息
            DevelopEngine.MonoSingleton<GroupPayData>.Instance.groupBuyInfo = Data;
            // payCount and personCount duplicate fields already held in groupBuyInfo, copied from
            // the same packet.
            DevelopEngine.MonoSingleton<GroupPayData>.Instance.payCount = Data.selfBuyYuanBao; //收到消费信息，获取
            DevelopEngine.MonoSingleton<GroupPayData>.Instance.personCount = Data.person; //收到团购人数，获取
        }
    }

    public class Handle_CMD_GROUPBUY_REWARD_RESPONSE : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            if (resultBean.isSuccessed)
            {
                // On success the reason field is reused as the first argument to the gift window
                // rather than as an error message.
                Window_OpenGift.show(resultBean.reason, "领取成功", string.Empty, 0, null, Window_OpenGift.titleType.normal, "领 取");
            }
            else
            {
                MessageToast.Show(resultBean.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }
    }
    public class Handle_CMD_GROUPBUY_ACTIVITY_REP : ProcAbs //活动开始结束时间
    {
        public override void Handle(NetPackage np)
        {
            GroupBuyActivity Data = (GroupBuyActivity)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(GroupBuyActivity));
            // Both fields hold absolute DateTime ticks, not remaining durations.
            // Timestamp2Datetime converts each server timestamp, and Ticks counts 100-nanosecond
            // units since DateTime.MinValue.
            DevelopEngine.MonoSingleton<GroupPayData>.Instance.timeRemaining = TimeUtil.Timestamp2Datetime(Data.endTime).Ticks; //收到活动结束时间，获取
            DevelopEngine.MonoSingleton<GroupPayData>.Instance.startRemaining = TimeUtil.Timestamp2Datetime(Data.startTime).Ticks; //收到活动开始时间，获取
        }
    }
}
