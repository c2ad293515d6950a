/*
 * Keeps two static, process-wide lookup tables of cannon and skin configurations keyed by id,
 * filled by the set*List methods and read by the get* methods. Each list setter clears its table
 * first, so a later call replaces the whole set rather than merging into it. Lookups by id never
 * return null on a miss: they hand back a freshly constructed config instead. The last three
 * methods do not touch the tables; they map the fixed ids 100 to 700, in steps of 100, to small
 * numbers or an image name.
 */
using Demo.Common.Network;
using System.Collections.Generic;
namespace Demo.Common.Model
{
    internal class Cannons
    {
        /// <summary>
        /// Shared by every caller; getSkinList hands out this same instance, so edits made through
        /// it change the table.
        /// </summary>
        public static Dictionary<int, CannonSkinConfig> skinList = new Dictionary<int, CannonSkinConfig>();
        public static Dictionary<int, CannonBaseConfig> cannonList = new Dictionary<int, CannonBaseConfig>();
        public Cannons()
        {
        }
        public static void setCannonList(List<CannonBaseConfig> cannonList_tmp)
        {
            cannonList.Clear();
            for (int i = 0, len = cannonList_tmp.Count; i < len; i++)
            {
                setCannon(cannonList_tmp[i]);
            }
        }
        public static void setCannon(CannonBaseConfig Cannon)
        {
           
            // Indexer assignment, so a second config with the same cannonId overwrites the first
            // instead of throwing.
            cannonList[Cannon.cannonId] = Cannon;
        }
        public static CannonBaseConfig getCannonById(int id)
        {
            if (cannonList.ContainsKey(id)) return cannonList[id];
            // A miss yields a new config rather than null, so callers cannot detect a miss with a
            // null check.
            return new CannonBaseConfig();
        }
        public static Dictionary<int, CannonBaseConfig> getCannonByType(int TypeId)
        {
            Dictionary<int, CannonBaseConfig> TempDict = new Dictionary<int, CannonBaseConfig> { };
            foreach (CannonBaseConfig li in cannonList.Values)
            {
                if (li.type == TypeId)
                {
                    // The result is keyed by starLevel, not cannonId; two cannons of the same type
                    // and star level collapse to whichever the dictionary enumerates last.
                    TempDict[li.starLevel] = li;
                }
            }
            return TempDict;
        }
        public static CannonBaseConfig getCannonByTypeAndLevel(int TypeId,int Level)
        {
            CannonBaseConfig TempCannon = new CannonBaseConfig { };
            foreach (CannonBaseConfig li in cannonList.Values)
            {
                if (li.type == TypeId)
                {
                    if (li.starLevel==Level)
                    {
                        // There is no break, so when several entries match, the one enumerated
                        // last wins; with no match the new config created above is returned.
                        TempCannon = li;
                    }
                }
            }
            return TempCannon;
        }
        public static void  setSkinList(List<CannonSkinConfig> skinList_Tmp)
        {
            skinList.Clear();
            for (int i = 0, len = skinList_Tmp.Count; i < len; i++)
            {
                setSKin(skinList_Tmp[i]);
            }
        }
        public static void setSKin(CannonSkinConfig skin)
        {
            skinList[skin.skinId] = skin;
        }
        public static CannonSkinConfig getSkinById(int id)
        {
            if (skinList.ContainsKey(id)) return skinList[id];
            return new CannonSkinConfig();
        }

        public static Dictionary<int, CannonSkinConfig> getSkinList()
        {
            return skinList;
        }




        /// <summary>
        /// Fixed table: 100 and 200 give 1, 300 and 400 give 2, 500 and 600 give 3, and 700 gives
        /// 4; any other id, e.g. 150, keeps the starting value 1.
        /// </summary>
        public static int buhuolv(int cannonId)
        {
            int lv = 1;
            switch (cannonId)
            {
                case 100:
                    lv = 1;
                    break;
                case 200:
                    lv = 1;
                    break;
                case 300:
                    lv = 2;
                    break;
                case 400:
                    lv = 2;
                    break;
                case 500:
                    lv = 3;
                    break;
                case 600:
                    lv = 3;
                    break;
                case 700:
                    lv = 4;
                    break;
                default:
                    break;
            }
            return lv;
        }

        /// <summary>
        /// Returns one more than the id's hundreds digit for 100 to 700, e.g. 400 gives 5 and 700
        /// gives 8; any other id returns 1.
        /// </summary>
        public static int kuangbaolv(int cannonId)
        {
            int lv = 1;
            switch (cannonId)
            {
                case 100:
                    lv = 2;
                    break;
                case 200:
                    lv = 3;
                    break;
                case 300:
                    lv = 4;
                    break;
                case 400:
                    lv = 5;
                    break;
                case 500:
                    lv = 6;
                    break;
                case 600:
                    lv = 7;
                    break;
                case 700:
                    lv = 8;
                    break;
                default:
                    break;
            }
            return lv;
        }

        /// <summary>
        /// Uses the same mapping as kuangbaolv, turned into a name: 300 gives "huizhang_4", while
        /// an unknown id falls back to "huizhang_1".
        /// </summary>
        public static string getXunzhangTupian(int cannonId)
        {
            int lv = 1;
            switch (cannonId)
            {
                case 100:
                    lv = 2;
                    break;
                case 200:
                    lv = 3;
                    break;
                case 300:
                    lv = 4;
                    break;
                case 400:
                    lv = 5;
                    break;
                case 500:
                    lv = 6;
                    break;
                case 600:
                    lv = 7;
                    break;
                case 700:
                    lv = 8;
                    break;
                default:
                    break;
            }
            return "huizhang_" + lv;
        }

    }
}
