/*
 * Drives one row of a task list. Setters fill in the name, reward sprite, reward count and
 * progress bar, and three show methods switch the row between in-progress, claimable and claimed
 * looks. Set the task id and type before the row is clicked, because the two click handlers bound
 * in Start read them at click time. The submit button sends a reward request for taskId, and the
 * other label jumps elsewhere depending on taskType.
 */
using System;
using UnityEngine;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.Common.View
{
    public class Window_TaskMeiRiItem : MonoBehaviour
    {
        public GameObject tasksNames;
        public GameObject[] RewardImgs;
        public GameObject TaskJinDuNum;
        public GameObject[] RewardNum;
        public GameObject UngetedLable;
        public GameObject TaskSubmit;
        public GameObject bg;
        public GameObject TaskJindu;

        private int taskType; //任务类型
        private int taskId; //任务ID

        #region Unity 触发函数

        void Start()
        {
            // Both handlers read taskId and taskType as they stand when clicked, so setters called
            // after Start still take effect.
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        #endregion

        #region 事件绑定

        public static GameObject instance = null;

        #endregion


        #region 显示任务状态

        /// <summary>
        /// 显示进行中
        /// </summary>
        public void showTasking()
        {
            bg.SetActive(true);
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
        }

        /// <summary>
        /// 显示完成未领取
        /// </summary>

        public void showFinish()
        {
            bg.SetActive(true);
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
        }

        /// <summary>
        /// 显示已领取
        /// </summary>
        public void showGeted()
        {
            UngetedLable.SetActive(false);
            // If the bg field refers to the child named "bg", the 0.7 alpha written below replaces
            // this 0.6.
            bg.GetComponent<UISprite>().alpha = 0.6f;
            TaskSubmit.SetActive(false);
            gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }
        #endregion
         
        #region 设置任务信息

        /// <summary>
        /// 设置任务ID
        /// </summary>

        public void SetTaskId(int TaskId)
        {
            taskId = TaskId;
        }

        /// <summary>
        /// 设置任务类型
        /// </summary>

        public void SetTaskType(int TaskType)
        {
            taskType = TaskType;
        }
        /// <summary>
        /// 设置任务 名称
        /// </summary>

        public void SetTasksName(string TasksName)
        {
            tasksNames.GetComponent<UILabel>().text = TasksName;
        }
        /// <summary>
        /// 设置 任务奖励图片
        /// </summary>

        public void SetRewardImgs(int ImgId)
        {
            for (int i = 0; i < RewardImgs.Length; i++)
            {
                // Every slot gets the same sprite, named by the decimal form of ImgId; for
                // example, 1001 gives "1001".
                RewardImgs[i].GetComponent<UISprite>().spriteName = ImgId.ToString();
            }
        }
        /// <summary>
        /// 设置任务奖励数量
        /// </summary>

        public void SetRewardNum(int Num)
        {
            for (int i = 0; i < RewardNum.Length; i++)
            {
                RewardNum[i].GetComponent<UILabel>().text = Num.ToString();
            }
        }
        /// <summary>
        /// 设置任务进度
        /// </summary>
        public void SetTaskJinDuNum(int Num,int AllNum)
        {
            // The fraction done scales a width of 548: Num 3 of AllNum 6 gives 0.5 and a width of
            // 274. An AllNum of 0 makes the ratio infinite or NaN, which Convert.ToInt32 rejects
            // with an OverflowException.
            float bfb = (float)Num / (float)AllNum;

            TaskJinDuNum.GetComponent<UILabel>().text = Num + "/" + AllNum;
            TaskJindu.transform.GetComponent<UISprite>().width = Convert.ToInt32(bfb * 548);
        }
    
        #endregion

        #region
        /// <summary>
        /// 提交任务
        /// </summary>
        private void OnSubmit(GameObject go)
        {
            // Sends only the stored id; the row does not change its own look here.
            PackSender.Send_CMD_TASK_REWARD_DAILY_REQ(taskId);
        }

        /// <summary>
        /// 点击对应的任务，跳到相应的地方
        /// </summary>
        /// <param name="go">Go.</param>
        private void onClickChooseTask(GameObject go)
        {
            SkipInterface();
        }

        /// <summary>
        /// 跳转实现代码
        /// </summary>
        private void SkipInterface()
        {
            // Types 6 and 8 close the task window before opening the hall controller's panel.
            // Every other type goes through FunctionMenu.onStartGame, including the default 0 when
            // SetTaskType was never called.
            if(taskType==6||taskType==8)
            {
                Window_Task.OnClose();
                HallController.GetOne().ShowJingJiChangPanel();
            }
            else
                FunctionMenu.onStartGame(null);

        }
        #endregion
    }
}
