/*
 * Shows one daily-task row. SetData pulls the name, progress, reward items, activity points, type
 * and state for a task id from TaskModel. It then switches among three button layouts: in
 * progress, ready to submit, and claimed. The submit button sends a claim for the stored task id.
 * The other button closes the task window and jumps to the feature chosen by the stored task type.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using System.Collections.Generic;

namespace Demo.Common.View
{
    public class Window_TaskItem : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject taskNames;            //任务标签
        public GameObject[] RewardItemList;     //奖品信息 道具 
        public GameObject RewardHuoYue;          //活跃道具
        public UILabel TaskJinDuNum;            //任务进度
        public UISprite TaskJindu;              
        public GameObject UngetedLable;         //领取按钮
        public GameObject TaskSubmit;           //提交之后
        public GameObject Geted;                //领取之后       

        /// <summary>
        /// Set by SetData, this picks the destination in SkipInterface.
        /// </summary>
        private int taskType;

        private int _taskId;
        
        void Start()
        {
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        // 任务未完成状态
        public void showTasking()
        {
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
        }

        // 任务已完成状态
        public void showFinish()
        {
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
            Geted.SetActive(false);
        }

        // 任务已经领取状态
        public void showGeted()
        {
            Geted.SetActive(true);
            UngetedLable.SetActive(false);
            TaskSubmit.SetActive(false);
            // Only this state changes the background alpha. showTasking and showFinish leave it as
            // it is.
            transform.Find("bg").GetComponent<UISprite>().alpha = .7f;
        }

        public void SetTaskId(int TaskId)
        {
            _taskId = TaskId;
        }

        // 设置任务类型
        public void SetTaskType(int TaskType)
        {
            taskType = TaskType;
        }

        // 任务标签
        public void SetTasksName(string TasksName)
        {
            taskNames.GetComponent<UILabel>().text = TasksName;
        }

        // 设置奖品信息
        public void SetRewardItems(List<CommonItemNum> rewardListData)
        {
            // Slots beyond the reward count are hidden, and this method never shows a slot again.
            for (int i = 0;i<RewardItemList.Length;i++)
            {
                if(i < rewardListData.Count)
                {
                    RewardItemList[i].transform.Find("itemIcon").GetComponent<UISprite>().spriteName = Items.getItemById(rewardListData[i].itemId).ImgID.ToString();
                    RewardItemList[i].transform.Find("itemNum").GetComponent<UILabel>().text = rewardListData[i].itemNum.ToString();
                }
                else
                {
                    RewardItemList[i].SetActive(false);
                }
            }
        }

        // 奖励活跃数
        public void SetRewardHuoYue(int huoyueNum)
        {
            RewardHuoYue.transform.Find("itemNum").GetComponent<UILabel>().text = huoyueNum.ToString();
        }

        //任务完成进度 
        public void SetTaskJinDuNum(int Num,int AllNum)
        {
            // A total of -1 becomes the current count, so 3 with -1 shows "3/3" and a full bar. A
            // total of 0 also counts as full, which avoids dividing by zero. Otherwise 2 of 4
            // gives 225 of the 450 pixels.
            if (AllNum == -1)
            {
                AllNum = Num;
            }
            float rate = AllNum == 0 ? 1f : (float)Num / (float)AllNum;
            TaskJinDuNum.GetComponent<UILabel>().text = Num + "/"+ AllNum;
            TaskJindu.transform.GetComponent<UISprite>().width = System.Convert.ToInt32(rate * 450);
        }

        // 设置任务数据
        public void SetData(int taskId)
        {
            SetTaskId(taskId);
            
            SetTasksName(TaskModel.Instance.GetTaskName(taskId));
            SetTaskJinDuNum(TaskModel.Instance.GetTaskCompleteNum(taskId), TaskModel.Instance.GetTaskRequirNum(taskId));
            SetRewardItems(TaskModel.Instance.GetTaskRewardList(taskId));
            SetRewardHuoYue(TaskModel.Instance.GetTaskRewardHuoYue(taskId));
            SetTaskType(TaskModel.Instance.GetTaskTypeById(taskId));
            // The claimed state is checked before the finished state, and anything else falls back
            // to in progress.
            if(TaskModel.Instance.GetTaskState(taskId) == TaskState.getted)
            {
                GetComponent<Window_TaskItem>().gameObject.name = "zzzzz";
                showGeted();
                return;
            }
            if (TaskModel.Instance.GetTaskState(taskId) == TaskState.finish)
            {
                GetComponent<Window_TaskItem>().gameObject.name = "aaaaaa";
                showFinish();
                return;
            }
            GetComponent<Window_TaskItem>().gameObject.name = "cccc";
            showTasking();
        }

        private void OnSubmit(GameObject go)
        {
            // send 领取任务奖励
            PackSender.Send_CMD_DAILYTASK_GETREWARD_REQ(_taskId);
        }

        private void onClickChooseTask(GameObject go)
        {
            SkipInterface();
        }

        private void SkipInterface()
        {
            // The task window is closed before the jump, so the target panel opens on its own.
            Demo.Common.View.Window_Task.OnClose();
            // Types 3 and 7 both start a game through FunctionMenu. Types outside 1 to 8 only
            // close the window.
            if (taskType == 1)
            {
                Window_Mall.show(20);//商城
            }
            else if (taskType == 2)
            {
                HallController.GetOne().ShowDaJiangPanel();//大厅//大奖赛
            }
            else if (taskType == 3)
            {
                FunctionMenu.onStartGame(null);//大厅//主公闯关
            }
            else if (taskType == 4)
            {
                HallController.GetOne().ShowJingDianPanel();//大厅 //经典
            }
            else if (taskType == 5)
            {
                HallController.GetOne().ShowSmallGamePanel();//大厅 //小游戏
            }
            else if (taskType == 6)
            {
                Window_SignInPanel.Show();//签到
            }
            else if (taskType == 7)
            {
                FunctionMenu.onStartGame(null);//大厅//斗破乾坤
            }
            else if (taskType == 8)
            {
                HallController.GetOne().ShowJingJiChangPanel(); //竞技场
            }

        }
    }
}
