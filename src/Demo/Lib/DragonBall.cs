/*
 * Tracks named sets of ball IDs and runs a callback once every ball in a set has been collected.
 * AddConfig registers a set with every flag false. AddOne marks a ball ID as collected in every
 * set that lists it. CallDragon fires each complete set's callback and then removes that set.
 * Collection is not remembered outside the sets, so an AddOne for an ID made before its set is
 * added has no effect on that set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Lib
{
    public class DragonBall : Singleton<DragonBall>
    {
        private Dictionary<string, DragonBall.DragonBallTask> dragonTaskMap = new Dictionary<string, DragonBall.DragonBallTask>();
        private Dictionary<string, Dictionary<int, bool>> dragonBallGain = new Dictionary<string, Dictionary<int, bool>>();
        public delegate void DragonBallTask();
        /// <summary>
        /// Re-adding an existing name replaces its callback and resets all its flags to false;
        /// duplicate IDs in the list collapse into one entry.
        /// </summary>
        public void AddConfig(string dragonName, List<int> dragonBallIdList, DragonBall.DragonBallTask task)
        {
            this.dragonTaskMap[dragonName] = task;
            this.dragonBallGain[dragonName] = new Dictionary<int, bool>();
            for (int i = 0; i < dragonBallIdList.Count; i++)
            {
                this.dragonBallGain[dragonName][dragonBallIdList[i]] = false;
            }
        }
        public void AddOne(int ball)
        {
            foreach (string current in this.dragonBallGain.Keys)
            {
                if (this.dragonBallGain[current].ContainsKey(ball))
                {
                    this.dragonBallGain[current][ball] = true;
                }
            }
        }
        /// <summary>
        /// An unknown name is false, but a set registered with an empty ID list has no false flags
        /// and counts as complete.
        /// </summary>
        public bool CheckName(string dragonName)
        {
            if (!this.dragonBallGain.ContainsKey(dragonName))
            {
                return false;
            }
            foreach (bool current in this.dragonBallGain[dragonName].Values)
            {
                if (!current)
                {
                    return false;
                }
            }
            return true;
        }
        public void CallDragon()
        {
            // Finished names are gathered first and removed after the loop, because removing from
            // dragonBallGain while enumerating it would throw.
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, Dictionary<int, bool>> current in this.dragonBallGain)
            {
                if (this.CheckName(current.Key))
                {
                    this.dragonTaskMap[current.Key].Invoke();
                    list.Add(current.Key);
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                this.dragonBallGain.Remove(list[i]);
                this.dragonTaskMap.Remove(list[i]);
            }
            list.Clear();
        }
        /// <summary>
        /// Trace: list3 is the same list as list2, {100, 103}. The first CallDragon fires nothing.
        /// After 100, 102 and 103, only aaaaa is complete, so the second call fires and removes it.
        /// Adding 2003 then completes sssss for the third call.
        /// </summary>
        public static void callExample()
        {
            List<int> list = new List<int>();
            list.Add(100);
            list.Add(102);
            list.Add(2003);
            List<int> list2 = new List<int>();
            list2.Add(100);
            list2.Add(103);
            List<int> list3 = list2;
            Singleton<DragonBall>.Instance.AddConfig("sssss", list, delegate
            {
                Debug.Log("我集齐了100、102、2003， sssss 神龙出来啦 ");
            });
            Singleton<DragonBall>.Instance.AddConfig("aaaaa", list3, delegate
            {
                Debug.Log("我集齐了100、103、2003， aaaaa 神龙出来啦 ");
            });
            Singleton<DragonBall>.Instance.CallDragon();
            Debug.Log("-------------1------------------");
            Singleton<DragonBall>.Instance.AddOne(100);
            Singleton<DragonBall>.Instance.AddOne(102);
            Singleton<DragonBall>.Instance.AddOne(103);
            Debug.Log("-------------2------------------");
            Singleton<DragonBall>.Instance.CallDragon();
            Singleton<DragonBall>.Instance.AddOne(2003);
            Debug.Log("-------------3------------------");
            Singleton<DragonBall>.Instance.CallDragon();
        }
    }
}
