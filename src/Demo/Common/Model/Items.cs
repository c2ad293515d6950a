/*
 * Stores the item catalogue twice: a dictionary keyed by ID for lookups and a list ordered by
 * SortID for display. setItemList rebuilds both from scratch, while setItem on its own appends to
 * the list without re-sorting.
 */
using Demo.Common.Network;
using System.Collections.Generic;
using System;

namespace Demo.Common.Model
{
    class Items
    {
        public static Dictionary<int, Demo.Common.Network.ItemInfo> itemDict = new Dictionary<int, Demo.Common.Network.ItemInfo>();

        public static List<Demo.Common.Network.ItemInfo> itemList = new List<Demo.Common.Network.ItemInfo>();

        public Items()
        {
        }

        public static void setItemList(List<Demo.Common.Network.ItemInfo> itemList_tmp)
        {
            itemDict.Clear();
            itemList.Clear();
            foreach (Demo.Common.Network.ItemInfo s in itemList_tmp)
            {
                setItem(s);
            }         
            // Sorted once, after all items are added, in ascending SortID order.
            itemList.Sort((Demo.Common.Network.ItemInfo a, Demo.Common.Network.ItemInfo b) => { return a.SortID.CompareTo( b.SortID); });
        }

        public static Dictionary<int, Demo.Common.Network.ItemInfo> getItemList()
        {
            return itemDict;
        }

        public static void setItem(Demo.Common.Network.ItemInfo item)
        {   
            // A repeated ID overwrites the dictionary entry but is appended to the list again, so
            // the two collections can differ in count.
            itemDict[item.ID] = item;
            itemList.Add(item);
        }

        public static Demo.Common.Network.ItemInfo getItemById(int id)
        {
            if (!itemDict.ContainsKey(id))
            {
                return default(ItemInfo);
            }
            return itemDict[id];
        }

        public static string getItemNameById(int itemId)
        {
            return getItemById(itemId).Name;
        }
    }
}
