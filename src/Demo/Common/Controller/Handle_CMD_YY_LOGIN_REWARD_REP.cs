/*
 * Handles the reply to claiming the cumulative-login reward. A failed result shows the server's
 * reason text as a toast. A successful one sends three refresh requests so that the YY info, the
 * user info and the bag items are fetched again.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_YY_LOGIN_REWARD_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("累计登陆礼包" + resultBean.isSuccessed);
            if (!resultBean.isSuccessed)
            {
                MessageToast.Show(resultBean.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                // These three requests are the same set sent by the other YY reward handlers on
                // success.
                PackSender.Send_CMD_YY_USERINFO_REQ();
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }
    }
}
