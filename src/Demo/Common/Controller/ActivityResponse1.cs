/*
 * Handlers for a nickname-cache flag and for the CAIJIN feature. CAIJIN config, detail and user
 * info replies are decoded into static fields on JiangJinYuConfig, replacing earlier values. A
 * config reply immediately requests the details. A draw reply requests fresh CAIJIN user info,
 * user info and bag items, so these handlers run as a chain of request and reply.
 */
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Network;
using UnityEngine;


namespace Demo.Common.Controller
{
    public class Handle_CMD_MODIFY_NICK_CACHE : ProcAbs
    {
        /// <summary>
        /// Static flag shared through the class. It is only ever set to true here, and the package
        /// content is ignored; clearing it is left to whoever reads it.
        /// </summary>
        public static bool needASynUserName = false;

        public Handle_CMD_MODIFY_NICK_CACHE()
        {
        }

        public override void Handle(NetPackage np)
        {
            needASynUserName = true;
        }
    }

    //--------奖金预测返回------
    public class Handle_CMD_CAIJIN_CONFIG_REP : ProcAbs
    {
        public Handle_CMD_CAIJIN_CONFIG_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            DebugLog.Info("========Handle_CMD_CAIJIN_CONFIG_REP=========");
            Demo.Common.Model.JiangJinYuConfig.JiangJinYuConfigList = NetUtil.BytesToStructs<CaijinConfig>(np.GetContent(), 0, typeof (CaijinConfig));
            // The detail request goes out only after the config list is stored, so the detail
            // reply always arrives after JiangJinYuConfigList holds this config.
            PackSender.Send_CMD_CAIJIN_DETAIL_REQ();
        }



    }
    public class Handle_CMD_CAIJIN_DETAIL_REP : ProcAbs
    {
        public Handle_CMD_CAIJIN_DETAIL_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            DebugLog.Info("========Handle_CMD_CAIJIN_DETAIL_REP=========");
            Demo.Common.Model.JiangJinYuConfig.JiangJinYuDetailList = NetUtil.BytesToStructs<CaijinDetail>(np.GetContent(), 0, typeof(CaijinDetail));
        }



    }
    public class Handle_CMD_CAIJIN_USERINFO_REP : ProcAbs
    {
        public Handle_CMD_CAIJIN_USERINFO_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            Demo.Common.Model.JiangJinYuConfig.JiangJinYuUserInfo = (CaijinUserInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CaijinUserInfo));
            // The detail view is opened only when a button instance exists. ShowFirstTips is
            // static and runs either way.
            if (JiangJinYuButton.GetOne() != null)
            {
                JiangJinYuButton.GetOne().OpenDetail();
            }

            JiangJinYuButton.ShowFirstTips();
            
        }
    }
    public class Handle_CMD_CAIJIN_CHOUJIANG_REP : ProcAbs
    {
        public Handle_CMD_CAIJIN_CHOUJIANG_REP()
        {
        }

        public override void Handle(NetPackage np)
        {
            CaijinResult result = (CaijinResult)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CaijinResult));
            // A false result shows the reason as a slow toast and closes the animation window if
            // one is open. A true result starts the result animation for prizeId.
            if (result.result == false)
            {
                MessageToast.Show(result.reason, MessageToast.speed.slow);
                if (Window_JiangJinYuDongHuaJinDan.GetOne() != null)
                {
                    Window_JiangJinYuDongHuaJinDan.GetOne().OnClose(null);
                }
            }
            else
            {
                Window_JiangJinYuPanel.CallResultDonghua(result.prizeId);
            }
            // These refreshes are sent on both success and failure. As a result,
            // JiangJinYuUserInfo is reloaded through Handle_CMD_CAIJIN_USERINFO_REP after every
            // draw.
            PackSender.Send_CMD_CAIJIN_USERINFO_REQ();
            PackSender.GetUserInfo();
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }
    }
}
