/*
 * Handles the reply to claiming the YY level reward. Failure shows the server's reason as a toast.
 * Success re-requests the YY info, user info and bag items so they show the reward.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_YY_YYLEVEL_REWARD_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("yy等级礼包" + resultBean.isSuccessed);
            if (!resultBean.isSuccessed)
            {
                MessageToast.Show(resultBean.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                // These refreshes run only on success; a failed claim changes no local data.
                PackSender.Send_CMD_YY_USERINFO_REQ();
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }
    }
}
