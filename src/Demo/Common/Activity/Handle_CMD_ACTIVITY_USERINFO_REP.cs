/*
 * Routes the player's per-activity data reply to the matching model. The JSON id, decoded from
 * UTF-16, resolves a type through the stored config, and the whole JSON goes to that model's
 * parser. Replies for ids without a model are dropped. Types with no case here, such as
 * baiJinXunBao or huoDongYugGao, are ignored.
 */
using System;
using Demo.Common.Controller;
using Demo.Lib;
using Newtonsoft.Json.Linq;

namespace Demo.Common.Activity
{
	public class Handle_CMD_ACTIVITY_USERINFO_REP:ProcAbs
	{
		public Handle_CMD_ACTIVITY_USERINFO_REP()
		{
		}
		
		public override void Handle(NetPackage np)
		{
			string jsonData = System.Text.Encoding.Unicode.GetString(np.GetContent());
			JObject jo = JObject.Parse(jsonData);
			int activityId = Int32.Parse((jo["id"]).ToString());
			// Ids with no stored config give None, which matches no case.
			ActivitiesType activityType = Singleton<ActivityBaseModel>.Instance.GetTypeById(Int32.Parse((jo["id"]).ToString()));
			// Guards the GetOne calls below, which index the map and cast, and would throw for a
			// missing id.
			if(!Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId))
			{
				return;
			}
			switch (activityType) {
			case ActivitiesType.MagicStore:
				{
					MagicStoreModel model = MagicStoreModel.GetOne(activityId);
					model.SetUserData(jsonData);
					break;
				}
			case ActivitiesType.KillFish:
				{
					KillFishModel model = KillFishModel.GetOne(activityId);
					model.SetUserData(jsonData);
					break;
				}
			case ActivitiesType.LoginReward:
				{
					LoginRewardModel model = LoginRewardModel.GetOne (activityId);
					model.SetUserData (jsonData);
					break;
				}
			case ActivitiesType.Lottery:
				{
					LotteryModel model = LotteryModel.GetOne(activityId);
					model.SetUserData(jsonData);
					break;
				}
			case ActivitiesType.TotalRecharge:
				{
					TotalRechargeModel model = TotalRechargeModel.GetOne(activityId);
					model.SetUserData(jsonData);
					break;
				}
			case ActivitiesType.UseSKill:
				{
					TreasureGiftModel model = TreasureGiftModel.GetOne(activityId);
					model.SetUserData(jsonData);
					break;
				}
			case ActivitiesType.RushDaJiang:
				{
					RushDaJiangModel model = RushDaJiangModel.GetOne(activityId);
					model.SetUserData(jsonData);
					break;
				}
			// This type takes its user data through SetInfo7DayConfig rather than SetUserData.
			case ActivitiesType.SuperLotto7DayPanel:
				{
					SuperLotto7DayModel model = SuperLotto7DayModel.GetOne(activityId);
					model.SetInfo7DayConfig(jsonData);
					break;
				}
			case ActivitiesType.GrowthCapital:
				{
					GrowthCapitalModel model = GrowthCapitalModel.GetOne(activityId);
					model.SetUserData(jsonData);
					break;
				}
			case ActivitiesType.TimeLimitedGiftBag:
				{
					TimeLimitedGiftBagModel model = TimeLimitedGiftBagModel.GetOne (activityId);
					model.SetUserData (jsonData);
					break;
				}
			}
		}
	}
}
