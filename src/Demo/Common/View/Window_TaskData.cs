/*
 * Keeps daily-task state from server replies in static fields and reacts to each reply. The
 * big-chest config reply triggers the task-list request, and both the task list and progress
 * updates write into CurrentTask. CheckHasNew sets hasNew when any task's completeNum has reached
 * its requirNum. completeNum also carries markers: -1 for a claimed task, and -2 on every task
 * once the big chest is taken.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using System.Collections.Generic;
using Demo.Common.Network;

namespace Demo.Common.View
{
    public class Window_TaskData : MonoBehaviour
    {
        public static List<DailyTaskConfig> CurrentTask = new List<DailyTaskConfig>();
        public static List<CommonItemNum> DaBaoXiangConfig = new List<CommonItemNum>();
        public static bool hasNew = false;
        

        public static void setDaBaoXiangConfig(List<CommonItemNum> data)
        {
            DebugLog.Info("日常任务大宝箱配置返回");
            DaBaoXiangConfig = data;
            // The task list is requested only after the chest config arrives, so the two replies
            // come in that order.
            PackSender.Send_CMD_TASK_LIST_DAILY_REQ();
        }

        public static void setCurrentTask(List<DailyTaskConfig> data)
        {
            DebugLog.Info("日常任务列表返回");
            CurrentTask = data;

            CheckHasNew();
        }

        public static void setUpdateData(CommonItemNum data)
        {
            DebugLog.Info("日常任务进度更新:任务id->" + data.itemId + ",完成数量->" + data.itemNum);
            if(CurrentTask.Count > 0)
            {
                for(int i = 0; i < CurrentTask.Count; i++)
                {
                    if(CurrentTask[i].taskId == data.itemId)
                    {
                        // The first entry with a matching id is copied, changed and stored back at
                        // index i. An id with no match changes nothing.
                        DailyTaskConfig tmp = CurrentTask[i];
                        tmp.completeNum = (int)data.itemNum;
                        CurrentTask[i] = tmp;
                        break;
                    }
                }
                
            }
        }
        
        public static void setFinishOne(NewPlayerTaskReward data)
        {
            DebugLog.Info("日常任务完成:任务id->" + data.taskId + ",result->" + data.result + ",reason->" + data.reason);

            // Player info and bag contents are requested again for every reply, whether the claim
            // was accepted or refused.
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();

            if(CurrentTask.Count > 0)
            {
                MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
                
                for(int i = 0; i < CurrentTask.Count; i++)
                {
                    // A refused claim leaves the task as it was, so it can be claimed again.
                    if(data.result && CurrentTask[i].taskId == data.taskId)
                    {
                        DailyTaskConfig tmp = CurrentTask[i];
                        // A value of -1 marks the task as claimed. As long as requirNum is not
                        // negative, the task then no longer counts in CheckHasNew.
                        tmp.completeNum = -1;
                        CurrentTask[i] = tmp;
                        break;
                    }
                }
                CheckHasNew();


                // An open window is redrawn through show, which rebuilds its rows from the model.
                if(Window_Task.instance != null)
                {
                    Window_Task.show();
                }
            }
        }

        public static void setFinishAll(ResultResponse data)
        {
            DebugLog.Info("大宝箱领取完成完成:isSuccessed->" + data.isSuccessed + ",reason->" + data.reason);
            if(!data.isSuccessed)
            {
                MessageToast.Show("领取失败", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            Window_OpenGift.show(DaBaoXiangConfig,  "提示", "完成所有的每日任务奖励", 0, null, Window_OpenGift.titleType.congregation, "领 取");
            if(CurrentTask.Count > 0)
            {
                for (int i = 0; i < CurrentTask.Count; i++)
                {
                    DailyTaskConfig tmp = CurrentTask[i];
                    // A value of -2 marks every task once the big chest has been taken. The open
                    // window is then closed.
                    tmp.completeNum = -2;
                    CurrentTask[i] = tmp;
                }
                if (Window_Task.instance != null)
                {
                    Window_Task.GetOne().OnClose(null);
                }
            }
        }

        static void CheckHasNew()
        {
            bool result = false;
            // Any single task at or past its requirement sets hasNew, for example completeNum 5
            // with requirNum 5.
            for (int i = 0; i < CurrentTask.Count; i++)
            {
                if(CurrentTask[i].completeNum >= CurrentTask[i].requirNum)
                {
                    result = true;
                }
            }
            if(result)
            {
                hasNew = true;
            }
            else
            {
                hasNew = false;
            }
        }
    }
}
