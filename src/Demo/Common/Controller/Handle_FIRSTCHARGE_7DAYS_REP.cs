/*
 * Holds two handlers for the first-charge seven-day offer. The user-info handler copies the icon
 * flag, the remaining seconds and the reward into the FirstCharge7DayData singleton. It then opens
 * the offer panel once, if FunctionMenu.NeedTehuiShow was set. The reward handler only reports the
 * claim result as a toast.
 */
using Demo.Common.View;
using Demo.Lib;
using DevelopEngine;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    public class Handle_CMD_FIRSTCHARGE_7DAYS_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            FirstCharge7DayInfo Data = (FirstCharge7DayInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(FirstCharge7DayInfo)); //首充特惠七天倒计时
            DevelopEngine.MonoSingleton<FirstCharge7DayData>.Instance.isShowIcon = Data.showIcon; //收入是否显示按钮
            DevelopEngine.MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime = Data.remainSec; //收到剩余时间秒数
            DevelopEngine.MonoSingleton<FirstCharge7DayData>.Instance.reward = Data.reward;
            // The flag is cleared before Show is called. Later info packets therefore only refresh
            // the data and do not reopen the panel until the flag is set again.
            if (FunctionMenu.NeedTehuiShow)
            {
                FunctionMenu.NeedTehuiShow = false;
                Window_ShouChongTeHuiPanel.Show();
            }
        }
    }
    public class Handle_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REP : ProcAbs //领取金币奖励
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            if (resultBean.isSuccessed)
            {
                MessageToast.Show("领取成功", MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                // On failure the server's reason string is shown exactly as received.
                MessageToast.Show(resultBean.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }
    }
}
