/*
 * Handles the current user's QQ LanZuan and HuangZuan info replies and gift claim replies. The
 * info replies decode QQLanZuanUserInfo or QQHuangZuanUserInfo and go to the view's setData. The
 * claim replies decode a ResultResponse, log isSuccessed and go to setResult. The two kinds mirror
 * each other: QQlanzuan receives the LanZuan replies and QQhuangzuan receives the HuangZuan ones.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	public class Handle_CMD_QQ_LANZUAN_USERINFO_REP : ProcAbs
	{
		public Handle_CMD_QQ_LANZUAN_USERINFO_REP () { }
		
		public override void Handle(NetPackage np)
		{
            QQLanZuanUserInfo param = (QQLanZuanUserInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(QQLanZuanUserInfo));
            DebugLog.Info("收到蓝钻信息");
            QQlanzuan.setData(param);
		}
	}

    public class Handle_CMD_QQ_LANZUAN_GETLIBAO_REP : ProcAbs
    {
        public Handle_CMD_QQ_LANZUAN_GETLIBAO_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponse param = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("收到领取蓝钻奖励" + param.isSuccessed);
            // Both success and failure reach setResult, so the view handles the outcome.
            QQlanzuan.setResult(param);
        }
    }

    public class Handle_CMD_QQ_HUANGZUAN_USERINFO_REP : ProcAbs
    {
        public Handle_CMD_QQ_HUANGZUAN_USERINFO_REP() { }

        public override void Handle(NetPackage np)
        {
            QQHuangZuanUserInfo param = (QQHuangZuanUserInfo)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(QQHuangZuanUserInfo));
            DebugLog.Info("收到黄钻信息");
            QQhuangzuan.setData(param);
        }
    }

    public class Handle_CMD_QQ_HUANGZUAN_GETLIBAO_REP : ProcAbs
    {
        public Handle_CMD_QQ_HUANGZUAN_GETLIBAO_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponse param = (ResultResponse)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponse));
            DebugLog.Info("收到领取黄钻奖励" + param.isSuccessed);
            QQhuangzuan.setResult(param);
        }
    }
}
