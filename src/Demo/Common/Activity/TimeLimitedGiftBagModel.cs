/*
 * Holds a time-limited gift bag activity whose entries are keyed by the id field of each object in
 * the detail config array. SetData fills per-id maps for the reward list, description, required
 * count and required item. SetUserData records which ids are claimed and refreshes the red dot.
 * GetTaskState compares an id with targetNum, so only an unclaimed id equal to it is finish and
 * shows the dot, while lower ones are notGet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Demo.Lib;

namespace Demo.Common.Activity
{
public class TimeLimitedGiftBagModel : ActivityBaseModel
{
    private const Demo.Common.Activity.ActivitiesType type = Demo.Common.Activity.ActivitiesType.TimeLimitedGiftBag;

    private int targetNum;
    private JObject config = new JObject();

    private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
    private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
    private Dictionary<int, string> desc = new Dictionary<int, string>();
    private Dictionary<int, int> requirNum = new Dictionary<int, int>();
    private Dictionary<int, int> requirItem = new Dictionary<int, int>();

    public TimeLimitedGiftBagModel()
    {
    }

    public static TimeLimitedGiftBagModel GetOne(int id)
    {
        return (TimeLimitedGiftBagModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
    }

    public override void CheckRedDot()
    {
        canShowRedDot = false;
        foreach (int id in GetItemListData().Keys)
        {
            if (GetTaskState(id) == RewardState.finish)
            {
                canShowRedDot = true;
            }
        }
    }

    public override void SetData()
    {
        detailConfig = GetDetailConfig();
        JArray arrConfig = JArray.Parse(detailConfig);
        foreach (JObject c in arrConfig)
        {
            // A repeated id overwrites all four maps with the last entry; int.Parse throws if
            // requirNum or requirItem is not numeric text.
            rewardMap[int.Parse(c["id"].ToString())] = c["rewardList"].ToString();
            desc[int.Parse(c["id"].ToString())] = c["description"].ToString();
            requirNum[int.Parse(c["id"].ToString())] = int.Parse(c["requirNum"].ToString());
            requirItem[int.Parse(c["id"].ToString())] = int.Parse(c["requirItem"].ToString());
        }
    }

    public Dictionary<int, string> GetItemListData()
    {
        return rewardMap;
    }

    public string GetTaskName(int itemId)
    {
        return desc[itemId];
    }

    public bool GetRewardGetted(int itemId)
    {
        return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
    }

    public RewardState GetTaskState(int itemId)
    {
        if (GetRewardGetted(itemId))
        {
            return RewardState.getted;
        }
        // Equality, not >=, decides finish. With targetNum 2, id 2 is finish, id 1 is notGet and
        // id 3 is tasking, unless claimed.
        if (GetTargetNum() == itemId)
        {
            return RewardState.finish;
        }
        if (GetTargetNum() > itemId)
        {
            return RewardState.notGet;
        }
        return RewardState.tasking;
    }

    public int GetTargetNum()
    {
        return targetNum;
    }

    public List<CommonItemNum> GetTaskRewardList(int itemId)
    {
        return ArrayUtil.GetItemList(rewardMap[itemId]);
    }

    public void SetUserData(string json)
    {
        JObject jo = JObject.Parse(json);
        // Only the claim status is read from this message; targetNum is left unchanged.
        if (jo["rewardGetStatus"].ToString() != string.Empty)
        {
            string[] arr = jo["rewardGetStatus"].ToString().Split('|');
            for (int i = 0; i < arr.Length; i++)
            {
                rewardGetted[int.Parse(arr[i])] = true;
            }
        }
        else
        {
            // Iterating a copy of the keys avoids changing the dictionary while enumerating it, so
            // an empty status string clears every claim mark.
            foreach (int key in new List<int>(rewardGetted.Keys))
            {
                rewardGetted[key] = false;
            }
        }
        CheckRedDot();
    }

    public void SetRewardGetted(int itemId)
    {
        rewardGetted[itemId] = true;
    }

    public string GetItemData(int itemId)
    {
        return rewardMap[itemId];
    }

    public int GetItemrequirNum(int itemId)
    {
        // Like the other per-id lookups, this throws KeyNotFoundException for an id that SetData
        // did not load.
        return requirNum[itemId];
    }

    public int GetItemrequirItem(int itemId)
    {
        return requirItem[itemId];
    }
}
}
