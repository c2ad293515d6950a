/*
 * Reads the multiple unlock config array and copies each entry field by field into a
 * PaoBeishuInfo, keeping the server's order. It then hands the new list to
 * UserCannonBeishu.SetList.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// Cannon multiple unlock config
	/// </summary>
	public class Handle_CMD_GET_MULTIPLECONFIG_REP : ProcAbs
	{
		public Handle_CMD_GET_MULTIPLECONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<CannonMultipleConfig> list = NetUtil.BytesToStructs<CannonMultipleConfig>(np.GetContent(), 0, typeof(CannonMultipleConfig));
			List<PaoBeishuInfo> infos = new List<PaoBeishuInfo>();
			foreach (CannonMultipleConfig config in list)
			{
				// Values are copied as is. The unlock table later parses NeedCaiLiao as
				// "itemID:count" and compares multiples against Next.
				PaoBeishuInfo info = new PaoBeishuInfo();
				info.Multiple = config.Multiple;
				info.Pre = config.Pre;
				info.Next = config.Next;
				info.NeedCaiLiao = config.NeedCaiLiao;
				info.RewardGold = config.RewardGold;
				infos.Add(info);
			}
			UserCannonBeishu.SetList(infos);
		}
	}
}
