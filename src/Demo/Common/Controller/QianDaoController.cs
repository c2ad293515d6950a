/*
 * Sign-in requests and the handlers for their replies. Each static Send method logs one line and
 * sends a Message_First_CMD code through PackSender.SendGameRequest, some of them with a single
 * int payload such as a month or a day count. The handlers decode the monthly config, the sign
 * result and the cumulative config, and the cumulative config is passed to
 * Window_SignInPanel.SetData.
 */
using System.Collections.Generic;

using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.Common.Controller
{
    public class QianDaoController : BaseController
    {
        public QianDaoController() { }

        public static void Send_CMD_SIGNUP_MONTHCONFIG_REQ(int month)
        {
            DebugLog.Info("请求本月签到配置->月份:" + month);
            // The generic overload sends month as an int payload; the parameterless calls send
            // only the command.
            PackSender.SendGameRequest<int>(Message_First_CMD.CMD_SIGNUP_MONTHCONFIG_REQ, month);
        }

        public static void Send_CMD_SIGNUP_CONFIG_REQ()
        {
            DebugLog.Info("请求28天签到配置->");
            PackSender.SendGameRequest(Message_First_CMD.CMD_SIGNUP_CONFIG_REQ);
        }

        public static void Send_CMD_SIGNUP_USERDETAIL_REQ()
        {
            DebugLog.Info("请求用户28天签到详情->");
            PackSender.SendGameRequest(Message_First_CMD.CMD_SIGNUP_USERDETAIL_REQ);
        }

        public static void Send_CMD_SIGNUP_USERSIGN_REQ()
        {
            DebugLog.Info("请求28天用户签到->");
            PackSender.SendGameRequest(Message_First_CMD.CMD_SIGNUP_USERSIGN_REQ);
        }

        public static void Send_CMD_SIGNUP_USERSIGNUP_REQ(int month)
        {
            DebugLog.Info("请求用户签到->月份:" + month);
            // This month overload and the parameterless overload below send the same command code.
            PackSender.SendGameRequest<int>(Message_First_CMD.CMD_SIGNUP_USERSIGNUP_REQ, month);
        }

        /// <summary>
        /// It differs from the month overload only in sending no payload.
        /// </summary>
        public static void Send_CMD_SIGNUP_USERSIGNUP_REQ()
        {
            DebugLog.Info("请求领取VIP礼包");
            PackSender.SendGameRequest(Message_First_CMD.CMD_SIGNUP_USERSIGNUP_REQ);
        }

        public static void Send_CMD_SIGNUP_LEIJIREWARD_REQ(int Days)
        {
            DebugLog.Info("请求累计签到的奖励->累计天数:"+ Days);
            // Days is sent unchanged as the int payload.
            PackSender.SendGameRequest<int>(Message_First_CMD.CMD_SIGNUP_LEIJIREWARD_REQ, Days);
        }
    }

    /// <summary>
    /// 本月签到配置信息
    /// </summary>
    public class Handle_CMD_SIGNUP_MONTHCONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The monthly config arrives as a list of SignUpConfig records decoded from offset 0.
            List<SignUpConfig> signUpConfigs = NetUtil.BytesToStructs<SignUpConfig>(np.GetContent(), 0, typeof(SignUpConfig));
        }
    }

    /// <summary>
    ///签到返回
    /// </summary>
    public class Handle_CMD_SIGNUP_USERSIGNUP_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The reply decodes to a single ResultResponse.
            ResultResponse resultBean = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
        }
    }

    /// <summary>
    ///签到配置
    /// </summary>
    public class Handle_CMD_SIGNUP_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<LeiJiSignUpConfig> leijiSignUpConfigs = NetUtil.BytesToStructs<LeiJiSignUpConfig>(np.GetContent(), 0, typeof(LeiJiSignUpConfig));
            // The whole decoded list is passed on in the order the records appear in the packet.
            Window_SignInPanel.SetData(leijiSignUpConfigs);
        }
    }
}
