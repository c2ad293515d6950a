/*
 * Holds one cumulative-target activity: the reward tiers from its config and the player's progress
 * toward them. SetData parses the detail config as a JSON array and indexes each tier's reward
 * list and description by its requirNum, which also serves as the task id. SetUserData, or
 * SetProgressData, stores the reached total and the claimed tiers and then recomputes the red dot.
 * GetTaskState compares the total with each tier to give that tier its state.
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
    public class TotalRechargeModel : ActivityBaseModel
    {
        const ActivitiesType type = ActivitiesType.TotalRecharge;

        int targetNum;//累计

        JObject config = new JObject();//活动配置

        private List<int> NeedFishIdList = new List<int>();

        Dictionary<int, string> rewardMap = new Dictionary<int, string>();

        Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();//已经领取或过期

        Dictionary<int, string> desc = new Dictionary<int, string>();

        public TotalRechargeModel()
        {

        }

        public static TotalRechargeModel GetOne(int id)
        {
            // Throws if the id is absent from the shared activityModelMap, and the cast fails if
            // that id holds another model type.
            return (TotalRechargeModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        //设置活动配置数据
        public override void SetData()
        {
            detailConfig = GetDetailConfig();

            // Entries that share a requirNum overwrite earlier ones. The maps are never cleared,
            // so calling SetData again merges into them.
            var array = JArray.Parse(detailConfig);

            foreach (JObject config in array)
            {
                rewardMap[int.Parse(config["requirNum"].ToString())] = config["rewardList"].ToString();
                desc[int.Parse(config["requirNum"].ToString())] = config["description"].ToString();
            }
        }

        //设置用户数据
        public void SetUserData(string json)
        {
            var info = JObject.Parse(json);

            // rewardGetStatus holds claimed tier ids joined by '|'. A non-empty value only marks
            // the listed ids true and leaves other flags as they were. An empty value resets every
            // known flag to false.
            targetNum = (int)info["targetNum"];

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
                // The keys are copied to a list so the dictionary is not written while its own key
                // collection is being enumerated.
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
                // The dot shows when at least one tier is reached but not yet claimed.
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
            // Formats month and day without leading zeros, followed by the Chinese characters for
            // month and day.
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
                // Example: targetNum is 500, the tiers are 100, 500 and 1000, and 100 is claimed.
                // Tier 100 is getted, tier 500 is finish because 500 >= 500, and tier 1000 is
                // tasking.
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
            // An unknown id throws KeyNotFoundException here, and also in GetItemData and
            // GetTaskRewardList.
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
