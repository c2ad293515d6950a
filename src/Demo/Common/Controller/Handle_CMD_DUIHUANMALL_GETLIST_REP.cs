/*
 * Reads the array of MallConfig entries, logs how many arrived and passes the whole list to the
 * exchange window.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	/// <summary>
	/// Exchange mall list, shown by the exchange window
	/// </summary>
	public class Handle_CMD_DUIHUANMALL_GETLIST_REP : ProcAbs
	{
		public Handle_CMD_DUIHUANMALL_GETLIST_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<MallConfig> list = NetUtil.BytesToStructs<MallConfig>(np.GetContent(), 0, typeof(MallConfig));
			DebugLog.Info("兑换商城列表返回->" + list.Count);
			Window_ExchangePanel.SetGoodsList(list);
		}
	}
}
