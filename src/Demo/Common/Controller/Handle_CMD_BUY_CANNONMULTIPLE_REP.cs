namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using Demo.Common.Model;
	/// <summary>
	/// Unlock cannon multiple reply: value is the new top multiple
	/// </summary>
	public class Handle_CMD_BUY_CANNONMULTIPLE_REP : ProcAbs
	{
		public Handle_CMD_BUY_CANNONMULTIPLE_REP () { }
		
		public override void Handle(NetPackage np)
		{
			ResultResponseWithInt result = (ResultResponseWithInt)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponseWithInt));
			if (!result.isSuccessed)
			{
				MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
				return;
			}
			UserInfo.MyCurrentMaxPaoBeishu = result.value;
			// The unlock reward comes from the multiple table; the gold itself arrives with the
			// self info below.
			UnlockPaoRewardPanel.Show(UserCannonBeishu.GetInfoByBeishu(result.value).RewardGold);
			PackSender.GetUserInfo(true);
			PackSender.Send_CMD_GET_BAGITEM_REQ();
			if (Main.IsBuyuGaming())
			{
				// Inside a table the cannon limit is asked for again, as after other multiple ups.
				Demo.Buyu.Network.RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
			}
		}
	}
}
