/*
 * Indexes the mall's goods configs by goodsId and by mallType, and keeps the mallDoubleGold id
 * list and a forbid list alongside them. setList must be called before RemoveId, because RemoveId
 * edits the stored list and rebuilds both indexes from it.
 */
using Demo.Common.Network;
using System;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.Common.Model
{
    class MallGoods
    {
        private static Dictionary<int, Demo.Common.Network.MallConfig> MallGoodsList = new Dictionary<int, Demo.Common.Network.MallConfig>();
        private static Dictionary<int, List<Demo.Common.Network.MallConfig>> MallGoodsTypeList = new Dictionary<int, List<Demo.Common.Network.MallConfig>>();
        private static List<Demo.Common.Network.MallConfig> MallConfigs;
        private static List<int> mallDoubleGold = new List<int>();
        private static List<int> ForbidList = new List<int>();

        public MallGoods()
        {
        }

        public static void setList(List<Demo.Common.Network.MallConfig> List_tmp)
        {
            MallGoodsList.Clear();
            MallGoodsTypeList.Clear();
            // Only the reference is kept, so RemoveId later edits the caller's own list object.
            MallConfigs = List_tmp;
            foreach (Demo.Common.Network.MallConfig MallConfig_Item in List_tmp)
            {
                // A repeated goodsId overwrites the id index but still appears in its type's list;
                // type lists keep input order.
                MallGoodsList[MallConfig_Item.goodsId] = MallConfig_Item;
                if (!MallGoodsTypeList.ContainsKey(MallConfig_Item.mallType))
                {
                    MallGoodsTypeList[MallConfig_Item.mallType] = new List<MallConfig>();
                }
                List<MallConfig> tempList = MallGoodsTypeList[MallConfig_Item.mallType];
                tempList.Add(MallConfig_Item);
            }
        }

        public static Dictionary<int, Demo.Common.Network.MallConfig> getMallGoodsList()
        {
            return MallGoodsList;
        }

        public static List<Demo.Common.Network.MallConfig> getMallGoodsList(int mallType)
        {
            if (MallGoodsTypeList.ContainsKey(mallType))
            {
                return MallGoodsTypeList[mallType];
            }
            // An unknown type yields a fresh empty list, never null; a known type returns the live
            // stored list.
            return new List<Demo.Common.Network.MallConfig>();
        }

        public static Demo.Common.Network.MallConfig getMallGoodsById(int id)
        {
            if (MallGoodsList.ContainsKey(id))
            {
                return MallGoodsList[id];
            }
            return default(MallConfig);
        }

        public static void RemoveId(int id)
        {
            if (MallConfigs.Count > 0)
            {
                for (int i = 0; i < MallConfigs.Count; i++)
                {
                    if (MallConfigs[i].goodsId == id)
                    {
                        MallConfigs.RemoveAt(i);
                    }
                }
                // Both indexes are rebuilt from the trimmed list rather than patched.
                setList(MallConfigs);
            }
        }

        public static void setMallDoubleGold(string List_tmp)
        {
            // Null leaves the current set untouched, while an empty string clears it.
            if (List_tmp != null)
            {
                DebugLog.Info("已买商品列表" + List_tmp);
                mallDoubleGold.Clear();
                if (List_tmp.Length > 0)
                {
                    // Ids are colon-separated, e.g. "101:205" adds 101 and 205. A non-numeric or
                    // empty part, as from a trailing colon, makes int.Parse throw after the
                    // earlier ids were added.
                    string[] ss_List = List_tmp.Split(':');
                    foreach (string s in ss_List)
                    {
                        mallDoubleGold.Add(int.Parse(s));
                    }
                }
                if( Window_Mall.instance!= null)
                {
                    // Refreshes the mall only when its window exists and body2 is showing, so a
                    // mall that is not on screen is not opened.
                    if (Window_Mall.GetOne().body2.activeSelf)
                    {
                        Window_Mall.show(0);
                    }
                    
                }

            }
        }

        public static bool hasMallDoubleGold(int tmp)
        {
            return mallDoubleGold.Contains(tmp);
        }

        public static void setForbidList(List<int> List_tmp)
        {
            ForbidList = List_tmp;
        }

        public static bool checkGoodsIsForbid(int id)
        {
            // A 0 anywhere in the list makes every id return false. Otherwise true means the id is
            // not listed, e.g. with [3,7], id 5 gives true and id 3 gives false.
            if (ForbidList.Contains(0))
            {
                return false;
            }
            else
            {
                return !ForbidList.Contains(id);
            }
        }
    }
}
