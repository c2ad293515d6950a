/*
 * Handlers for the item-gift reply, the big race and the chat send result. Each decodes the
 * package from offset 0 and routes it to a static view method or, where the view holds instance
 * state, to the current panel instance after a null check. The gift handler reports failures
 * itself and calls the bag window only on success.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Buyu.Model;

namespace Demo.Common.Controller
{
    public class Handle_CMD_ITEM_USERSEND_REP : ProcAbs
    {
        public Handle_CMD_ITEM_USERSEND_REP()
        {
        }
        override public void Handle(NetPackage np)
        {


            ResultResponse r = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));

            // On failure the user sees a toast and the method returns, so OnSongBack is reached
            // only for successful gifts. reasonCode 1 gets fixed text asking the user to bind a
            // phone first; any other code shows the server reason.
            if (!r.isSuccessed)
            {
                if (r.reasonCode == 1)
                {
                    MessageToast.Show("赠送失败，请先绑定手机", MessageToast.speed.normal);
                }
                else
                {
                    MessageToast.Show(r.reason, MessageToast.speed.normal);
                }
                return;
            }

            Window_Bag.OnSongBack(r);
        }

    }

    #region 大奖赛
    //告诉状态奖励给出了
    public class Handle_CMD_BIGRACE_FIRSTDAYREWARD_REP : ProcAbs
    {
        public Handle_CMD_BIGRACE_FIRSTDAYREWARD_REP()
        { }
        override public void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛钻石奖励");
            // The reward is applied only when an in-game panel instance exists. Without one the
            // package is dropped after logging.
            if (DaJiangInGamePanel.GetOne()!= null)
            {
                DaJiangInGamePanel.GetOne().JiangLiZuanshi();
            }
        }
    }

    //配置数据1
    public class Handle_CMD_BIGRACE_BASEINFO_REP1 : ProcAbs
    {
        public Handle_CMD_BIGRACE_BASEINFO_REP1()
        { }
        override public void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛的配置数据1");
            BigRaceBaseInfo r = (BigRaceBaseInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(BigRaceBaseInfo));
            // Config part 1 is a single BigRaceBaseInfo, while part 2 below is a list of
            // BigRaceBaseInfo2. The two go to separate static setters on DaJiangPanel.
            DaJiangPanel.setInfo1(r);

        }
    }

    //配置数据2
    public class Handle_CMD_BIGRACE_BASEINFO_REP2 : ProcAbs
    {
        public Handle_CMD_BIGRACE_BASEINFO_REP2()
        { }
        override public void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛的配置数据2");
            List<BigRaceBaseInfo2> r = NetUtil.BytesToStructs<BigRaceBaseInfo2>(np.GetContent(), 0, typeof(BigRaceBaseInfo2));
            DaJiangPanel.setInfo2(r);

        }
    }

    //比赛结果数据
    public class Handle_CMD_BIGRACE_FINISHINFO_REP : ProcAbs
    {
        public Handle_CMD_BIGRACE_FINISHINFO_REP()
        { }
        override public void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛的比赛结果");
            BigRaceFinishInfo r = (BigRaceFinishInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(BigRaceFinishInfo));
            // SetResultInfo is static, so the result is delivered without the instance check used
            // for the diamond reward above.
            DaJiangInGamePanel.SetResultInfo(r);

        }
    }
    #endregion
    #region 聊天

    //返回聊天框信息
    public class Handle_CMD_CHAT_MSG_REP : ProcAbs
    {
        public Handle_CMD_CHAT_MSG_REP()
        { }
        override public void Handle(NetPackage np)
        {
            DebugLog.Info("返回聊天发送结果");
            ResultResponse r = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            // The chat send result goes to Window_Chat unchanged, including both the success flag
            // and the reason.
            Window_Chat.chatSendResult(r);

        }
    }
    #endregion

}
