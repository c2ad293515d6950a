/*
 * Holds the tower's per-level configuration from the server and answers lookups about a level's
 * task fish, task count, awards and kill chance. SetConfig indexes the records by levelId. Every
 * getter treats a levelId of 0 as the current level from PaTaGameModel.
 */
using System.Collections.Generic;

using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.PaTa.Network;


namespace Demo.PaTa.Model
{
    internal class PaTaConfigModel : Singleton<PaTaConfigModel>
    {
        public List<PaTaConfigArray> rawConfig = null;

        public Dictionary<int, PaTaConfigArray> configMap = null;
        /// <summary>
        /// Kill chance per level, out of 10000; the constructor fills it for levels 1 to 20, and
        /// Clear leaves it in place.
        /// </summary>
        public Dictionary<int, int> gailvMap = null;
        public PaTaConfigModel()
        {
            rawConfig = new List<PaTaConfigArray>();
            configMap = new Dictionary<int, PaTaConfigArray>();

            Dictionary<int, int> g = new Dictionary<int,int>(){
            {1,1000},
            {2,1000},
            {3,1000},
            {4,1000},
            {5,1000},
            {6,1000},
            {7,1000},
            {8,1000},
            {9,1000},
            {10,1000},
            {11,1000},
            {12,1000},
            {13,1000},
            {14,1000},
            {15,1000},
            {16,1000},
            {17,1000},
            {18,1000},
            {19,1000},
            {20,1000},
            };
            gailvMap = g;
        }

        public void Clear()
        {
            rawConfig.Clear();
            configMap.Clear();
        }

        public void SetConfig(List<PaTaConfigArray> config)
        {
            // The list is kept by reference, and each record overwrites any entry with the same
            // levelId, so among duplicate ids the last one wins. Levels missing from the new list
            // stay in configMap until Clear.
            this.rawConfig = config;

            foreach (PaTaConfigArray configArray in rawConfig)
            {
                configMap[configArray.levelId] = configArray;
            }
        }

        public PaTaConfigArray GetConfigByLevel(int levelId = 0)
        {
            if (levelId == 0)
            {
                levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
            }
            if (configMap.ContainsKey(levelId))
            {
                return configMap[levelId];
            }

            // An unknown level yields a freshly constructed default record instead of throwing.
            return new PaTaConfigArray();
        }

        public int GetTaskFishId(int levelId = 0)
        {

            if (levelId == 0)
            {
                levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
            }

            PaTaConfigArray paTaConfigArray = GetConfigByLevel(levelId);
            if (paTaConfigArray.fishTask == null)
            {
                return 0;
            }
            // The task fish is the first item in the level's fishTask list.
            return paTaConfigArray.fishTask.GetItemList()[0].itemId;
        }

        public long GetTaskFishNum(int levelId = 0)
        {

            if (levelId == 0)
            {
                levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
            }

            PaTaConfigArray paTaConfigArray = GetConfigByLevel(levelId);
            if (paTaConfigArray.fishTask.GetItemList().Count > 0)
            {
                return paTaConfigArray.fishTask.GetItemList()[0].itemNum;
            }
            // When the task list is empty, the count falls back to 100000.
            return 100000;
        }

        public List<CommonItemNum> GetAwardItemList(int levelId = 0)
        {
            if (levelId == 0)
            {
                levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
            }
            return GetConfigByLevel(levelId).award.GetItemList();
        }

        public bool CanKill(int levelId = 0)
        {
            if (levelId == 0)
            {
                levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
            }
            int p = 0;
            if(gailvMap.ContainsKey(levelId)){p = gailvMap[levelId];}


            // Unity's integer Random.Range excludes its upper bound, so a runs from 1 to 9999.
            // With p = 1000 the result is true for a from 9001 to 9999, 999 of 9999 draws or about
            // one in ten. A level with no entry has p = 0 and never passes.
            int a = Random.Range(1, 10000);

            return (a > 10000 - p);

            
        }
    }
}
