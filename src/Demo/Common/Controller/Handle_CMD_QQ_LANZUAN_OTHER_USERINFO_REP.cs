/*
 * Handles QQ LanZuan and HuangZuan replies about other users and about level gift claims. The two
 * other-user handlers each decode one info struct, log its userId and pass it to QQzuan. The two
 * gift handlers decode a ResultResponse, log its reasonCode and pass it to setResult2 on QQlanzuan
 * or QQhuangzuan. Each handler decodes exactly one struct from offset 0 and adds no checks of its
 * own.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using Demo.Common.Model;
	public class Handle_CMD_QQ_LANZUAN_OTHER_USERINFO_REP : ProcAbs
	{
		public Handle_CMD_QQ_LANZUAN_OTHER_USERINFO_REP () { }
		
		public override void Handle(NetPackage np)
		{
            OtherUserLanZuanInfo param = (OtherUserLanZuanInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(OtherUserLanZuanInfo));
            DebugLog.Info("收到其他用户蓝钻信息"+param.userId);
            QQzuan.setLanZuanInfo(param);
		}
	}

    public class Handle_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP : ProcAbs
    {
        public Handle_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP() { }

        public override void Handle(NetPackage np)
        {
            OtherUserHuangZuanInfo param = (OtherUserHuangZuanInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(OtherUserHuangZuanInfo));
            DebugLog.Info("收到其他用户黄钻信息" + param.userId);
            QQzuan.setHuangZuanInfo(param);
        }
    }

    public class Handle_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP : ProcAbs{
        public Handle_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponse param = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("收到蓝钻升级礼包领取信息" + param.reasonCode);
            // Level gift results go to setResult2. The plain setResult on the same view receives
            // the other gift reply handled in Handle_CMD_QQ_LANZUAN_GETLIBAO_REP.
            QQlanzuan.setResult2(param);
        }
    }
    public class Handle_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP : ProcAbs
    {
        public Handle_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponse param = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("收到黄钻升级礼包领取信息" + param.reasonCode);
            QQhuangzuan.setResult2(param);
        }
    }
}
