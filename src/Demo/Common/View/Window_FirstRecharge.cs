using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// The first-recharge offer (mall goods 58, a one-time purchase).
    /// </summary>
    public class Window_FirstRecharge
    {
        public const int FirstRechargeGoodsId = 58;

        /// <summary>
        /// True while the offer can still be bought: the mall lists it and the server's bought
        /// list (CMD_GET_FIRSTCHARGE_LIST_REP) does not contain it.
        /// </summary>
        public static bool hasFirstRecharge
        {
            get
            {
                MallConfig goods = MallGoods.getMallGoodsById(FirstRechargeGoodsId);
                return goods.goodsId == FirstRechargeGoodsId && Window_bydjsLiBao.alreadyBuy.IndexOf(FirstRechargeGoodsId) == -1;
            }
        }
    }
}
