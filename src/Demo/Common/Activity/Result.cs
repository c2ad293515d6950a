/*
 * Outcome of an activity purchase: success flag, reason, item id and goods id.
 */
namespace Demo.Common.Activity
{
    public struct Result
    {
        public string reason;

        /// <summary>
        /// 购买的道具ID
        /// </summary>
        public int itemId;

        public bool isSuccess;

        public int goodsId;
    }
}
