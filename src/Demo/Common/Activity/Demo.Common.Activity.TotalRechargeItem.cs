/*
 * Fills one row of the total-recharge activity and reacts to its buttons. SetData pulls the task
 * name, reward list and state for the given entry from TotalRechargeModel. It then shows exactly
 * one of three widgets: the not-yet-reached label, the submit button or the claimed mark. Clicking
 * submit sends an activity operation request with the entry id. Clicking the not-reached label
 * closes the activity window and opens the mall.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Network;

namespace Demo.Common.Activity
{
    public class TotalRechargeItem : MonoBehaviour
    {
        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedLable;
        public GameObject TaskSubmit;
        public GameObject Geted;

        /// <summary>
        /// actId is the activity id and itemId the row's entry key, both stored by SetData for the
        /// click handlers.
        /// </summary>
        private int actId;
        private int itemId;

        /// <summary>
        /// Start runs after SetData has already been called by the window, so handlers are wired
        /// late but before any click.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }
        public static GameObject instance = null;

        public void showTasking()
        {
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
        }

        public void showFinish()
        {
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
            Geted.SetActive(false);
        }

        /// <summary>
        /// Dims the row background to 70% alpha. Nothing here restores it, and the windows rebuild
        /// rows rather than reuse them.
        /// </summary>
        public void showGeted()
        {
            Geted.SetActive(true);
            UngetedLable.SetActive(false);
            TaskSubmit.SetActive(false);
            this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }
        public void SetTaskId(int itId)
        {
            this.itemId = itId;
        }

        public void SetTasksName(string TasksName)
        {
            taskName.GetComponent<UILabel>().text = TasksName;
        }

        /// <summary>
        /// Fills reward slots in order. Slots beyond the reward count are hidden, and rewards
        /// beyond the slot count are not shown. For example, 2 rewards and 4 slots fill slots 0–1
        /// and hide 2–3.
        /// </summary>
        public void SetRewardItems(System.Collections.Generic.List<CommonItemNum> rewardListData)
        {
            int nums = Math.Min(rewardListData.Count, this.RewardItems.Length);
            for (int i = 0; i < this.RewardItems.Length; i++)
            {
                if (i < rewardListData.Count)
                {
                    UISprite itemIconUISprite = this.RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>();
                    itemIconUISprite.spriteName = Demo.Common.Model.Items.getItemById(rewardListData[i].itemId).ImgID.ToString();

                    UILabel itemNumLabel = this.RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>();
                    long num = 0;
					
					// For the five listed item ids, the shown amount is the stored count divided
					// by 24 with integer division, so 50 shows as 2. Every other item shows its
					// stored count.
					if((rewardListData[i].itemId == 84 ||rewardListData[i].itemId == 88 ||rewardListData[i].itemId == 87 ||rewardListData[i].itemId == 86 ||rewardListData[i].itemId == 85)) 
							num = rewardListData[i].itemNum/24;
						else  
							num = rewardListData[i].itemNum;

                    itemNumLabel.text = num.ToString();

                    RewardItems[i].GetComponent<ItemHover>().SetDesc(Demo.Common.Model.Items.getItemById(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        public void SetData(int aId, int itemId)
        {
            actId = aId;
            TotalRechargeModel model = TotalRechargeModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));
            SetRewardItems(model.GetTaskRewardList(itemId));
            // The row is renamed by state. A claimed entry 12 becomes "12y", a finished one "0a",
            // and any other "0c12". This replaces the count-based name the window gave it.
            if (model.GetTaskState(itemId) == RewardState.getted)
            {
                showGeted();
                name = itemId + "y";
            }
            else if (model.GetTaskState(itemId) == RewardState.finish)
            {
                showFinish();
                name = "0a";
            }
            else
            {
                showTasking();
                name = "0c" + itemId;
            }
        }

        void OnSubmit(GameObject go)
        {
            // Operation 1 with the entry id as text is the claim request for this row.
            RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 1, this.itemId.ToString());
        }

        void onClickChooseTask(GameObject go)
        {


            // 关闭活动窗
            Window_Activites.GetOne().Close();

            

            // 开启商店
            Demo.Common.View.Window_Mall.show(20);
			

        }
    }

}
