/*
 * Handles the reply to claiming the new-player reward. Failure shows the server's reason; success
 * re-requests the YY info, user info and bag items.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_YY_NEWPLAYER_REWARD_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            // Unlike its sibling handlers, this log line does not include isSuccessed.
            DebugLog.Info("新手礼包");
            if (!resultBean.isSuccessed)
            {
                MessageToast.Show(resultBean.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                PackSender.Send_CMD_YY_USERINFO_REQ();
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }
    }
}
