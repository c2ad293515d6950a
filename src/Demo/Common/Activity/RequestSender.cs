/*
 * Static helpers that build activity request messages and hand them to NetUtil.SendGameRequest.
 * Both per-activity requests read the activity type from the shared ActivityBaseModel singleton,
 * so the id must already be registered there.
 */
using Demo.Common.Network;

namespace Demo.Common.Activity
{
    public class RequestSender
    {
        /// <summary>
        /// 发送获取可参加活动列表
        /// 包含可领取、进行中、倒计时
        /// </summary>
        public static void Send_CMD_ACTIVITY_AVAILABLE_LIST_REQ()
        {
            // Models stored from an earlier list are cleared before the new list is requested, so
            // they do not survive this call.
            Lib.Singleton<ActivityBaseModel>.Instance.ClearAll();
            Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ACTIVITY_AVAILABLE_LIST_REQ);
        }

        /// <summary>
        /// 获取某个活动玩家数据
        /// </summary>
        /// <param name="id"></param>
        public static void Send_CMD_ACTIVITY_USERINFO_REQ(int id)
        {
            var request = new ActivityInfo();
            request.activityId = id;
            request.activityType = (int)Lib.Singleton<ActivityBaseModel>.Instance.GetTypeById(id);
            Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ACTIVITY_USERINFO_REQ, request);
        }

        /// <summary>
        /// 对某个活动进行操作
        /// 包括领取奖励、购买活动等等
        /// </summary>
        /// <param name="actionType"></param>
        public static void Send_CMD_ACTIVITY_USER_OPERATION_REQ(int id, int actionType, string actionParm = "")
        {
            var request = new ActivityUserOperation();
            request.activityId = id;
            request.activityType = (int)Lib.Singleton<ActivityBaseModel>.Instance.GetTypeById(id);
            request.operationType = actionType;
            // actionParm defaults to an empty string when the caller has no extra parameter, as
            // with the growth-capital buy button.
            request.otherRequir = actionParm;
            Lib.NetUtil.SendGameRequest<ActivityUserOperation>(Message_First_CMD.CMD_ACTIVITY_USER_OPERATION_REQ, request);
        }
    }
}
