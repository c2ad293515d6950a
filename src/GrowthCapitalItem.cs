/*
 * Drives one row of the growth-capital activity list. SetData reads the GrowthCapitalModel for the
 * activity and fills the name and reward slots. It then picks one of four looks from the task
 * state: claimed, claimable, expired, or a waiting look whose label and clickability depend on
 * isBuy. Both the claim button and the label call OnSubmit. OnSubmit claims when the package is
 * bought; otherwise it compares PCyuanbao with costYBNum and either sends operation 1 or shows a
 * prompt that can open the mall.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Activity;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

public class GrowthCapitalItem : MonoBehaviour
{
    public     GameObject taskName;
    public     GameObject[] RewardItems;
    public     GameObject UngetedLable;
    public     GameObject TaskSubmit;
    public     GameObject Geted;
    private    int actId;
    private    int itemId;

    void Start()
    {
        UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
        // The label only receives clicks while its BoxCollider is enabled, which ShowDaily does
        // only before purchase.
        UIEventListener.Get(UngetedLable).onClick = OnSubmit;
    }

    public void SetData(int aId, int itemId)
    {
        actId = aId;

        var model = GrowthCapitalModel.GetOne(actId);
        SetTaskId(itemId);
        SetTasksName(model.GetTaskName(itemId));
        SetRewardItems(model.GetTaskRewardList(itemId));
        // The name follows the state. Task 7 gives "7y" when claimed, "0a" when claimable, "7z"
        // when expired and "0c7" otherwise.
        if (model.GetTaskState(itemId) == RewardState.getted)
        {
            ShowGeted();
            this.gameObject.name = itemId + "y";
        }
        else if (model.GetTaskState(itemId) == RewardState.finish)
        {
            ShowFinish();
            this.gameObject.name = "0a";
        }
        else if (model.GetTaskState(itemId) == RewardState.notGet)
        {
            ShowExpire();
            this.gameObject.name = itemId + "z";
        }
        else
        {
            ShowDaily();
            this.gameObject.name = "0c" + itemId;
        }
    }

    public void SetRewardItems(List<CommonItemNum> rewardListData)
    {
        for (int i = 0; i < RewardItems.Length; ++i)
        {
            // Slots past the reward count are hidden. Slots within it get the item's icon, amount
            // and hover description.
            if (i < rewardListData.Count)
            {
                UISprite s = this.RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>();
                var spid= rewardListData[i];
                var item=         Items.getItemById(spid.itemId);
                s.spriteName = item.ImgID.ToString();

                UILabel l= this.RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>();
                var ll= rewardListData[i];
                l.text = ll.itemNum.ToString();
                RewardItems[i].GetComponent<ItemHover>().SetDesc(Items.getItemById(rewardListData[i].itemId).Description);
            }
            else
            {
                RewardItems[i].SetActive(false);
            }
        }
    }

    void OnSubmit(GameObject go)
    {
        // If already bought, sends operation 2 with the task id. If not, sends operation 1 only
        // when the PCyuanbao balance covers costYBNum. For example, a cost of 100 with 80 held
        // shows the prompt instead.
        if (GrowthCapitalModel.GetOne(actId).isBuy)
        {
            RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 2, itemId.ToString());
        }
        else
        {
            //先判断元宝是否足够
            if (UserInfo.PCyuanbao < GrowthCapitalModel.GetOne(actId).costYBNum)
            {
                // The confirm button opens the mall through OpenMall, and the return button has no
                // callback.
                MessageBox.Show("提示", "元宝不足是否立即获取?\n（1元=10元宝）", 3, "返回", null, null, "确定", OpenMall);
            }
            else
            {
                RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(actId, 1, itemId.ToString());
            }
        }
    }

    void OpenMall(GameObject button)
    {
        Window_Mall.show(20);
    }

    public void SetTaskId(int itId)
    {
        itemId = itId;
    }

    public void SetTasksName(string TasksName)
    {
        taskName.GetComponent<UILabel>().text = TasksName;
    }

    public void ShowExpire()
    {
        UngetedLable.GetComponent<UILabel>().text = "已过期";
        // Disabling the collider leaves the expired label visible but stops it from being clicked.
        UngetedLable.GetComponent<BoxCollider>().enabled = false;
        UngetedLable.SetActive(true);
        TaskSubmit.SetActive(false);
        Geted.SetActive(false);
        this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
    }

    public void ShowDaily()
    {
        // After purchase the row waits with a label that cannot be clicked. Before purchase the
        // same label reads "立即购买" (buy now) and stays clickable, routing to OnSubmit.
        if (GrowthCapitalModel.GetOne(actId).isBuy)
        {
            UngetedLable.GetComponent<UILabel>().text = "时间未到";
            UngetedLable.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            UngetedLable.GetComponent<UILabel>().text = "立即购买";
            UngetedLable.GetComponent<BoxCollider>().enabled = true;
        }

        UngetedLable.SetActive(true);
        TaskSubmit.SetActive(false);
        Geted.SetActive(false);
    }

    public void ShowFinish()
    {
        UngetedLable.SetActive(false);
        TaskSubmit.SetActive(true);
        Geted.SetActive(false);
    }

    public void ShowGeted()
    {
        Geted.SetActive(true);
        UngetedLable.SetActive(false);
        TaskSubmit.SetActive(false);
        this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
    }
}
