/*
 * Applies a server push of activity progress to the matching model, resolving the type from the
 * stored config by the JSON id. Most types take SetProgressData. MagicStore, GrowthCapital and
 * TimeLimitedGiftBag reuse their SetUserData parsers, and SuperLotto7DayPanel reuses
 * SetInfo7DayConfig, so those pushes must carry the same fields as the user-info reply. Only the
 * Lottery branch refreshes its window here.
 */
using System;
using Demo.Common.Controller;
using Demo.Lib;
using Demo.Common.View;
using Newtonsoft.Json.Linq;

namespace Demo.Common.Activity
{
	public class Handle_CMD_ACTIVITY_USER_PROGRESS_UPD:ProcAbs
	{
		public Handle_CMD_ACTIVITY_USER_PROGRESS_UPD()
		{
			
		}
		
		public override void Handle(NetPackage np)
		{
			string jsonData = System.Text.Encoding.Unicode.GetString(np.GetContent());
			JObject jo = JObject.Parse(jsonData);
			int activityId = Int32.Parse((jo["id"]).ToString());
			ActivitiesType activityType = Singleton<ActivityBaseModel>.Instance.GetTypeById(Int32.Parse((jo["id"]).ToString()));
			// Unknown or expired ids have no model and are dropped here, before the casting GetOne
			// calls could throw.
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
				model.SetProgressData(jsonData);
				break;
			}
			case ActivitiesType.SuperLotto7DayPanel:
			{
				SuperLotto7DayModel model = SuperLotto7DayModel.GetOne(activityId);
				model.SetInfo7DayConfig(jsonData);
				break;
			}
			case ActivitiesType.Lottery:
			{
				LotteryModel model = LotteryModel.GetOne(activityId);
				model.SetProgressData(jsonData);
				Lottery.Refresh();
				break;
			}
			case ActivitiesType.RushDaJiang:
			{
				RushDaJiangModel model = RushDaJiangModel.GetOne(activityId);
				model.SetProgressData(jsonData);
				break;
			}
			case ActivitiesType.TotalRecharge:
			{
				TotalRechargeModel model = TotalRechargeModel.GetOne(activityId);
				model.SetProgressData(jsonData);
				break;
			}
			case ActivitiesType.UseSKill:
			{
				TreasureGiftModel model = TreasureGiftModel.GetOne(activityId);
				model.SetProgressData(jsonData);
				break;
			}
			case ActivitiesType.LoginReward:
			{
				LoginRewardModel model = LoginRewardModel.GetOne (activityId);
				model.SetProgressData (jsonData);
				break;
			}
			case ActivitiesType.GrowthCapital:
			{
				// SetUserData also recomputes this model's red dot.
				GrowthCapitalModel model = GrowthCapitalModel.GetOne (activityId);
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
