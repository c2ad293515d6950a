using System.Collections.Generic;

namespace Demo.Common.Model
{
    /// <summary>
    /// 本机玩家背包里的道具数量, 按道具ID. 背包消息 (CMD_GET_BAGITEM_REP) 到达时整体替换.
    /// </summary>
    public class UserItems
    {
        public static Dictionary<int, Item> itemMap = new Dictionary<int, Item>();

        /// <summary>
        /// 没有的道具返回 0.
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
        /// 设置一种道具的数量; 数量不大于 0 时从背包去掉.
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
