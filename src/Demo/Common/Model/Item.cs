namespace Demo.Common.Model
{
    /// <summary>
    /// 背包里的一种道具和它的数量.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// 捕鱼里用到的道具ID.
        /// </summary>
        public static class Id
        {
            public const int zhenzhu = 2;               //珍珠
            public const int zuanshi = 3;               //钻石
            public const int dantou = 94;               //弹头
            public const int zhadan = 95;               //炸弹
            public const int suoding = 96;              //锁定
            public const int bingdong = 97;             //冰冻
            public const int zhaohuan = 98;             //召唤
            public const int qingtongdantou = 99;       //青铜弹头
            public const int baiyindantou = 100;        //白银弹头
            public const int huangjindantou = 101;      //黄金弹头
            public const int baijindantou = 102;        //白金弹头
            public const int kuangbaozhu = 103;         //狂暴珠
            public const int touchankuangbaozhu = 104;  //投产狂暴珠
        }

        public int itemId;
        public int Count;

        public Item(int itemId, int count)
        {
            this.itemId = itemId;
            this.Count = count;
        }
    }
}
