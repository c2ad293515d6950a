/*
 * Holds one bag entry as a pair of item id and count, and names the fixed item ids that fishing
 * code compares against. The Item.Id values are compile-time constants, so they are copied into
 * every caller at build time.
 */
namespace Demo.Common.Model
{
    /// <summary>
    /// One kind of item in the bag and its count.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Item ids used in fishing.
        /// </summary>
        public static class Id
        {
            public const int zhenzhu = 2;               //pearl
            public const int zuanshi = 3;               //diamond
            public const int dantou = 94;               //warhead
            public const int zhadan = 95;               //bomb
            public const int suoding = 96;              //lock
            public const int bingdong = 97;             //freeze
            public const int zhaohuan = 98;             //summon
            public const int qingtongdantou = 99;       //bronze warhead
            public const int baiyindantou = 100;        //silver warhead
            public const int huangjindantou = 101;      //gold warhead
            public const int baijindantou = 102;        //platinum warhead
            public const int kuangbaozhu = 103;         //frenzy pearl
            public const int touchankuangbaozhu = 104;  //super frenzy pearl
        }

        /// <summary>
        /// Compared against the Item.Id constants, but the constructor accepts any int, with no
        /// check that it is one of them.
        /// </summary>
        public int itemId;
        /// <summary>
        /// Stored exactly as given by the constructor, with no range check, so a zero or negative
        /// count is kept as is.
        /// </summary>
        public int Count;

        public Item(int itemId, int count)
        {
            this.itemId = itemId;
            this.Count = count;
        }
    }
}
