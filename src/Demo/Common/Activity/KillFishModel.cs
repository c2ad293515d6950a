/*
 * Holds one fish-killing reward activity. SetData reads the tier table from the activity's detail
 * config, keyed by the required kill count, and SetUserData (or SetProgressData) stores the
 * player's kill count and claimed tiers. GetTaskState compares the two to classify each tier, and
 * CheckRedDot uses it to raise the red dot whenever some tier is reached but unclaimed. SetData
 * must run before the state queries, since the tier maps start empty.
 */
namespace Demo.Common.Activity
{
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Demo.Lib;

public class KillFishModel : ActivityBaseModel
{
	private const Demo.Common.Activity.ActivitiesType type = Demo.Common.Activity.ActivitiesType.KillFish;
	private int targetNum;

	private JObject config = new JObject();
	public KillFishModel()
	{
	}

	private List<int> NeedFishIdList = new List<int>();

	private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
	private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
	private Dictionary<int, string> desc = new Dictionary<int, string>();

	/// <summary>
	/// Looks up the shared model registry by activity id and casts the entry; the cast fails if
	/// that entry holds another model type.
	/// </summary>
	public static KillFishModel GetOne(int id)
	{
		return (KillFishModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
	}

	//解析json格式
	///*`
	//{"targetFishId":"1|2|3"，"config":[{}]}
	//* `*/
	public override void SetData()
	{
		detailConfig = GetDetailConfig();
		config = JObject.Parse(detailConfig);

		string targetIdList = config["targetFishId"].ToString();
		string[] arr = targetIdList.Split('|');
		for (int i = 0; i < arr.Length; i++){
			NeedFishIdList.Add(int.Parse(arr[i]));
		}
		JArray arrConfig = (JArray)config["config"];
		foreach (JObject c in arrConfig){
			// Tiers are keyed by requirNum, so a repeated requirNum keeps the last entry's reward
			// list and description.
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
				rewardGetted[int.Parse(arr[i])] = true;
			}
		}else{
			// Copying the keys first lets the loop assign values without modifying the collection
			// it enumerates, so an empty status string marks every known tier unclaimed.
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
			if (GetTaskState(id) == RewardState.finish) {
				canShowRedDot = true;
			}
		}
	}

	public void SetProgressData(string json)
	{
		SetUserData(json);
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
	/// A claimed tier wins over a reached one. With targetNum 15, tier 10 is finish unless claimed,
	/// and tier 20 is tasking.
	/// </summary>
	public RewardState GetTaskState(int itemId)
	{
		if (GetRewardGetted(itemId)) {
			return RewardState.getted;
		}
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
		// Returns 5 for every id; the argument is not read.
		return 5;
	}
}
}
