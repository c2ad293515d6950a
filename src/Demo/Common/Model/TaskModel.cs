using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Model
{
    /// <summary>
    /// Daily tasks and activity boxes. Filled by CMD_DAILYTASK_LIST_REP (tasks) and
    /// CMD_DAILYTASK_HUOYUE_LIST_REP (boxes). A task whose requirNum is -1 is claimed; a box is
    /// identified by its huoyueType and requirNum (its id).
    /// </summary>
    class TaskModel : Singleton<TaskModel>
    {
        public List<DailyTaskConfigList> rawDailyTaskConfigList = new List<DailyTaskConfigList>();
        public List<DailyTaskHuoyueConfig> rawDailyTaskActiveConfigList = new List<DailyTaskHuoyueConfig>();

        /// <summary>
        /// Current daily / weekly activity points
        /// </summary>
        public int CurrentDailyActive;
        public int CurrentWeeklyActive;

        const int DAILY = 1;

        /// <summary>
        /// Task id -> its position in the list
        /// </summary>
        Dictionary<int, int> taskIndex = new Dictionary<int, int>();

        #region -- Tasks --

        /// <summary>
        /// Rebuilds the id index from rawDailyTaskConfigList; a repeated id keeps the last entry.
        /// </summary>
        public void SetTaskConfigData()
        {
            taskIndex.Clear();
            for (int i = 0; i < rawDailyTaskConfigList.Count; i++)
            {
                taskIndex[rawDailyTaskConfigList[i].taskId] = i;
            }
        }

        public int GetTaskConfigListCount()
        {
            return rawDailyTaskConfigList.Count;
        }

        public int GetTaskIdByIndex(int index)
        {
            if (index < 0 || index >= rawDailyTaskConfigList.Count)
            {
                return 0;
            }
            return rawDailyTaskConfigList[index].taskId;
        }

        DailyTaskConfigList GetTask(int taskId)
        {
            int index;
            if (taskIndex.TryGetValue(taskId, out index))
            {
                return rawDailyTaskConfigList[index];
            }
            return new DailyTaskConfigList();
        }

        public string GetTaskName(int taskId)
        {
            return GetTask(taskId).taskName;
        }

        public int GetTaskCompleteNum(int taskId)
        {
            return GetTask(taskId).completeNum;
        }

        public int GetTaskRequirNum(int taskId)
        {
            return GetTask(taskId).requirNum;
        }

        public List<CommonItemNum> GetTaskRewardList(int taskId)
        {
            string reward = GetTask(taskId).reward;
            if (string.IsNullOrEmpty(reward))
            {
                return new List<CommonItemNum>();
            }
            return ArrayUtil.GetItemList(reward);
        }

        public int GetTaskRewardHuoYue(int taskId)
        {
            return GetTask(taskId).huoyueNum;
        }

        public int GetTaskTypeById(int taskId)
        {
            return GetTask(taskId).taskType;
        }

        /// <summary>
        /// requirNum -1 = claimed; completeNum at or over requirNum = claimable; otherwise running.
        /// </summary>
        public TaskState GetTaskState(int taskId)
        {
            DailyTaskConfigList task = GetTask(taskId);
            if (task.requirNum == -1)
            {
                return TaskState.getted;
            }
            if (task.requirNum > 0 && task.completeNum >= task.requirNum)
            {
                return TaskState.finish;
            }
            return TaskState.tasking;
        }

        /// <summary>
        /// Task progress push: stores the new completeNum of the task.
        /// </summary>
        public void OnDailyTaskNewComplete(DailyTaskNewComplete data)
        {
            int index;
            if (taskIndex.TryGetValue(data.taskId, out index))
            {
                DailyTaskConfigList task = rawDailyTaskConfigList[index];
                task.completeNum = data.completeNum;
                rawDailyTaskConfigList[index] = task;
            }
        }

        /// <summary>
        /// Task reward claimed: marks the task claimed and adds its activity points to the daily
        /// and the weekly count.
        /// </summary>
        public void OnDailyTaskGetReward(DailyTaskGetRewardRep data)
        {
            int index;
            if (taskIndex.TryGetValue(data.taskId, out index))
            {
                DailyTaskConfigList task = rawDailyTaskConfigList[index];
                if (task.requirNum != -1)
                {
                    CurrentDailyActive += task.huoyueNum;
                    CurrentWeeklyActive += task.huoyueNum;
                }
                // -1 marks a claimed task; the row then shows completeNum/completeNum.
                task.requirNum = -1;
                rawDailyTaskConfigList[index] = task;
            }
        }

        #endregion

        #region -- Activity boxes --

        /// <summary>
        /// Takes the current daily and weekly points from the first box of each type.
        /// </summary>
        public void SetActiveConfigData()
        {
            bool dailySet = false;
            bool weeklySet = false;
            for (int i = 0; i < rawDailyTaskActiveConfigList.Count; i++)
            {
                DailyTaskHuoyueConfig config = rawDailyTaskActiveConfigList[i];
                if (config.huoyueType == DAILY)
                {
                    if (!dailySet)
                    {
                        CurrentDailyActive = config.curNum;
                        dailySet = true;
                    }
                }
                else if (!weeklySet)
                {
                    CurrentWeeklyActive = config.curNum;
                    weeklySet = true;
                }
            }
        }

        /// <summary>
        /// The box id is the box's requirNum; 0 when there is no box at index.
        /// </summary>
        public int GetActiveIdByIndex(int index)
        {
            if (index < 0 || index >= rawDailyTaskActiveConfigList.Count)
            {
                return 0;
            }
            return rawDailyTaskActiveConfigList[index].requirNum;
        }

        int GetActiveIndexById(int boxId)
        {
            for (int i = 0; i < rawDailyTaskActiveConfigList.Count; i++)
            {
                if (rawDailyTaskActiveConfigList[i].requirNum == boxId)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns an empty config (no reward) for an unknown id.
        /// </summary>
        public DailyTaskHuoyueConfig GetActiveConfigById(int boxId)
        {
            int index = GetActiveIndexById(boxId);
            if (index < 0)
            {
                DailyTaskHuoyueConfig none = new DailyTaskHuoyueConfig();
                none.reward = string.Empty;
                return none;
            }
            return rawDailyTaskActiveConfigList[index];
        }

        public int GetBoxActiveType(int boxId)
        {
            return GetActiveConfigById(boxId).huoyueType;
        }

        /// <summary>
        /// A box can be claimed when it is not claimed yet and the points of its type reach its
        /// requirement.
        /// </summary>
        public bool boxCanReward(int boxId)
        {
            int index = GetActiveIndexById(boxId);
            if (index < 0)
            {
                return false;
            }
            DailyTaskHuoyueConfig config = rawDailyTaskActiveConfigList[index];
            int current = config.huoyueType == DAILY ? CurrentDailyActive : CurrentWeeklyActive;
            return !config.alreadyGet && current >= config.requirNum;
        }

        /// <summary>
        /// Box reward claimed: marks the box of that type and id claimed.
        /// </summary>
        public void OnWeeklyActiveGetReward(DailyTaskGetHuoyueReward data)
        {
            for (int i = 0; i < rawDailyTaskActiveConfigList.Count; i++)
            {
                DailyTaskHuoyueConfig config = rawDailyTaskActiveConfigList[i];
                if (config.huoyueType == data.huoyueType && config.requirNum == data.huoyueduNum)
                {
                    config.alreadyGet = true;
                    rawDailyTaskActiveConfigList[i] = config;
                    break;
                }
            }
        }

        public int GetDailyActiveNum()
        {
            return CurrentDailyActive;
        }

        public int GetWeeklyActiveNum()
        {
            return CurrentWeeklyActive;
        }

        /// <summary>
        /// Daily points as a fraction of the largest daily box requirement, 0 with no daily box.
        /// </summary>
        public float GetDailyActiveProgress()
        {
            int max = 0;
            for (int i = 0; i < rawDailyTaskActiveConfigList.Count; i++)
            {
                if (rawDailyTaskActiveConfigList[i].huoyueType == DAILY && rawDailyTaskActiveConfigList[i].requirNum > max)
                {
                    max = rawDailyTaskActiveConfigList[i].requirNum;
                }
            }
            if (max <= 0)
            {
                return 0f;
            }
            return (float)CurrentDailyActive / max;
        }

        #endregion

        /// <summary>
        /// The window opens only once both lists have arrived; until then the hall asks for them.
        /// </summary>
        public bool CanClickButton()
        {
            return rawDailyTaskConfigList.Count > 0 && rawDailyTaskActiveConfigList.Count > 0;
        }

        /// <summary>
        /// Red dot when a task or a box can be claimed.
        /// </summary>
        public bool showRedDot()
        {
            for (int i = 0; i < rawDailyTaskConfigList.Count; i++)
            {
                if (GetTaskState(rawDailyTaskConfigList[i].taskId) == TaskState.finish)
                {
                    return true;
                }
            }
            for (int i = 0; i < rawDailyTaskActiveConfigList.Count; i++)
            {
                if (boxCanReward(rawDailyTaskActiveConfigList[i].requirNum))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
