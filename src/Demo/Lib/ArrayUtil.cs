using System;
using System.Collections.Generic;
using Demo.Common.Network;

namespace Demo.Lib
{
    public static class ArrayUtil
    {
        /// <summary>
        /// An item list in its text form "itemId:itemNum|itemId:itemNum..." (as mails and configs
        /// send it, for example "1:5000|2:10"). Empty or malformed entries are skipped.
        /// </summary>
        public static List<CommonItemNum> GetItemList(this string text)
        {
            List<CommonItemNum> list = new List<CommonItemNum>();
            if (string.IsNullOrEmpty(text))
            {
                return list;
            }
            foreach (string entry in text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(':');
                int itemId;
                long itemNum;
                if (parts.Length < 2 || !int.TryParse(parts[0].Trim(), out itemId) || !long.TryParse(parts[1].Trim(), out itemNum))
                {
                    continue;
                }
                CommonItemNum item = new CommonItemNum();
                item.itemId = itemId;
                item.itemNum = itemNum;
                list.Add(item);
            }
            return list;
        }
    }
}
