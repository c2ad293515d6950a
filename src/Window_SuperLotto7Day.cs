/*
 * Runs a seven-day lottery panel. Each day has one icon, and its "ClickBtu" triggers a draw while
 * its "StartBtu" shows a result. Show instantiates the panel, and Awake (run during Instantiate)
 * collects the icons and wires buttons before SetInfo reads SuperLotto7DayModel to set icons,
 * results, labels and the two reward buttons. Each click sends an activity operation and records
 * which one in isGold. SetButtonState later branches on isGold: a reward claim gets a reward
 * window, and a draw gets UpdateInfo's roll animation. The static instance and GetOne give other
 * code access to the current panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Activity;
using Demo.Common.Network;
public class Window_SuperLotto7Day : MonoBehaviour
{
    private GameObject mButton_GetGold;
    private GameObject mButton_GetDiamond;  
    private UILabel mLabel_ActivityTitle;
    private int ID;
	
    public static GameObject instance=null;
    /// <summary>
    /// Icon i stands for day i+1, in the child order under "Iocn".
    /// </summary>
    private List<GameObject> mIcon = new List<GameObject>();
    private int ine;
    /// <summary>
    /// The code also uses 3 in this field, for a draw.
    /// </summary>
    private int isGold;//0不领取1金币2钻石
    public static Window_SuperLotto7Day GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_SuperLotto7Day>();
    }
    /// <summary>
    /// Both reward buttons start with SetEnabled(false); SetInfo turns them on when their
    /// conditions hold.
    /// </summary>
    private void Awake()
    {
        mButton_GetGold = Global.FindChild(transform, "Button_GetGold");
        mButton_GetGold.GetComponent<UISprite_shader>().SetEnabled(false);
        mButton_GetDiamond = Global.FindChild(transform, "Button_GetDiamond");
        mButton_GetDiamond.GetComponent<UISprite_shader>().SetEnabled(false);
        
        UIEventListener.Get(mButton_GetGold).onClick = OnButtonGetGold;
        UIEventListener.Get(mButton_GetDiamond).onClick = OnButtonGetDiamond;
        mLabel_ActivityTitle = Global.FindChild<UILabel>(transform, "Label_ActivityTitle");
        Transform tf = Global.FindChild<Transform>(transform,"Iocn");
        if (tf != null)
        {
            for (int i = 0; i < tf.childCount; i++)
            {
                mIcon.Add(tf.GetChild(i).gameObject);
                UIEventListener.Get(Global.FindChild(mIcon[i].transform, "ClickBtu")).onClick = OnButtonIcon;
            }
        }
    }
    /// <summary>
    /// GetOne reads instance, so instance must be assigned before ID and SetInfo are set through
    /// it.
    /// </summary>
    public static void Show(int id)
    {
        instance = Instantiate(Resources.Load("Activity/SuperLotto7DayPanel")) as GameObject;
       
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
        GetOne().ID = id;
        GetOne().SetInfo();

    }
    /// <summary>
    /// Indexes mIcon by curDayIndex - 1, so the day index must fall within the icon count.
    /// </summary>
    public void SetInfo()
    {
        // For day d, icon d-1 shows its draw button and icon d-2 switches back to its result face.
        // For example, d=3 flips icon 1 to StartBtu and icon 2 to ClickBtu. Earlier icons are left
        // as they are.
        switch (SuperLotto7DayModel.GetOne(ID).curDayIndex)
        {
            case 1:
                Global.FindChild(mIcon[0].transform, "StartBtu").SetActive(false);
                 Global.FindChild(mIcon[0].transform, "ClickBtu").SetActive(true);
                break;
            case 2:
                Global.FindChild(mIcon[0].transform, "StartBtu").SetActive(true);
                Global.FindChild(mIcon[0].transform, "ClickBtu").SetActive(false);
                Global.FindChild(mIcon[1].transform, "StartBtu").SetActive(false);
                 Global.FindChild(mIcon[1].transform, "ClickBtu").SetActive(true);
                break;
            case 3:
                Global.FindChild(mIcon[1].transform, "StartBtu").SetActive(true);
                Global.FindChild(mIcon[1].transform, "ClickBtu").SetActive(false);
                Global.FindChild(mIcon[2].transform, "StartBtu").SetActive(false);
                Global.FindChild(mIcon[2].transform, "ClickBtu").SetActive(true);
                break;
            case 4:
                Global.FindChild(mIcon[2].transform, "StartBtu").SetActive(true);
                Global.FindChild(mIcon[2].transform, "ClickBtu").SetActive(false);
                Global.FindChild(mIcon[3].transform, "StartBtu").SetActive(false);
                Global.FindChild(mIcon[3].transform, "ClickBtu").SetActive(true);
                break;
            case 5:
                Global.FindChild(mIcon[3].transform, "StartBtu").SetActive(true);
                Global.FindChild(mIcon[3].transform, "ClickBtu").SetActive(false);
                Global.FindChild(mIcon[4].transform, "StartBtu").SetActive(false);
                Global.FindChild(mIcon[4].transform, "ClickBtu").SetActive(true);
                break;
            case 6:
                Global.FindChild(mIcon[4].transform, "StartBtu").SetActive(true);
                Global.FindChild(mIcon[4].transform, "ClickBtu").SetActive(false);
                Global.FindChild(mIcon[5].transform, "StartBtu").SetActive(false);
                Global.FindChild(mIcon[5].transform, "ClickBtu").SetActive(true);
                break;
            case 7:
                Global.FindChild(mIcon[5].transform, "StartBtu").SetActive(true);
                Global.FindChild(mIcon[5].transform, "ClickBtu").SetActive(false);
                Global.FindChild(mIcon[6].transform, "StartBtu").SetActive(false);
               
                Global.FindChild(mIcon[6].transform, "ClickBtu").SetActive(true);
                break;
        }
        // The results string is '|'-separated, one value per day. "3|7" sets both sprites of icon
        // 0 to "no.3" and of icon 1 to "no.7".
        string list = SuperLotto7DayModel.GetOne(ID).resultNumber;
        if (list != null)
        {
            string[] str = list.Split('|');
            for (int i = 0; i < str.Length; i++)
            {
                   Global.FindChild<UISprite>(Global.FindChild(mIcon[i].transform, "StartBtu").transform,
                    "Sprite (1)").spriteName = "no."+str[i];
                   Global.FindChild<UISprite>(Global.FindChild(mIcon[i].transform, "ClickBtu").transform,
                    "Sprite_roll").spriteName = "no."+str[i];
            }
        }
		// Gold reward becomes clickable from day 5 on, once remainTimes is below 3 and gold is
		// unclaimed. The diamond check below needs day 7.
		if(SuperLotto7DayModel.GetOne(ID).curDayIndex >= 5 && SuperLotto7DayModel.GetOne(ID).remainTimes < 3 && !SuperLotto7DayModel.GetOne(ID).goldRewardGet)
		{
			mButton_GetGold.GetComponent<UISprite_shader>().SetEnabled(true);
		}
		if(SuperLotto7DayModel.GetOne(ID).curDayIndex >= 7  && SuperLotto7DayModel.GetOne(ID).remainTimes < 3 &&!SuperLotto7DayModel.GetOne(ID).zuanshiRewardGet)
		{
			mButton_GetDiamond.GetComponent<UISprite_shader>().SetEnabled(true);
		}

        // Picks the draw button caption by whether remainTimes is below 3.
        if (SuperLotto7DayModel.GetOne(ID).remainTimes < 3)
        {
            Global.FindChild<UILabel>(Global.FindChild(mIcon[SuperLotto7DayModel.GetOne(ID).curDayIndex - 1].transform, "ClickBtu").transform
                 , "Label").text = "再抽一次";
        }
        else
        {
            Global.FindChild<UILabel>(Global.FindChild(mIcon[SuperLotto7DayModel.GetOne(ID).curDayIndex - 1].transform, "ClickBtu").transform
                , "Label").text = "点击抽奖";
        }

        // With no draws left, the current day's icon shows its result face instead of the draw
        // button.
        if (SuperLotto7DayModel.GetOne(ID).remainTimes <= 0)
        {
           Global.FindChild(mIcon[SuperLotto7DayModel.GetOne(ID).curDayIndex-1].transform, "StartBtu").SetActive(true);
            Global.FindChild(mIcon[SuperLotto7DayModel.GetOne(ID).curDayIndex - 1].transform, "ClickBtu").SetActive(false);

        }
    }
    /// <summary>
    /// Operation 2 is the gold claim; isGold=1 tells SetButtonState which button to disable.
    /// </summary>
    public void OnButtonGetGold(GameObject btu)
    {
       RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(ID, 2);
       isGold = 1;
    }
    /// <summary>
    /// Does nothing while isGold is 0. isGold is not reset here, so a second call repeats the same
    /// branch.
    /// </summary>
    public void SetButtonState()
    {
		if(isGold == 1 || isGold == 2)
		{
			if(isGold == 1)
			{
				mButton_GetGold.GetComponent<UISprite_shader>().SetEnabled(false);
			}
			if(isGold == 2)
			{
				mButton_GetDiamond.GetComponent<UISprite_shader>().SetEnabled(false);
			}
		    // After a claim, user info is requested and the day's reward is shown in the gift
		    // window.
		    Demo.Common.Network.PackSender.GetUserInfo();
            Demo.Common.View.Window_OpenGift.show(SuperLotto7DayModel.GetOne(ID).superLotto7Day.reward,"领取成功");
		}
        if (isGold == 3)
        {
            UpdateInfo();
        }
    }

   

    public void OnButtonGetDiamond(GameObject btu)
    {
        // Operation 3 is the diamond claim, recorded as isGold=2.
        RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(ID, 3);
        isGold = 2;
    }
    private void OnButtonIcon(GameObject btu)
    {
        RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(ID, 1);
        isGold = 3;
        // The clicked button's collider is disabled to block repeat draws. UpdateInfo's delayed
        // task re-enables the current day's button.
        btu.GetComponent<BoxCollider>().enabled = false;
    }
    /// <summary>
    /// Plays the roll animation on the current day's sprite for 1.5 seconds. It then stops the
    /// animation, reruns SetInfo and re-enables the draw button.
    /// </summary>
    public void UpdateInfo()
    {
        Global.FindChild<Demo.Common.View.PlaySequenceFrame>(mIcon[SuperLotto7DayModel.GetOne(ID).curDayIndex - 1].transform, "Sprite_roll").enabled = true;
        Demo.Lib.GlobalTaskQueue.AddTask(delegate {
            Global.FindChild<Demo.Common.View.PlaySequenceFrame>(mIcon[SuperLotto7DayModel.GetOne(ID).curDayIndex - 1].transform, "Sprite_roll").enabled = false;
            SetInfo();
            Global.FindChild<BoxCollider>(mIcon[SuperLotto7DayModel.GetOne(ID).curDayIndex - 1].transform, "ClickBtu").enabled = true;
        }, 1.5f);
        // remainTimes is decremented at once, before the delayed task runs, so that task's SetInfo
        // sees the reduced count. For example, 3 becomes 2, and the caption and reward checks
        // switch accordingly.
        SuperLotto7DayModel.GetOne(ID).remainTimes--;
    }
}
