/*
 * Handles the reply to claiming the multiplier-unlock reward. On failure the server's reason text
 * is shown as a toast. On success the YY info, user info and bag items are requested again so they
 * reflect the reward.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_YY_MULTIPLE_REWARD_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("炮倍解锁礼包" + resultBean.isSuccessed);
            if (!resultBean.isSuccessed)
            {
                MessageToast.Show(resultBean.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                // The order is YY info first, then user info with true, then bag items.
                PackSender.Send_CMD_YY_USERINFO_REQ();
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }
    }
}
