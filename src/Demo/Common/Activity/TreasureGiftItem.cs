/*
 * Drives one row of the treasure-gift activity. SetData looks up the entry's name, rewards and
 * state in TreasureGiftModel and shows one of three widgets: not-reached label, submit button or
 * claimed mark. Submitting sends operation 1 for the entry. Clicking the not-reached label closes
 * the activity window and opens the bag through GamePandora. Unlike the total-recharge row, reward
 * counts are shown exactly as stored, with no per-item scaling.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Network;

namespace Demo.Common.Activity
{
    public class TreasureGiftItem : MonoBehaviour
    {
        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedLable;
        public GameObject TaskSubmit;
        public GameObject Geted;

        private int actId;
        private int itemId;

        /// <summary>
        /// Handlers are attached in Start, which Unity calls after the window's SetData on this
        /// freshly activated clone.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        public static GameObject instance = null;

        /// <summary>
        /// Waiting state: only the not-reached label is visible.
        /// </summary>
        public void showTasking()
        {
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
        }

        /// <summary>
        /// Reward reachable: only the submit button is visible.
        /// </summary>
        public void showFinish()
        {
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
            Geted.SetActive(false);
        }

        /// <summary>
        /// Claimed state hides both buttons and dims the "bg" child sprite to 0.7 alpha.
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
        /// Walks every slot. The first rewardListData.Count slots get icon, count and hover text,
        /// and the remaining slots are deactivated. Icon and description both come from the item
        /// table looked up by itemId.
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
                    itemNumLabel.text = rewardListData[i].itemNum.ToString();
                    RewardItems[i].GetComponent<ItemHover>().SetDesc(Demo.Common.Model.Items.getItemById(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// State is queried from the model and mapped to names "&lt;id&gt;y" for claimed, "0a" for
        /// finished and "0c&lt;id&gt;" otherwise, e.g. "0c7" for entry 7 still in progress.
        /// </summary>
        public void SetData(int aId, int itemId)
        {
            actId = aId;
            TreasureGiftModel model = TreasureGiftModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));
            SetRewardItems(model.GetTaskRewardList(itemId));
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
            // Sends the claim for this row; the row's display changes only when the window is
            // refreshed.
            RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 1, this.itemId.ToString());
        }

        void onClickChooseTask(GameObject go)
        {

            // 关闭活动窗
            Window_Activites.GetOne().Close();
            // 打开背包
            Demo.Lib.GamePandora.Open(Demo.Lib.GamePandora.OPTION_TYPE.open_bag);

        }
    }

}
