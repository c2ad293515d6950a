using System.Collections.Generic;

namespace Demo.Common.Model
{
    /// <summary>
    /// The local player's item counts in the bag, by item id. Replaced whole when the bag message
    /// (CMD_GET_BAGITEM_REP) arrives.
    /// </summary>
    public class UserItems
    {
        public static Dictionary<int, Item> itemMap = new Dictionary<int, Item>();

        /// <summary>
        /// 0 for an item not owned.
        /// </summary>
        public static int GetCountById(int itemId)
        {
            Item item;
            if (itemMap.TryGetValue(itemId, out item))
            {
                return item.Count;
            }
            return 0;
        }

        /// <summary>
        /// Sets the count of one item; a count of 0 or less removes it from the bag.
        /// </summary>
        public static void SetCount(int itemId, int count)
        {
            if (count > 0)
            {
                itemMap[itemId] = new Item(itemId, count);
            }
            else
            {
                itemMap.Remove(itemId);
            }
        }

        public static void Clear()
        {
            itemMap.Clear();
        }
    }
}
