/*
 * Handles the reply to a request to change the worn title. On failure it only shows a toast. On
 * success it takes the new title id from reasonCode and writes it to the role and to the
 * singleton's title image. It then asks the server for the title now in use and reopens the title
 * panel.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_TITLE_USER_CHANGE_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            if (!resultBean.isSuccessed)
            {
                MessageToast.Show("更换失败", MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                MessageToast.Show("更换成功", MessageToast.speed.normal, "[73BDEE]");
                // On success, reasonCode carries the chosen title id rather than an error code.
                UserInfo.Role.TitleId = resultBean.reasonCode;
                DevelopEngine.MonoSingleton<UserTitleData>.Instance.NowadayUserTitle = DevelopEngine.MonoSingleton<UserTitleData>.Instance.GetTitleImageById(resultBean.reasonCode);
                PackSender.Send_CMD_TITLE_USER_NOW_USE_REQ();
                Window_UserTitlePanel.Show();
            }
        }
    }
}
