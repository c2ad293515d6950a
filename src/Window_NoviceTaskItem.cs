/*
 * One row of the seven-day task panel. Window_NoviceSevenDayPanel calls the setters in order,
 * SetTaskId first, because SetCurrentDay compares against the stored taskId and SetDate later
 * overwrites the Date label that SetTaskId wrote. Each of the four state methods switches on
 * exactly one of four objects: the claim button, the go-to-task label, the expired tag or the
 * not-started tag. The claim button sends the seven-day reward request, and the go-to-task label
 * opens a screen chosen by taskType.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;

public class Window_NoviceTaskItem : MonoBehaviour
{

    public UILabel taskDescription;                 //任务描述
    public UILabel taskJinDuNum;                    //任务进度
    public UILabel[] rewardNum;                     //奖励/int[]
    public GameObject[] rewardImgs;                 //道具图片
    public GameObject ungetedLable;                 //进去完成任务的标签
    public GameObject submitComplete;               //领取按钮
    public GameObject expired;                      //过期标签
    public GameObject unStart;                      //暂未开始标签
    public UISprite jinDuComplete;                  //已完成的进度条
    public GameObject dateBg;           
    public static  GameObject instance = null;
    private int taskId;                             //Task表中的id
    private int taskType;                           //跳转类型
    
    
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(submitComplete).onClick = OnSubmit;
        UIEventListener.Get(ungetedLable).onClick = OnClickChooseTask;
    }
    public void showTasking()
    {
        expired.SetActive(false);
        submitComplete.SetActive(false);
        unStart.SetActive(false);
        ungetedLable.SetActive(true);
    }
    public void showFinish()
    {
        expired.SetActive(false);
        submitComplete.SetActive(true);
        unStart.SetActive(false);
        ungetedLable.SetActive(false);
      
    }
    public void expiredTask()
    {
        expired.SetActive(true);
        submitComplete.SetActive(false);
        unStart.SetActive(false);
        ungetedLable.SetActive(false);
    }
    public void unStartTask()
    {
        unStart.SetActive(true);
        expired.SetActive(false);
        submitComplete.SetActive(false);
        ungetedLable.SetActive(false);
        
    }
    public void SetTaskId(int TaskId)
    {
        taskId = TaskId;
        // The sprite name is the task id followed by "-h", so id 3 uses sprite "3-h".
        dateBg.transform.Find("NumSprite").GetComponent<UISprite>().spriteName = taskId.ToString() + "-h";
        dateBg.transform.Find("Date").GetComponent<UILabel>().text = taskId.ToString();
    }
    
    public void SetTaskType(int TaskType)
    {
        taskType = TaskType;
    }
    public void SetDate(long date)
    {
        // TimeUtil converts the timestamp, which is then formatted as month and day, replacing the
        // id text that SetTaskId wrote.
        string timeStr = TimeUtil.Timestamp2Datetime(date).ToString("M月d日");
        dateBg.transform.Find("Date").GetComponent<UILabel>().text = timeStr;
    }

    public void SetTaskDescription(string TaskDescription)
    {
        taskDescription.text = TaskDescription;
    }
    public void SetCurrentDay(int currentDay)
    {
        if (currentDay == taskId)
        {
            dateBg.transform.Find("current").gameObject.SetActive(true);
            dateBg.transform.Find("Date").GetComponent<UILabel>().color = ColorUtil.GetColorByString("FF9874FF");
        }
        else
        {
            // Only this branch changes the font size and sprite width; the current-day branch
            // leaves them as the prefab has them.
            dateBg.transform.Find("Date").GetComponent<UILabel>().fontSize = 20;
            dateBg.transform.Find("NumSprite").GetComponent<UISprite>().width = 70;
            dateBg.transform.Find("current").gameObject.SetActive(false);
            dateBg.transform.Find("Date").GetComponent<UILabel>().color = ColorUtil.GetColorByString("F059F2FF");
        }
    }
    //设置掉落物图片
    public void SetRewardImgs(List<CommonItemNum> list)
    {
        // Each list entry is written to the widget at the same index, so the list must not be
        // longer than rewardImgs. SetRewardNum has the same limit with rewardNum.
        for (int i = 0; i < list.Count; i++)
        {
            UISprite rewardSprite = rewardImgs[i].GetComponent<UISprite>();
            CommonItemNum temp = list[i];
            rewardSprite.spriteName = temp.itemId.ToString();
        }
    }

    //奖励数目
    public void SetRewardNum(List<CommonItemNum> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            UILabel currentRewardNum = rewardNum[i].GetComponent<UILabel>();
           
            CommonItemNum temp = list[i];
            currentRewardNum.text = temp.itemNum.ToString();
        }
    }
    //任务进度数目
    public void SetTaskJinDuNum(int Num, int AllNum)
    {
        // The bar width scales up to 400, so 3 of 5 gives a rate of 0.6 and a width of 240. AllNum
        // must be above zero for the rate to be a finite number that Convert.ToInt32 accepts.
        float rate = (float)Num / (float)AllNum;
        taskJinDuNum.GetComponent<UILabel>().text = Num + "/" + AllNum;
        jinDuComplete.width = System.Convert.ToInt32(rate * 400) ;//最宽400

    }

    void OnSubmit(GameObject go)
    {
        PackSender.Send_CMD_TASK_7DAYS_REWARD_REQ();
    }
    void OnClickChooseTask(GameObject go)
    {
        SkipInterface();
    }

    void SkipInterface() 
    {
        // taskType 4 closes the seven-day panel before opening the hall controller's panel. Any
        // other type calls FunctionMenu.onStartGame with null.
        if (taskType == 4)
        {
            Window_NoviceSevenDayPanel.onCloseBtn();
            HallController.GetOne().ShowJingJiChangPanel();
        }
        else
        {
            FunctionMenu.onStartGame(null);
        }
    }
}
