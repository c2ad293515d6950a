/*
 * Handles the reply to a player action on an activity. The UTF-16 JSON names the activity, its
 * type comes from the stored config, and each branch checks isSuccess. On success it updates the
 * model, shows the reward and refreshes its window; on failure it usually toasts the server's
 * reason. Claim branches share one order: read the reward string, mark it claimed, show it,
 * refresh, then recompute the red dot so hub indicators follow the new state. Replies for ids
 * without a model are ignored.
 */
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Demo.Common.Activity
{
	public class Handle_CMD_ACTIVITY_USER_OPERATION_REP:ProcAbs
	{

		public override void Handle(NetPackage np)
		{
			string str ;
			string jsonData = System.Text.Encoding.Unicode.GetString(np.GetContent());
			JObject jo = JObject.Parse(jsonData);
			int activityId = int.Parse((jo["activityId"]).ToString());
			ActivitiesType activityType = Singleton<ActivityBaseModel>.Instance.GetTypeById(int.Parse((jo["activityId"]).ToString()));
			if(!Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId))
			{
				return;
			}
			switch (activityType) {
			// The wheel turns at once, while the reward window, the button state, the user-info
			// request and the panel refresh are queued on GlobalTaskQueue with a 4f argument.
			case ActivitiesType.Lottery:{
				if((int)(jo["isSuccess"]) == 1){
					int displacement = int.Parse((jo["ID"]).ToString ());
					//  转动
					Lottery.GetOne().OnRotarion(displacement);

					//  领取物品ID
					str = (jo["ItemId"]).ToString() +':'+ jo["ItemNum"];
					// str is a local of this call, so the queued task shows this reply's reward
					// even if another reply arrives first.
					GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(()=>
					                                                         {
						Window_OpenGift.show(str
						                     ,"恭喜获得"
						                     ,"领取奖励成功"
						                     ,0
						                     ,null
						                     ,Window_OpenGift.titleType.congregation
						                     ,"领 取");
						Window_Activites.GetOne().SetButtonClick(false);
						PackSender.GetUserInfo(true);
						Lottery.GetOne().CJBtn.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
						Lottery.GetOne().setInfo();
					}), 4f, string.Empty);
					//  消除钻石道具
					if (LotteryModel.GetOne(activityId).costItemId == 32 || LotteryModel.GetOne(activityId).costItemId == 15) 
					{
						int count = int.Parse (Lottery.GetOne ().CJNums.GetComponent<UILabel> ().text) - 1;
						if (count < 0) 
						{
							count = 0;
						}
						LotteryModel.GetOne (activityId).SetStrNum();
						Lottery.Refresh ();
						
						PackSender.Send_CMD_GET_BAGITEM_REQ();
					}
				}
				else{
					// The failure path makes the same SetButtonClick(false) call as the queued
					// success path, then shows the server's reason.
					Window_Activites.GetOne().SetButtonClick(false);
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			case ActivitiesType.MagicStore:
			{
				// The failure branch ignores reason and always shows one fixed dialog whose
				// confirm button opens the mall with 3.
				if((int)(jo["isSuccess"]) == 1){
					str = jo["cpid"]  +":"+ jo["itemNum"];
					Window_OpenGift.show (str, "您已成功兑换", " ",
					                      0, null, Window_OpenGift.titleType.normal, "领 取");

					//  领取物品ID
					MagicStoreModel.GetOne(activityId).SetBuyedId(int.Parse ((jo["rewardId"]).ToString ()));
					
					// Refreshed after SetBuyedId so the store reads the newly bought reward id.
					MagicStore.RefreshStore();
					PackSender.GetUserInfo(true);
				}
				else{
					MessageBox.Show("提示", "金币不足是否获取更多金币？", 3,
					                "取消", null, null, "立即获取",
					                (go) =>{
						Window_Mall.AutoShow(3);
					}, null, string.Empty, 0, 0);
				}
				break;
			}
			case ActivitiesType.KillFish:
			{
				// The reward string must be read before SetRewardGetted, and CheckRedDot runs
				// after the claim so the dot drops once nothing is left to claim.
				if((int)(jo["isSuccess"]) == 1){
					int itemId = int.Parse((jo["rewardId"]).ToString());
					str = KillFishModel.GetOne(activityId).GetItemData(itemId);
					KillFishModel.GetOne(activityId).SetRewardGetted(itemId);
					Window_OpenGift.show(str, "恭喜获得", "领取奖励成功",
					                     0, null, Window_OpenGift.titleType.congregation, "领 取");
					KillFishWindow.Refresh();
					KillFishModel.GetOne(activityId).CheckRedDot();
				}
				else{
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			case ActivitiesType.SuperLotto7DayPanel:
			{
				// No isSuccess check here; the whole reply goes to the model.
				SuperLotto7DayModel.GetOne(activityId).GetSuperLotto7DayConfig(jsonData);
				break;
			}
			case ActivitiesType.TotalRecharge:
			{
				if((int)(jo["isSuccess"]) == 1){
					int itemId = int.Parse((jo["rewardId"]).ToString());
					str = TotalRechargeModel.GetOne(activityId).GetItemData(itemId);
					TotalRechargeModel.GetOne(activityId).SetRewardGetted(itemId);
					Window_OpenGift.show(str, "恭喜获得", "领取奖励成功",
					                     0, null, Window_OpenGift.titleType.congregation, "领 取");
					TotalRechargeWindow.Refresh();
					TotalRechargeModel.GetOne(activityId).CheckRedDot();
				}
				else{
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			case ActivitiesType.UseSKill:
			{
				if((int)(jo["isSuccess"]) == 1){
					int itemId = int.Parse((jo["rewardId"]).ToString());
					str = TreasureGiftModel.GetOne(activityId).GetItemData(itemId);
					TreasureGiftModel.GetOne(activityId).SetRewardGetted(itemId);
					Window_OpenGift.show(str, "恭喜获得", "领取奖励成功",
					                     0, null, Window_OpenGift.titleType.congregation, "领 取");
					TreasureGiftWindow.Refresh();
					TreasureGiftModel.GetOne(activityId).CheckRedDot();
				}
				else{
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			case ActivitiesType.RushDaJiang:
			{
				if((int)(jo["isSuccess"]) == 1){
					int itemId = int.Parse((jo["rewardId"]).ToString());
					str = RushDaJiangModel.GetOne(activityId).GetItemData(itemId);
					RushDaJiangModel.GetOne(activityId).SetRewardGetted(itemId);
					Window_OpenGift.show(str, "恭喜获得", "领取奖励成功",
					                     0, null, Window_OpenGift.titleType.congregation, "领 取");
					RushWindow.Refresh();
					RushDaJiangModel.GetOne(activityId).CheckRedDot();
				}
				else{
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			case ActivitiesType.LoginReward:
			{
				if((int)(jo["isSuccess"]) == 1){
					int itemId = int.Parse((jo["rewardId"]).ToString());
					str = LoginRewardModel.GetOne(activityId).GetItemData(itemId);
					LoginRewardModel.GetOne(activityId).SetRewardGetted(itemId);
					Window_OpenGift.show(str, "恭喜获得", "领取奖励成功",
					                     0, null, Window_OpenGift.titleType.congregation, "领 取");
					LoginRewardWindow.Refresh();
					LoginRewardModel.GetOne(activityId).CheckRedDot();
				}
				else{
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			//成长资金
			case ActivitiesType.GrowthCapital:
			{
				// operationType 1 is a purchase; any other value is a claim of the day in
				// returnDay.
				if((int)(jo["isSuccess"]) == 1){
					int state = int.Parse((jo["operationType"]).ToString());

					//购买成长资金
					if(state == 1)
					{
						MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
                        // Setting day 1 locally makes day 1 claimable at once: GetTaskState(1)
                        // gives finish, so CheckRedDot below lights the dot.
                        GrowthCapitalModel.GetOne(activityId).isBuy = true;
                        GrowthCapitalModel.GetOne(activityId).targetNum = 1;

						MessageToast.Show("您已成功购买成长礼包", MessageToast.speed.normal, "[73BDEE]");
						PackSender.GetUserInfo(true);
						PackSender.Send_CMD_GET_BAGITEM_REQ();
					}
					else
					{
						int itemId = int.Parse((jo["returnDay"]).ToString());
						str = GrowthCapitalModel.GetOne(activityId).GetItemData(itemId);
						GrowthCapitalModel.GetOne(activityId).SetRewardGetted(itemId);
						Window_OpenGift.show(str, "恭喜获得", "领取奖励成功",
						                     0, null, Window_OpenGift.titleType.congregation, "领 取");
					}
					
					// The refresh and the red-dot check run after both purchases and claims.
					GrowthCapitalWindow.Refresh();
                    GrowthCapitalModel.GetOne(activityId).CheckRedDot();
				}
				else{
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			case ActivitiesType.TimeLimitedGiftBag:{
				if((int)(jo["isSuccess"]) == 1){
					// This branch reads itemId, where the other claim branches read rewardId.
					int itemId = int.Parse((jo["itemId"]).ToString());
					str = TimeLimitedGiftBagModel.GetOne(activityId).GetItemData(itemId);
					TimeLimitedGiftBagModel.GetOne(activityId).SetRewardGetted(itemId);
					Window_OpenGift.show(str, "恭喜获得", "您已成功购买礼包",
					                     0,null,Window_OpenGift.titleType.congregation,"领 取");
					TimeLimitedGiftBagWindow.Refresh();
					TimeLimitedGiftBagModel.GetOne(activityId).CheckRedDot();
				}
				else{
					MessageToast.Show(jo["reason"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				}
				break;
			}
			}
		}
	}
}
