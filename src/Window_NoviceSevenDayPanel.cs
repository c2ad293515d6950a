/*
 * A seven-day novice task panel. setData caches the task list in a static field, derives isOpen
 * and hasNew from it, and re-renders the panel if it is already open. Show creates the panel once,
 * then either sends the task config request or, with Refresh false, renders the cached list
 * through setSevenDayData. That method clones a hidden row template for each task and places and
 * styles each row around the current registration day. Closing clears the static instance and the
 * DragonBall_Old.isPushing flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;

//每日任务
public class Window_NoviceSevenDayPanel : MonoBehaviour
{
    public GameObject close;                        //关闭
    public GameObject dayTaskItem;                           //Item
    public static GameObject instance = null;
    /// <summary>
    /// This field is shared by every static method and stays null until setData first runs.
    /// </summary>
    private static List<Task7days> configs;         //新手%d天 7天任务数据
    public static bool isOpen;
    public static bool hasNew;
    private List<GameObject> ItemList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(close).onClick = onCloseBtn;
    }
    public static Window_NoviceSevenDayPanel GetOne()
    {
        if (instance != null)
        {
            return instance.GetComponent<Window_NoviceSevenDayPanel>();
        }
        return null;
    }
    public static  void setData(List<Task7days> data)
    {
        configs = data;
        if (configs.Count > 0)
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
        }
        checkNew();
        if (instance != null)
        {
            // Refresh is false, so the cached list is drawn without another server request.
            Show(false);
        }
    }
    public static void Show(bool Refresh = true)
    {
        if (instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_NoviceSevenDay, string.Empty) as GameObject;

            instance = Instantiate(res) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            // The template's grandparent panel gets its own depth from a second PanelDepth call,
            // along with the same sortingOrder.
            GetOne().dayTaskItem.transform.parent.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().dayTaskItem.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;
        }
        if (Refresh)
        {
            PackSender.Send_CMD_TASK_7DAYS_CONFIG_REQ();
        }
        else
        {
            GetOne().setSevenDayData(configs);
        }
    }

    public void setSevenDayData(List<Task7days> data)
    {
        // Rows from an earlier render are destroyed first, so repeated renders do not stack
        // duplicates.
        for (int i = 0; i < GetOne().ItemList.Count; i++)
        {
            Destroy(GetOne().ItemList[i]);
        }
        ItemList.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            GameObject temp = Instantiate(dayTaskItem);
            temp.transform.parent = dayTaskItem.transform.parent;
            temp.transform.localScale = Vector3.one;
            temp.transform.localEulerAngles = Vector3.zero;
            temp.SetActive(true);
            ItemList.Add(temp);
            temp.GetComponent<Window_NoviceTaskItem>().SetTaskId(data[i].days);
            temp.GetComponent<Window_NoviceTaskItem>().SetTaskType(data[i].taskType);
            temp.GetComponent<Window_NoviceTaskItem>().SetTaskDescription(data[i].description);
            // Progress is capped for display. completeNum 7 with requirNum 5 shows 5/5, and a
            // negative completeNum such as -1 with requirNum 5 also shows 5/5.
            int currentNum = (data[i].completeNum > data[i].requirNum || data[i].completeNum < 0) ? data[i].requirNum : data[i].completeNum;
            temp.GetComponent<Window_NoviceTaskItem>().SetTaskJinDuNum(currentNum, data[i].requirNum);
            temp.GetComponent<Window_NoviceTaskItem>().SetCurrentDay(data[i].daysFromReg);
            temp.GetComponent<Window_NoviceTaskItem>().SetDate(data[i].taskDate);
            List<CommonItemNum> list = ArrayUtil.GetItemList(data[i].rewardList);
            if (list.Count > 0)
            {
                temp.GetComponent<Window_NoviceTaskItem>().SetRewardNum(list);
                temp.GetComponent<Window_NoviceTaskItem>().SetRewardImgs(list);
            }
            // Row i stands for day i + 1, rows are offset 155 units per day, and the current day
            // sits at the template's own position. With daysFromReg 3, row 0 sits 310 above and
            // row 1 sits 155 above, both expired. Row 2 sits on the template, and row 3 sits 155
            // below and is not started.
            if (data[i].daysFromReg > i + 1)
            {
                temp.transform.localPosition = new Vector3(dayTaskItem.transform.localPosition.x, dayTaskItem.transform.localPosition.y + (data[i].daysFromReg - i - 1) * 155);
                temp.GetComponent<Window_NoviceTaskItem>().expiredTask();
            }
            else if (data[i].daysFromReg == i + 1)
            {
                temp.transform.localPosition = new Vector3(dayTaskItem.transform.localPosition.x, dayTaskItem.transform.localPosition.y);
                // On the current day, a reached target shows the claim button unless status is
                // set; a set status makes the row look expired.
                if (data[i].completeNum >= data[i].requirNum)
                {
                    if (data[i].status)
                    {
                        temp.GetComponent<Window_NoviceTaskItem>().expiredTask();
                    }
                    else
                    {
                        temp.GetComponent<Window_NoviceTaskItem>().showFinish();
                    }
                }
                else
                {
                    temp.GetComponent<Window_NoviceTaskItem>().showTasking();
                }
            }
            else
            {
                temp.transform.localPosition = new Vector3(dayTaskItem.transform.localPosition.x, dayTaskItem.transform.localPosition.y - (i + 1 - data[i].daysFromReg) * 155);
                temp.GetComponent<Window_NoviceTaskItem>().unStartTask();
            }
        }
        // Each clone was activated on its own, so hiding the template afterwards leaves only the
        // cloned rows visible.
        dayTaskItem.SetActive(false);

    }
    //关闭窗口
    public void onCloseBtn(GameObject btn)
    {
        instance = null;
        Destroy(gameObject);
        DragonBall_Old.isPushing = false;

    }
    public static void onCloseBtn()
    {
        if (instance != null)
        {
            GetOne().onCloseBtn(null);
        }
        instance = null;
    }
    /// <summary>
    /// hasNew is true when the current day's entry has met its target and its status is still
    /// false. This is the same case in which setSevenDayData shows the claim button.
    /// </summary>
    private static void checkNew()
    {
        hasNew = false;

        for (int i = 0; i < configs.Count; i++)
        {
            if (configs[i].daysFromReg == i + 1)
            {
                if (configs[i].completeNum >= configs[i].requirNum)
                {
                    if (!configs[i].status)
                    {
                        hasNew = true;
                    }
                }
            }
        }
    }
    public static void showRewards()
    {
        if (configs.Count > 0)
        {
            // configs[0].daysFromReg - 1 picks the current day's entry. With daysFromReg 3 and
            // seven entries, it shows entry 2's rewards. A day past the end of the list skips the
            // popup but still re-requests the config.
            if (configs.Count > configs[0].daysFromReg - 1)
            {
                Window_OpenGift.show(configs[configs[0].daysFromReg - 1].rewardList, string.Empty, string.Empty, 0, null, Window_OpenGift.titleType.congregation, "领 取");
            }
            PackSender.Send_CMD_TASK_7DAYS_CONFIG_REQ();
        }
    }

}
