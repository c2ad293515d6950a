namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	using Demo.Common.Model;
	/// <summary>
	/// Bag: the whole bag, one SBag_SingleThing per item
	/// </summary>
	public class Handle_CMD_GET_BAGITEM_REP : ProcAbs
	{
		public Handle_CMD_GET_BAGITEM_REP () { }
		
		public override void Handle(NetPackage np)
		{
			List<SBag_SingleThing> list = NetUtil.BytesToStructs<SBag_SingleThing>(np.GetContent(), 0, typeof(SBag_SingleThing));
			// Both stores are replaced: the profile's bag and the item counts the windows read.
			if (UserInfo.Role != null)
			{
				UserInfo.Role.GetBagData().Clear();
			}
			UserItems.Clear();
			foreach (SBag_SingleThing thing in list)
			{
				if (UserInfo.Role != null)
				{
					UserInfo.Role.UpdateBagData(thing);
				}
				UserItems.SetCount((int)thing.ID, (int)thing.Num);
			}
			// An open bag and forge window redraw with the new counts (Window_ForgePao.GetBagItem).
			Window_Bag.Refresh();
			Window_ForgePao.refresh();
		}
	}
}
