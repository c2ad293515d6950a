/*
 * Per-item record pairing goods and item ids with name, cost, count and bought flag.
 */
namespace Demo.Common.Activity
{
    public struct UserBuyedInfo
    {
        public string itemName;

        public int goodsId;

        public int itemID;

        public int costJinbi;

        public int getNum;

        public bool isBuyed;
    }
}
