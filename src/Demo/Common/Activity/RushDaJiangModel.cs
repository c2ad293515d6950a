/*
 * Holds a kill-count reward activity whose tier table comes from the detail config as a JSON array
 * keyed by requirNum. SetUserData, also reached through SetProgressData, stores the server's count
 * and claimed tiers and then refreshes the red dot. A tier counts as finish once the count reaches
 * its requirement and it is not claimed, so several tiers can be claimable at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Demo.Lib;

namespace Demo.Common.Activity
{
public class RushDaJiangModel : ActivityBaseModel
{
	private const Demo.Common.Activity.ActivitiesType type = Demo.Common.Activity.ActivitiesType.RushDaJiang;
	private int targetNum;

	private JObject config = new JObject();
	public RushDaJiangModel()
	{
	}

	private List<int> NeedFishIdList = new List<int>();

	private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
	private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
	private Dictionary<int, string> desc = new Dictionary<int, string>();

	public static RushDaJiangModel GetOne(int id)
	{
		return (RushDaJiangModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
	}

	public override void SetData()
	{
		detailConfig = GetDetailConfig();
		JArray arrConfig = JArray.Parse(detailConfig);
		foreach (JObject c in arrConfig){
			// A repeated requirNum overwrites the earlier tier's reward and description.
			rewardMap[int.Parse(c["requirNum"].ToString())] = c["rewardList"].ToString();
			desc[int.Parse(c["requirNum"].ToString())] = c["description"].ToString();
		}
	}

	public void SetUserData(string json)
	{
		JObject jo = JObject.Parse(json);
		/*`// 消灭鱼数量.
		targetNum 	": xx,
		// 奖励是否领取.
		rewardGetStatus " : " 1|2 " // 必须是按顺序数字从小到大 `*/
		targetNum = (int)jo["targetNum"];
		if (jo["rewardGetStatus"].ToString() != string.Empty) {
			string[] arr = jo["rewardGetStatus"].ToString().Split('|');
			for (int i = 0; i < arr.Length; i++) {
				// Each number in a status such as "1|2" is a tier key; int.Parse throws on any
				// non-numeric piece.
				rewardGetted[int.Parse(arr[i])] = true;
			}
		}else{
			// Copying the keys lets the loop reset values without changing the collection it
			// enumerates, so an empty status clears every claim mark.
			foreach (int key in new List<int>(rewardGetted.Keys)) {
				rewardGetted[key] = false;
			}
		}
		CheckRedDot();
	}

	public override void CheckRedDot()
	{
		canShowRedDot = false;
		foreach (int id in GetItemListData().Keys) {
			// Any one reached, unclaimed tier is enough to turn the dot on.
			if (GetTaskState(id) == RewardState.finish) {
				canShowRedDot = true;
			}
		}
	}

	public void SetProgressData(string json)
	{
		SetUserData(json);
	}

	public string GetTimeString()
	{
		string st = GetStartTime().ToString("M月d日");
		string et = GetEndTime().ToString("M月d日");
		return "活动日期：" + st + " ~ " + et;
	}

	public int GetTargetNum()
	{
		return targetNum;
	}

	public void SetRewardGetted(int itemId)
	{
		rewardGetted[itemId] = true;
	}

	public bool GetRewardGetted(int itemId)
	{
		return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
	}

	public RewardState GetTaskState(int itemId)
	{
		if (GetRewardGetted(itemId)) {
			return RewardState.getted;
		}
		// With a count of 25 and tiers 10, 20 and 30, unclaimed tiers 10 and 20 are finish, and 30
		// is tasking.
		if (GetTargetNum() >= itemId) {
			return RewardState.finish;
		}
		return RewardState.tasking;
	}

	public List<int>GetFishIdList(){

		return NeedFishIdList;
	}

	public Dictionary<int, string> GetItemListData()
	{
		return rewardMap;
	}
        
	public string GetItemData(int itemId)
	{
		return rewardMap[itemId];
	}

	public int GetRewardCount()
	{
		return rewardMap.Count;
	}

	public string GetTaskName(int itemId)
	{
		return desc[itemId];
	}

	public List<CommonItemNum> GetTaskRewardList(int itemId)
	{
		return ArrayUtil.GetItemList(rewardMap[itemId]);
	}

	public int GetTaskTypeById(int itemId)
	{
		return 5;
	}
}
}
