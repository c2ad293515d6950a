/*
 * Shows one row of the login-reward activity list. SetData stores the activity and item ids and
 * reads the row's name, rewards and reward state from LoginRewardModel. It then shows one of three
 * widgets: the unclaimed label, the submit button or the claimed mark. Start wires the click
 * handlers. A submit click sends a request built from the stored ids, so SetData must run before
 * it.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Common.Activity
{
    public class LoginRewardItem : MonoBehaviour {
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

        /// <summary>
        /// Used for the notGet state. It writes the label's fixed text, which showTasking leaves
        /// alone, and hides the other two widgets.
        /// </summary>
        public void showExpire()
        {
            UngetedLable.GetComponent<UILabel>().text = "未领取";
            UngetedLable.SetActive(true);

            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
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
            // Dims the row background. No other show method restores the alpha, so the dimming
            // stays if this row is later shown in another state.
            gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }

        public void SetTaskId(int itId){
            itemId = itId;
        }

        public void SetTasksName(string TasksName){
            taskName.GetComponent<UILabel>().text = TasksName;
        }

        /// <summary>
        /// Fills the slots in order and hides any slot that has no data. Rewards beyond the slot
        /// count are dropped. With 2 rewards and 4 slots, slots 0 and 1 are filled and slots 2 and
        /// 3 are hidden. Filled slots are not reactivated here.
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
            LoginRewardModel m = LoginRewardModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(m.GetTaskName(itemId));
            SetRewardItems(m.GetTaskRewardList(itemId));

            // Each state has its own naming scheme. For item 5, a claimed row becomes "5y", a
            // notGet row "5z" and any other state "0c5". Every finished row is named "0a".
            if(m.GetTaskState(itemId) == RewardState.getted)
            {
                showGeted();
                gameObject.name = itemId + "y";
            }
            else if(m.GetTaskState(itemId) == RewardState.finish)
            {
                showFinish();
                gameObject.name = "0a";
            }
            else if (m.GetTaskState(itemId) == RewardState.notGet)
            {
                showExpire();
                gameObject.name = itemId + "z";
            }
            else
            {
                showTasking();
                gameObject.name = "0c" + itemId;
            }
        }

        void OnSubmit(GameObject go)
        {
            // Sends the stored activity id, with the item id as a string payload.
            RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 1, itemId.ToString());
        }

        void onClickChooseTask(GameObject go)
        {
        }

    }
}
