/*
 * Reads the server's result for a scene chat send. Nothing is added to the chat lists here: a
 * failure shows the reason as a toast, and a success only calls PackSender.GetUserInfo(true).
 */
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// 服务器返回：在各个聊天场景返回的消息回复
    /// </summary>
    public class Handle_CMD_CHAT_SCENE_REP : ProcAbs
    {
        public Handle_CMD_CHAT_SCENE_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            ResultResponse response = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            if (!response.isSuccessed)
            {
                MessageToast.Show(response.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                PackSender.GetUserInfo(true);
            }
            
        }

    }
}
