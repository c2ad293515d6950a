/*
 * Holds one tiered-reward activity and the player's progress toward it. SetData expects the detail
 * config to be a JSON object whose "config" array lists the tiers. Each tier's reward list and
 * description are indexed by requirNum, which also serves as the task id. SetUserData records the
 * reached total and the claimed tiers and recomputes the red dot, and GetTaskState turns those
 * into a state for each tier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Common.View;
using Newtonsoft.Json.Linq;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.Activity
{
    public class TreasureGiftModel : ActivityBaseModel
    {
        const ActivitiesType type = ActivitiesType.UseSKill;

        int targetNum;//累计

        JObject config = new JObject();//活动配置

        private List<int> NeedFishIdList = new List<int>();

        Dictionary<int, string> rewardMap = new Dictionary<int, string>();

        Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();//已经领取或过期

        Dictionary<int, string> desc = new Dictionary<int, string>();

        public TreasureGiftModel()
        {

        }

        public static TreasureGiftModel GetOne(int id)
        {
            // Throws when the id is missing from activityModelMap, and the cast fails when the id
            // maps to a different model class.
            return (TreasureGiftModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        //设置活动配置数据
        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            // The parsed object stays in the config field. Repeated requirNum values overwrite
            // each other, and earlier entries are kept across calls because the maps are never
            // cleared.
            config = JObject.Parse(detailConfig);
            JArray sub = (JArray)config["config"];
            foreach (JObject entry in sub)
            {
                rewardMap[int.Parse(entry["requirNum"].ToString())] = entry["rewardList"].ToString();
                desc[int.Parse(entry["requirNum"].ToString())] = entry["description"].ToString();
            }
        }

        //设置用户数据
        public void SetUserData(string json)
        {
            var info = JObject.Parse(json);

            targetNum = (int)info["targetNum"];

            // A string such as "100|300" marks tiers 100 and 300 as claimed without touching other
            // flags. An empty string instead sets every stored flag to false.
            if (info["rewardGetStatus"].ToString() != string.Empty)
            {
                string[] list = info["rewardGetStatus"].ToString().Split('|');
                for (int i = 0; i < list.Length; i++)
                {
                    rewardGetted[int.Parse(list[i])] = true;
                }
            }
            else
            {
                // Iterating over a copied key list avoids writing to the dictionary while walking
                // its Keys collection.
                foreach (int key in rewardGetted.Keys.ToList())
                {
                    rewardGetted[key] = false;
                }
            }
            //重新计算红点
            this.CheckRedDot();
        }

        //计算功能图标红点
        public override void CheckRedDot()
        {
            canShowRedDot = false;
            foreach (int itemId in this.GetItemListData().Keys)
            {
                // The loop continues after a match, so the result is true whenever any tier is
                // finish.
                if (GetTaskState(itemId) == RewardState.finish)
                {
                    canShowRedDot = true;
                }
            }
        }

        public void SetProgressData(string json)
        {
            this.SetUserData(json);
        }

        public string GetTimeString()
        {
            string startTimeSrcing = this.GetStartTime().ToString("M月d日");
            string endSrcing = this.GetEndTime().ToString("M月d日");
            return "活动日期：" + startTimeSrcing + " ~ " + endSrcing;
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
            // Ids that were never marked count as unclaimed instead of throwing.
            return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
        }

        public RewardState GetTaskState(int itemId)
        {
            if (GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            else
            {
                // Thresholds compare directly with the total. With targetNum 300, tier 300 is
                // finish and tier 301 is tasking, unless either is claimed.
                if (GetTargetNum() >= itemId)
                {
                    return RewardState.finish;
                }
                else
                {
                    return RewardState.tasking;
                }
            }
        }

        //和前置任务鱼种类
        public List<int> GetFishIdList()
        {
            return NeedFishIdList;
        }

        public Dictionary<int, string> GetItemListData()
        {
            return rewardMap;
        }

        //根据id获取某条任务数据
        public string GetItemData(int itemId)
        {
            return rewardMap[itemId];
        }

        //任务数
        public int GetRewardCount()
        {
            return rewardMap.Count;
        }

        //获取任务名
        public string GetTaskName(int itemId)
        {
            // Throws KeyNotFoundException for an id that SetData never stored, as GetItemData and
            // GetTaskRewardList also do.
            return desc[itemId];
        }

        //获取某条任务奖励数据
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
