/*
 * Renders one purchasable pack in the time-limited gift bag activity. Unlike the recharge rows it
 * has only two states: bought, or available to buy. Clicking the buy label looks up the required
 * item and amount for this pack in TimeLimitedGiftBagModel and shows a confirmation box. Its
 * confirm button calls SendBuyItem, which sends operation 1 with the pack id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Activity;
using Demo.Common.Network;
public class TimeLimitedGiftBagItem : MonoBehaviour
{
    public GameObject taskName;
    public GameObject[] RewardItems;
    public GameObject UngetedLable;
    public GameObject Geted;

    /// <summary>
    /// actId and prizeId stay 0 until SetData runs; the click handler reads both.
    /// </summary>
    private int actId = 0;
    private int prizeId = 0;

    void Start()
    {
        UIEventListener.Get(UngetedLable).onClick = OnSubmit;
    }
	
    /// <summary>
    /// Any state other than getted is shown as buyable, so a finished-but-unbought pack looks the
    /// same as an untouched one.
    /// </summary>
    public void SetData(int aId, int itemId)
    {
        actId = aId;
        TimeLimitedGiftBagModel model = TimeLimitedGiftBagModel.GetOne(actId);
        SetTaskId(itemId);
        SetTasksName(model.GetTaskName(itemId));
        SetRewardItems(model.GetTaskRewardList(itemId));
        if (model.GetTaskState(itemId) == Demo.Common.Activity.RewardState.getted)
        {
            ShowGeted();
            name = itemId + "y";
        }
        else
        {
            ShowDaily();
            name = "0c" + itemId;
        }
    }

    /// <summary>
    /// Slots past the reward count are hidden; rewards past the slot count are dropped from view.
    /// </summary>
    public void SetRewardItems(List<CommonItemNum> rewardListData)
    {
        for (int i = 0; i < RewardItems.Length; i++)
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
                this.RewardItems[i].SetActive(false);
            }
        }
    }

    void OnSubmit(GameObject go)
    {
        // Price details are read at click time, so they reflect the model as it is when the box
        // opens.
        int itemid = TimeLimitedGiftBagModel.GetOne(actId).GetItemrequirItem(prizeId);
        // The prompt text is built from the required amount followed by the item's name. The
        // confirm button is bound to SendBuyItem, and the return button has no handler.
        Demo.Common.View.MessageBox.Show("提示", "确定要花费" + TimeLimitedGiftBagModel.GetOne(actId).GetItemrequirNum(prizeId) + Demo.Common.Model.Items.getItemNameById(itemid) + "购买该礼包?", 3, "返回", null, null, "确认", SendBuyItem, null);
    }

    public void SendBuyItem(GameObject button)
    {
        // Operation 1 with the pack id as text is the purchase request.
        RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 1, prizeId.ToString());
    }

    public void OpenMall(GameObject button)
    {
        Demo.Common.View.Window_Mall.show(20);
    }

    public void SetTaskId(int itId)
    {
        prizeId = itId;
    }

    public void SetTasksName(string TasksName)
    {
        taskName.GetComponent<UILabel>().text = TasksName;
    }

    public void ShowDaily()
    {
        UngetedLable.SetActive(true);
        Geted.SetActive(false);
    }

    /// <summary>
    /// Marks the pack bought, hides the buy label and dims the background sprite to 0.7 alpha.
    /// </summary>
    public void ShowGeted()
    {
        Geted.SetActive(true);
        UngetedLable.SetActive(false);
        this.gameObject.transform.Find("bg").GetComponent <UISprite>().alpha = 0.7f;
    }
}
