/*
 * Holds the SuperLotto7Day activity's state, fed by two server messages. SetInfo7DayConfig loads
 * the player's day, numbers, remaining times and two reward flags. GetSuperLotto7DayConfig takes
 * the result of an operation and, on success, stores the day, result number and operation type.
 * Both copy values into the public fields the window reads, recompute the red dot with
 * SetRedDotInfo, and refresh the window if it is open. A failed operation changes none of those
 * fields and only shows a toast with the server's reason.
 */
using UnityEngine;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.Common.Activity
{
public class SuperLotto7DayModel : ActivityBaseModel
{
    public ActivitySuperLotto7Day superLotto7Day;
    public DaletouUserInfo daletouUserInfo;
    public int curDayIndex;
    public string resultNumber;
    public int remainTimes;
    public bool goldRewardGet;
    public bool zuanshiRewardGet;
    /// <summary>
    /// Operation type of the last successful operation. SetRedDotInfo treats 2 like goldRewardGet
    /// on day 5, and 3 like zuanshiRewardGet on day 7.
    /// </summary>
    public int mOperationType;
    public int activityType;
    //============================
    private const Demo.Common.Activity.ActivitiesType type = Demo.Common.Activity.ActivitiesType.SuperLotto7DayPanel;
    public SuperLotto7DayModel()
    {
    }

    public static SuperLotto7DayModel GetOne(int id)
    {
        return (SuperLotto7DayModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
    }

    public override void SetData()
    {
        detailConfig = GetDetailConfig();
    }

    public void GetSuperLotto7DayConfig(string json)
    {
        JObject jo = JObject.Parse(json.ToString());
        superLotto7Day.activityType = int.Parse(jo["activityType"].ToString());
        superLotto7Day.activityId = int.Parse(jo["activityId"].ToString());
        superLotto7Day.operationType = int.Parse(jo["operationType"].ToString());
        superLotto7Day.curDayIndex = int.Parse(jo["curDayIndex"].ToString());
        superLotto7Day.resultNumber = jo["resultNumber"].ToString();
        superLotto7Day.reward = jo["reward"].ToString();
        // bool.Parse accepts only true or false text, ignoring case, and throws otherwise.
        superLotto7Day.isSuccess = bool.Parse(jo["isSuccess"].ToString());
        superLotto7Day.reason = jo["reason"].ToString();
         
        //数据保存
        if (superLotto7Day.isSuccess)
        {
            curDayIndex = superLotto7Day.curDayIndex;
            resultNumber = superLotto7Day.resultNumber;
            mOperationType = superLotto7Day.operationType;
            // As in SetInfo7DayConfig, the window is refreshed only when it exists.
            if (Window_SuperLotto7Day.GetOne() != null)
                Window_SuperLotto7Day.GetOne().SetButtonState();
            // remainTimes and the reward flags are not updated here, so the red dot uses the
            // values from the last SetInfo7DayConfig.
            SetRedDotInfo();
        }
        else
        {
            MessageToast.Show("操作失败"+ superLotto7Day.reason, MessageToast.speed.normal, "[73BDEE]");
        }

    }

    public void SetInfo7DayConfig(string json)
    {
        JObject jo = JObject.Parse(json.ToString());
        daletouUserInfo.activityType = int.Parse(jo["activityType"].ToString());
        daletouUserInfo.id = int.Parse(jo["id"].ToString());
        daletouUserInfo.curDayIndex = int.Parse(jo["curDayIndex"].ToString());
        daletouUserInfo.numbers = jo["numbers"].ToString();
        daletouUserInfo.goldRewardGet = bool.Parse(jo["goldRewardGet"].ToString());
        daletouUserInfo.zuanshiRewardGet = bool.Parse(jo["zuanshiRewardGet"].ToString());
        daletouUserInfo.remainTimes = int.Parse(jo["remainTimes"].ToString());

        //数据保存（展示用）
        curDayIndex = daletouUserInfo.curDayIndex;
        resultNumber = daletouUserInfo.numbers;
        remainTimes = daletouUserInfo.remainTimes;
        goldRewardGet = daletouUserInfo.goldRewardGet;
        zuanshiRewardGet = daletouUserInfo.zuanshiRewardGet;
        activityType = daletouUserInfo.activityType;
        SetRedDotInfo();

        if (Window_SuperLotto7Day.GetOne() != null)
            Window_SuperLotto7Day.GetOne().SetInfo();

    }

    //==========红点处理============
    public void SetRedDotInfo()
    {
        //红点逻辑
        if ( curDayIndex == 5 && remainTimes < 3)
        {
            // Reached only on day 5 with fewer than 3 remaining times. For example, 2 times left,
            // goldRewardGet false and operation type 1 turn the dot on.
            if (goldRewardGet  || mOperationType == 2 )
            {
                //领取5
                canShowRedDot = false;
            }
            else
            {
                canShowRedDot = true;
            }
        }
        // This check runs after the day-5 one. On any day other than 5 or 7, or with 3 or more
        // times left, canShowRedDot keeps whatever value it had.
        if (curDayIndex == 7 && remainTimes < 3)
        {
            if (zuanshiRewardGet || mOperationType == 3 )
            {
                canShowRedDot = false;
            }
            else
            {
                canShowRedDot = true;
            }
        }

    }

}
}
