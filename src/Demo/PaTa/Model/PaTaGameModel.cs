/*
 * Keeps the player's progress in the current tower run: the current level, the level before it for
 * a one-step undo, the task kill count and the selected award.
 */
using System.Collections.Generic;

using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.PaTa.Network;

namespace Demo.PaTa.Model
{
    internal class PaTaGameModel : Singleton<PaTaGameModel>
    {

        int lastLevel = 0;
        int currLevel = 0;
        int currTaskNum = 0;
        AwardItem currAwardItem = new AwardItem();

        public PaTaGameModel()
        {

        }

        public void Clear()
        {

            lastLevel = 0;
            currLevel = 0;
            currTaskNum = 0;
            currAwardItem = new AwardItem();
        }

        public void SetCurrLevel(int lv)
        {
            // The old level is saved first so that RollbackLastLevel can restore it; only one step
            // back is kept.
            lastLevel = currLevel;
            currLevel = lv;
        }

        public void RollbackLastLevel()
        {
            // lastLevel is left as it is, so calling this twice has the same effect as calling it
            // once.
            currLevel = lastLevel;
        }

        public int GetCurrLevel()
        {
            return currLevel;
        }

        public int GetLastLevel()
        {
            return lastLevel;
        }

        public List<CommonItemNum> GetCurrLvAwardList()
        {
            return Singleton<PaTaConfigModel>.Instance.GetAwardItemList(currLevel);
        }

        public void SetCurrAward(AwardItem item)
        {
            this.currAwardItem = item;
        }

        public AwardItem GetCurrAward()
        {
            return currAwardItem;
        }

        public void AddTaskNum()
        {
            currTaskNum++;
            // Caps the count at the level's task fish number. With a target of 30, a count of 30
            // becomes 31 and is set back to 30.
            if (currTaskNum > Singleton<PaTaConfigModel>.Instance.GetTaskFishNum( GetCurrLevel()))
            {
                currTaskNum = (int)Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(GetCurrLevel());
            }
        }

        public void SetTaskNum(int num)
        {
            currTaskNum = num;
        }

        public int GetTaskNum()
        {
            return currTaskNum;
        }

    }
}
