/*
 * Tracks a growth-capital activity. SetData parses the purchase price and a per-day table of
 * rewards and descriptions from the detail config. SetUserData applies the player's purchase
 * state, current day and claimed days. The UI then asks GetTaskState for each day. The
 * operation-reply handler also writes isBuy, targetNum and claimed days directly, then calls
 * CheckRedDot.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Demo.Common.Network;
using Demo.Lib;


namespace Demo.Common.Activity
{
	public class GrowthCapitalModel:ActivityBaseModel
	{
		const ActivitiesType  type = ActivitiesType.GrowthCapital;

		//当前领取的天数
		public int targetNum;
		//是否已购买
		public bool isBuy;
		//当前购买的元宝数量
		public int costYBNum;
		
		JObject config = new JObject();
		//天数，物品
		Dictionary<int,string> rewardMap = new Dictionary<int, string>();
		//天数，是否领取  未领取直接从规则表读取数据，领取知乎将天数保存在这个变量里
		Dictionary<int,bool> rewardGetted = new Dictionary<int, bool>();

		//天数，说明   奖励表的failes
		Dictionary<int, String> desc = new Dictionary<int, string>();

		//记录购买成长资金的时间位置
		private DateTime bugDateTime = new DateTime();

		
		public static  GrowthCapitalModel GetOne(int id)
		{
			return (GrowthCapitalModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
		}
		/// <summary>
		/// Resets and then scans every reward day; only the day equal to targetNum can be finish,
		/// so the dot means that day is unclaimed.
		/// </summary>
		public override void CheckRedDot()
		{
    		canShowRedDot = false;
			foreach(var keyy in GetItemListData().Keys)
			{
					if(GetTaskState(keyy) == RewardState.finish)
				{

    				canShowRedDot = true;
				}
			}
		}
	
		
		
		
		//只调用一次
		public override void SetData()
		{
			detailConfig = GetDetailConfig();
			JObject jo_config = JObject.Parse (detailConfig);
			costYBNum = int.Parse((jo_config["costYuanBaoNum"]).ToString());
		
			foreach(JObject one in jo_config["returnConfig"])
			{
				rewardMap[int.Parse((one["returnDay"]).ToString())] = (one["returnItems"]).ToString();
				desc[int.Parse((one["returnDay"]).ToString())] = (one["description"]).ToString();

			}
		}


		//************以下是供UI调用的方法
		public Dictionary<int,string> GetItemListData()
		{
			return rewardMap;
		}

		//根据天数显示对应数据
		public string GetTaskName(int itemId)
		{
			return desc[itemId];
		}
		
		//根据天数判断物品领取状态
		public bool GetRewardGetted(int itemId)
		{
			return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
		}
		//根据天数返回物品领取状态
		public  RewardState GetTaskState(int itemId)
		{
			//已经领取
			if (GetRewardGetted(itemId))
			{
				return RewardState.getted;
			}
			//天数相等，就代表可以领取。天数不相等，且不大于领取天数代表未领取。大于就为进行中
			if(GetTargetNum() == itemId)
			{
				return RewardState.finish;
			}
			if(GetTargetNum() > itemId)
			{
				return RewardState.notGet;
			}

			return RewardState.tasking;
		}
		//领取到第几天
		public int GetTargetNum()
		{
			return targetNum;
		}

		//根据天数获得物品列表
		public List<CommonItemNum> GetTaskRewardList(int itemId)
		{
			return ArrayUtil.GetItemList(rewardMap[itemId]);
		}


		//自己每天的活动数据
		public void SetUserData(string json)
		{ 
			JObject jo = JObject.Parse (json);
			isBuy = (bool)jo ["alreadyBuy"];
            bugDateTime = (DateTime)jo["buyDate"];
			if (isBuy) {

				targetNum = (int)jo ["curDay"];     
			}



			// A non-empty status is a '|'-separated day list, e.g. "1|2" marks days 1 and 2
			// claimed, and it never unmarks other days; an empty status resets every known day to
			// unclaimed.
			if(((JValue)jo["rewardGetStatus"]).ToString() != string.Empty)
			{
				string[] taskIdArr = ((JValue)jo["rewardGetStatus"]).ToString().Split('|');
				for(int i=0;i<taskIdArr.Length;i++)
				{
					//服务器发过来的天数肯定存在与物品列表中
					rewardGetted[int.Parse(taskIdArr[i])] = true;
				}
			}
			else
			{
				// Loops over a copy of the keys so the dictionary can be written inside the loop.
				foreach(int day in new List<int>(rewardGetted.Keys))
					rewardGetted[day] = false;
			}
			CheckRedDot();
		}

		//设置天数是否领取
		public void SetRewardGetted(int itemId)
		{
			rewardGetted[itemId] = true;
		}
		
		//得到物品数据
		public string GetItemData(int itemId)
		{
			return rewardMap[itemId];
		}
	
		//活动日期
		public string GetTimeString(int days)
		{
			string start = GetStartTime().ToString ("M月d日");
			string end = GetEndTime().AddDays(1-days).ToString ("M月d日");
			return "活动日期：" + start + " ~ " + end;
		}
    }
}
