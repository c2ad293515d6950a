/*
 * Turns counts into display strings. Money amounts are shown either with group separators or
 * shortened into ten-thousand and hundred-million units. Item quantities get a unit suffix chosen
 * from the item id and its UseType. The three money formatters share the same logic; ShowFieldGold
 * differs only in the character it uses for ten thousand.
 */
using System;
using Demo.Common.Model;

namespace Demo.Lib
{
    public class FormatOutput
    {
        /// <summary>
        /// With detail, the pattern inserts group separators, so 1234567 becomes 1,234,567.
        /// Otherwise integer division truncates: 56789 becomes 5 plus the ten-thousand unit,
        /// 123456789 becomes 1 plus the hundred-million unit, and 10^12 or more gives a fixed
        /// label. Negative values are below 10000 and print in full.
        /// </summary>
        public static string ShowGold(long gold, bool detail = true)
        {
            if (detail)
            {
                return gold.ToString("###,###,###,##0");
            }

            if (gold < 10000)
            {
                return gold.ToString();
            }

            if (gold < 100000000L)
            {
                return gold / 10000L + "万";
            }

            if (gold < 1000000000000L)
            {
                return gold / 100000000L + "亿";
            }

            return "土豪";
        }


        public static string ShowYuanbao(long gold, bool detail = true)
        {
            if (detail)
            {
                return gold.ToString("###,###,###,##0");
            }
            if (gold < 10000)
            {
                return gold.ToString();
            }

            if (gold < 100000000L)
            {
                return gold / 10000L + "万";
            }

            if (gold < 1000000000000L)
            {
                return gold / 100000000L + "亿";
            }

            return "土豪";
        }
        //花费
        public static string ShowHuaFei(long num)
        {
            return num.ToString();
        }
        //皮肤转化
        public static string ShowPiFu(long num)
        {
            // Divides by 24 in float and rounds up, so 25 gives 2 and 0 gives 0, while
            // GetItemShowNum below truncates 25 to 1.
            return Math.Ceiling((double)(num / 24f)).ToString();
        }

        public static string ShowFieldGold(long gold, bool detail = true)
        {
            if (detail)
            {
                return gold.ToString("###,###,###,##0");
            }

            if (gold < 10000)
            {
                return gold.ToString();
            }

            if (gold < 100000000L)
            {
                return gold / 10000L + "萬";
            }

            if (gold < 1000000000000L)
            {
                return gold / 100000000L + "亿";
            }

            return "土豪";
        }

        //获取处理后物品的 显示到UI 
        public static string GetItemShow(int itemId, long num)
        {
            string result;
            // Item 2 is checked before any lookup; other ids may call Items.getItemById twice.
            if (itemId == 2)
            {
                result = ShowHuaFei(num) + "个";
            }
            else if(Items.getItemById(itemId).UseType == 17)
            {
                result = ShowPiFu(num) + "天";
            }
            else if (Items.getItemById(itemId).UseType == 20)
            {
                result = num + "倍";
            }
            else
            {
                result = "x" + num;
            }
            return result;
        }
        //获取处理后物品的 显示
        public static int GetItemShowNum(int itemId, int num)
        {
            int n = num;
            if (Items.getItemById(itemId).UseType == 17)
            {
                n = num / 24;
            }
            return n;
        }
    }
}
