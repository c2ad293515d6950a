/*
 * Shows one row of the rush activity list, filled from RushDaJiangModel for the ids given to
 * SetData. Depending on the item's reward state, the row shows the claimed mark, the submit button
 * or the unclaimed label. A submit click sends an activity operation request with the stored ids.
 * A click on the unclaimed label leaves the activity window for the hall's DaJiang panel.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Common.Activity
{
    public class RushItem : MonoBehaviour {
        public static GameObject instance = null;
        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedLable;
        public GameObject TaskSubmit;
        public GameObject Geted;
        int actId;
        int itemId;

        void Start(){
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        public void showTasking(){
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
        }

        public void showFinish(){
            TaskSubmit.SetActive(true);
            
            UngetedLable.SetActive(false);
            Geted.SetActive(false);
        }

        public void showGeted(){
            Geted.SetActive(true);
            UngetedLable.SetActive(false);
            TaskSubmit.SetActive(false);
            // Dims the background to 0.7 alpha. The other show methods do not reset it.
            gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }

        public void SetTaskId(int itId){
            itemId = itId;
        }

        public void SetTasksName(string TasksName){
            taskName.GetComponent<UILabel>().text = TasksName;
        }

        /// <summary>
        /// Slots past the reward count are hidden, and rewards past the slot count are dropped.
        /// With 3 rewards and 5 slots, slots 0 to 2 are filled and slots 3 and 4 are hidden.
        /// </summary>
        public void SetRewardItems(List<CommonItemNum> rewardListData){
            int n = Mathf.Min(rewardListData.Count,RewardItems.Length);
            for(int i = 0; i < RewardItems.Length; i++){
                if(i < rewardListData.Count){
                    RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>().spriteName = Items.getItemById(rewardListData[i].itemId).ImgID.ToString();
                    RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>().text = rewardListData[i].itemNum.ToString();
                    RewardItems[i].GetComponent<ItemHover>().SetDesc(Items.getItemById(rewardListData[i].itemId).Description);
                }else{
                    RewardItems[i].SetActive(false);
                }
            }
        }

        public void SetData(int aId,int itemId){
            actId = aId;
            RushDaJiangModel m = RushDaJiangModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(m.GetTaskName(itemId));
            SetRewardItems(m.GetTaskRewardList(itemId));

            // Only getted and finish get their own view. Every other state, notGet included, falls
            // through to the in-progress view. For item 7 the names are "7y", "0a" or "0c7".
            if(m.GetTaskState(itemId) == RewardState.getted){
                showGeted();
                gameObject.name = itemId + "y";
            }else if(m.GetTaskState(itemId) == RewardState.finish){
                showFinish();
                gameObject.name = "0a";
            }else{
                showTasking();
                gameObject.name = "0c"+itemId;
            }
        }

        void OnSubmit(GameObject go)
        {
            RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 1, itemId.ToString());
        }

        /// <summary>
        /// Does nothing unless a HallController exists. If one does, it closes the activities
        /// window before opening the DaJiang panel.
        /// </summary>
        void onClickChooseTask(GameObject go){
            if (HallController.GetOne() != null)
            {
                Window_Activites.GetOne().Close();
                HallController.GetOne().ShowDaJiangPanel();
            }
        }

    }
}
