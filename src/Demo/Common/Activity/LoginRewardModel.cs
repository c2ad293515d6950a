/*
 * Models a daily login reward activity whose tiers are keyed by day number. SetData fills the
 * reward and description maps from the detail config, which is a JSON array. SetUserData records
 * the current day and the claimed days, then refreshes the red dot. Unlike a count-based tier, a
 * day is claimable only on that exact day, so the red dot shows only when today's reward is
 * unclaimed.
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
public class LoginRewardModel : ActivityBaseModel
{
	private const Demo.Common.Activity.ActivitiesType type = Demo.Common.Activity.ActivitiesType.RushDaJiang;
	private int targetNum;

	private JObject config = new JObject();
	public LoginRewardModel()
	{
	}

	private List<int> NeedFishIdList = new List<int>();

	private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
	private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
	private Dictionary<int, string> desc = new Dictionary<int, string>();

	public static LoginRewardModel GetOne(int id)
	{
		return (LoginRewardModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
	}

	public override void SetData()
	{
		detailConfig = GetDetailConfig();
		JArray arrConfig = JArray.Parse(detailConfig);
		foreach (JObject c in arrConfig){
			// A repeated requirDay overwrites the earlier entry, keeping the last one.
			rewardMap[int.Parse(c["requirDay"].ToString())] = c["rewardList"].ToString();
			desc[int.Parse(c["requirDay"].ToString())] = c["description"].ToString();
		}
	}

	public void SetUserData(string json)
	{
		JObject jo = JObject.Parse(json);
		targetNum = (int)jo["curDay"];
		// An empty status string leaves earlier claim marks as they are; nothing here resets them.
		if (jo["rewardGetStatus"].ToString() != string.Empty) {
			string[] arr = jo["rewardGetStatus"].ToString().Split('|');
			for (int i = 0; i < arr.Length; i++) {
				rewardGetted[int.Parse(arr[i])] = true;
			}
		}
		CheckRedDot();
	}
		
	public override void CheckRedDot()
	{
		canShowRedDot = false;
		foreach (int id in GetItemListData().Keys) {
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
		// Formats month and day with Chinese suffixes; for example, 5 March becomes 3月5日.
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

	/// <summary>
	/// With curDay 3, an unclaimed day 3 is finish, unclaimed days 1 and 2 are notGet, and day 4 is
	/// tasking. A claimed day is getted whatever the date.
	/// </summary>
	public RewardState GetTaskState(int itemId)
	{
		if (GetRewardGetted(itemId)) {
			return RewardState.getted;
		}
		if (GetTargetNum() == itemId) {
			return RewardState.finish;
		}
		if(GetTargetNum() > itemId){
			return RewardState.notGet;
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

	/// <summary>
	/// Returns 5 for every id; the argument is not read.
	/// </summary>
	public int GetTaskTypeById(int itemId)
	{
		return 5;
	}
}
}
