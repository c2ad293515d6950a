/*
 * Decodes the reply body, from offset 0, as a sequence of MallConfig records and hands the whole
 * list to MallGoods.setList, with no filtering or sorting here.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// Mall list
	/// </summary>
	public class Handle_CMD_MALL_GETLIST_REP : ProcAbs
	{
		public Handle_CMD_MALL_GETLIST_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<MallConfig> list = NetUtil.BytesToStructs<MallConfig>(np.GetContent(), 0, typeof(MallConfig));
			MallGoods.setList(list);
		}
	}
}
