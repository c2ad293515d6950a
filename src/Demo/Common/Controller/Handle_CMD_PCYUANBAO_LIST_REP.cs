/*
 * Decodes the packet body as a list of ints and turns each int n into an AppleMallConfig. Its
 * goodsId is n, its price is n followed by "元", and its name is "x " + n + "0元宝". For n = 6 this
 * gives goodsId "6", price "6元" and name "x 60元宝".
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.Model;
	using System.Collections.Generic;
	public class Handle_CMD_PCYUANBAO_LIST_REP : ProcAbs
	{
		public Handle_CMD_PCYUANBAO_LIST_REP () { }
		
		public override void Handle(NetPackage np)
		{
            List<int> resulList = NetUtil.BytesToStructs<int>(np.GetContent(), 0, typeof(int));
            List<AppleMallConfig> yuanbaoList = new List<AppleMallConfig>();
            for (int i = 0; i < resulList.Count; i++) {
                DebugLog.Info("获取元宝数的商品列表" + resulList[i]);

                AppleMallConfig mallItem;
                mallItem = new AppleMallConfig();
                mallItem.name = "x " + resulList[i] + "0元宝";
                mallItem.price = resulList[i].ToString() + "元";
                mallItem.goodsId = resulList[i].ToString();
                yuanbaoList.Add(mallItem);
            }
		}
	}
}
