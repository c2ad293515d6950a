/*
 * Holds a lottery wheel activity. SetData reads the wheel slots, the cost item and its per-spin
 * amount, and a list of side tasks from the detail config. SetUserData applies the server's
 * progress for many tasks and SetProgressData does so for one. Each replaces the stored task
 * record with a new one that keeps the configured fields and takes the server's count and claim
 * flag. The remaining methods feed the view: slot and task lookups, prompt text chosen by cost
 * item id, and a spin count that is either read from the inventory or decremented locally. SetData
 * must run before either progress update, as those only touch task ids it loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.Activity
{
	public class LotteryModel : ActivityBaseModel
	{
		private const ActivitiesType type = ActivitiesType.Lottery;

		/// <summary>
		/// Holds the per-spin cost from config. For two cost item ids, GetCJNums overwrites it with
		/// the owned count, and SetStrNum lowers it.
		/// </summary>
		private int jacostItemNum;
		public int costItemId;
		private JObject config = new JObject();
		private Dictionary<int, LuckyTaskInfo> dicLuckyTaskInfo = new Dictionary<int, LuckyTaskInfo>();
		private Dictionary<int, LuckyZhuanInfo> dicLuckyZhuanInfo = new Dictionary<int, LuckyZhuanInfo>();
		private List<LuckyZhuanInfo> luckyZhuanInfo = new List<LuckyZhuanInfo>();
		private string StrChouJiang = " ";



		public  LotteryModel()
		{
		}

		public static LotteryModel GetOne(int id)
		{
			return (LotteryModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
		}

		public override void SetData()
		{
			detailConfig = GetDetailConfig();
			config = JObject.Parse(detailConfig); 
			JArray ja = JArray.Parse(config["zhuanpan"].ToString());
			costItemId = (int)config["costItemId"];
			jacostItemNum = (int)config["costItemNum"];
			luckyZhuanInfo.Clear();
			dicLuckyZhuanInfo.Clear();
			for (int i = 0; i < ja.Count; i++)
			{
				LuckyZhuanInfo li;
				li = new LuckyZhuanInfo();
				li.id = (int)ja[i]["Id"];
				li.itemId = (int)ja[i]["itemId"];
				li.itemNum = (int)ja[i]["Num"];	
				luckyZhuanInfo.Add(li);
				// Add throws on a repeated slot Id, so slot ids in the config must be unique.
				dicLuckyZhuanInfo.Add(li.id, li);

			}
			JArray ja11 = JArray.Parse(config["task"].ToString());
			dicLuckyTaskInfo.Clear();
			for (int i = 0; i < ja11.Count; i++)
			{
				LuckyTaskInfo li;
				li = new LuckyTaskInfo();
				li.taskId = (int)ja11[i]["taskId"];	
				li.taskDescription = ja11[i]["taskDescription"].ToString();
				li.requirNum = (int)ja11[i]["requirNum"];	
				li.rewardList = ja11[i]["rewardList"].ToString();
				// Progress starts at zero and unclaimed until a progress update replaces the
				// record.
				li.targetNum = 0;	
				li.rewardGetStatus = false;
				dicLuckyTaskInfo.Add(li.taskId, li);
			}
		}

		public void SetUserData(string data)
		{
			JObject jdo = JObject.Parse(data);
			JArray ja1 = JArray.Parse(jdo["config"].ToString());
			for (int i = 0; i < ja1.Count; i++)
			{
				// The loop enumerates a copy because assigning into dicLuckyTaskInfo while
				// enumerating it would throw. Server tasks with unknown ids match nothing and are
				// ignored.
				Dictionary<int, LuckyTaskInfo> dic = new Dictionary<int, LuckyTaskInfo>(dicLuckyTaskInfo);
				foreach (KeyValuePair<int, LuckyTaskInfo> kvp in dic)
				{
					if ((int)ja1[i]["taskId"] == kvp.Key)
					{
						LuckyTaskInfo li;
						li = new LuckyTaskInfo();
						li.targetNum = (int)ja1[i]["targetNum"];
						li.rewardGetStatus = (bool)ja1[i]["rewardGetStatus"];
						li.taskId = dicLuckyTaskInfo[(int)ja1[i]["taskId"]].taskId;
						li.taskDescription = dicLuckyTaskInfo[(int)ja1[i]["taskId"]].taskDescription;
						li.requirNum = dicLuckyTaskInfo[(int)ja1[i]["taskId"]].requirNum;	
						li.rewardList = dicLuckyTaskInfo[(int)ja1[i]["taskId"]].rewardList;
						dicLuckyTaskInfo[li.taskId] = li;
					}
				}
			}
		}

		public void SetProgressData(string data)
		{
			JObject jdo = JObject.Parse(data);
			Dictionary<int, LuckyTaskInfo> dic = new Dictionary<int, LuckyTaskInfo>(dicLuckyTaskInfo);
			foreach (KeyValuePair<int, LuckyTaskInfo> kvp in dic)
			{
				// Same replacement as SetUserData, but for the single task named in this message;
				// an unknown taskId changes nothing.
				if ((int)jdo["taskId"] == kvp.Key)
				{
					LuckyTaskInfo li;
					li = new LuckyTaskInfo();
					li.taskId = dicLuckyTaskInfo[(int)jdo["taskId"]].taskId;
					li.taskDescription = dicLuckyTaskInfo[(int)jdo["taskId"]].taskDescription;
					li.requirNum = dicLuckyTaskInfo[(int)jdo["taskId"]].requirNum;	
					li.rewardList = dicLuckyTaskInfo[(int)jdo["taskId"]].rewardList;
					li.targetNum = (int)jdo["targetNum"];
					li.rewardGetStatus = (bool)jdo["rewardGetStatus"];
					dicLuckyTaskInfo[li.taskId] = li;
				}
			}
		}

		public List<LuckyZhuanInfo> GetZhuanInfo()
		{
			return luckyZhuanInfo;
		}

		public Dictionary<int, LuckyTaskInfo> GetDicTaskInfo()
		{
			return dicLuckyTaskInfo;
		}

		public Dictionary<int, LuckyZhuanInfo> GetDicZhuanInfo()
		{
			return dicLuckyZhuanInfo;
		}

		public string GetStrCJ()
		{
			// Cost ids not listed here return the previous text, which starts as a single space.
			if (costItemId == 32)
			{
				StrChouJiang = "你有抽奖次数：      次";
			}
			else if (costItemId == 3)
			{
				StrChouJiang = "每次抽奖消耗              钻石";
			}
			else if (costItemId == 1)
			{
				StrChouJiang = "每次抽奖消耗             金币";
			}
			else if (costItemId == 15)
			{
				StrChouJiang = "你有抽奖次数：      次";
			}
			else if (costItemId == 5)
			{
				StrChouJiang = "每次抽奖消耗            元宝";
			}
			return StrChouJiang;
		}

		public int GetCJNums()
		{
			// Only these two ids refresh from the inventory; other ids return the configured or
			// locally decremented amount.
			if (costItemId == 32)
			{
				int itemNum = UserItems.GetCountById(32);
				jacostItemNum = itemNum;
			}
			else if (costItemId == 15)
			{
				int itemNum = UserItems.GetCountById(15);
				jacostItemNum = itemNum;
			}

			return jacostItemNum;
		}
		public void SetStrNum()
		{
			// Clamped at zero: 1 becomes 0, and 0 stays 0.
			jacostItemNum--;
			if (jacostItemNum < 0)
			{
				jacostItemNum = 0;
			}
		}

	}
}
