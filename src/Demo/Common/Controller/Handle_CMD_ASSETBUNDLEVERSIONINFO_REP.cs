/*
 * Decodes an asset bundle version reply into a list of AssetBundleVersionInfo structs, read from
 * offset 0 of the packet body, and passes the whole list to SmallGamePanel.SetABVerInfo.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using System.Collections.Generic;
	using Demo.Common.View;
	public class Handle_CMD_ASSETBUNDLEVERSIONINFO_REP : ProcAbs
	{
		public Handle_CMD_ASSETBUNDLEVERSIONINFO_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<AssetBundleVersionInfo> param = NetUtil.BytesToStructs<AssetBundleVersionInfo> (np.GetContent (), 0, typeof(AssetBundleVersionInfo));
			SmallGamePanel.SetABVerInfo (param);
		}
	}
}
