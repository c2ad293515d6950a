/*
 * Drives one row of the kill-fish activity task list. SetData looks up the KillFishModel for the
 * activity id and stores the task id. It then fills the name label and reward slots and switches
 * the row to one of three mutually exclusive looks: claimed, ready to claim or in progress. It
 * also renames the GameObject to match. Start wires the two buttons: the claim button sends a
 * user-operation request for the stored activity and task ids, while the in-progress label closes
 * the activities window and opens a hall panel.
 */
using Demo.Common.Network;
using Demo.Common.Activity;
using Demo.Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Demo.Common.Activity
{
    public class KillFishTaskItem : MonoBehaviour
    {

        public    GameObject taskName;
        public    GameObject[] RewardItems;
        public    GameObject UngetedLable;
        public    GameObject TaskSubmit;
        public    GameObject Geted;
        private   int actId;
        private   int itemId;
        public    static GameObject instance = null;

        void Start()
        {
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        public void showTasking()
        {
            UngetedLable .SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
        }

        public void showFinish()
        {
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
            Geted.SetActive(false);
        }

        public void showGeted()
        {
            Geted.SetActive(true);
            UngetedLable.SetActive(false);
            TaskSubmit.SetActive(false);
            // Claimed rows dim the child named "bg", so the row must have that child with a
            // UISprite on it.
            this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }

        public void SetTaskId(int itId)
        {
            itemId = itId;
        }

        public void SetTasksName(string TasksName)
        {
            taskName.GetComponent<UILabel>().text = TasksName;
        }

        public void SetRewardItems(List<CommonItemNum> rewardListData)
        {
            // Slot i shows reward i. With 3 slots and 2 rewards, slots 0 and 1 are filled and slot
            // 2 is hidden. Hidden slots are not switched back on here.
            for (int i = 0; i < RewardItems.Length; ++i)
            {
                if (i < rewardListData.Count)
                {
                    UISprite s= this.RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>();
                    var spes= rewardListData[i];
                    var per = Demo.Common.Model.Items.getItemById(spes.itemId);
                    s.spriteName = per.ImgID.ToString();

                    UILabel l= this.RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>();
                    var spess= rewardListData[i];
                    l.text = spess.itemNum.ToString();
                    RewardItems[i].GetComponent<ItemHover>().SetDesc(Demo.Common.Model.Items.getItemById(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The itemId parameter hides the field of the same name, so the field is set through
        /// SetTaskId.
        /// </summary>
        public void SetData(int aId, int itemId)
        {
            actId = aId;

            KillFishModel model = KillFishModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));
            SetRewardItems(model.GetTaskRewardList(itemId));
            // The object name encodes the state. For task 30, claimed gives "30y", ready gives
            // "0a" and any other state gives "0c30".
            if (model.GetTaskState(itemId) == RewardState.getted)
            {
                showGeted();
                this.gameObject.name = itemId + "y";
            }
            else if (model.GetTaskState(itemId) == RewardState.finish)
            {
                showFinish();
                this.gameObject.name = "0a";
            }
            else
            {
                showTasking();
                this.gameObject.name = "0c" + itemId;                
            }
        }

        void OnSubmit(GameObject go)
        {
            // Sends operation type 1 with the task id as text. actId and itemId come from the last
            // SetData call.
            RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 1, itemId.ToString());
        }

        private void onClickChooseTask(GameObject go)
        {
            Window_Activites.GetOne().Close();
            Common.View.HallController.GetOne().ShowJingDianPanel();
        }
    }
}
