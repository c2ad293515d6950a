/*
 * Receives the list of goods ids already bought and keeps at most one of the ids 134 and 156,
 * depending on which of them Window_bydjsLiBao.goods1 holds. It then stores the list on that
 * window and refreshes it with Show(2), but only while an instance exists.
 */
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Common.Controller
{
    public class Handle_CMD_GET_FIRSTCHARGE_LIST_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<int> alreadyBuy = NetUtil.BytesToStructs<int>(np.GetContent(), 0, typeof(int));
            // Example: with goods1 at 156, the list [134, 156] becomes [156]. Remove takes out
            // only the first 134, so a second copy would stay.
            if (Window_bydjsLiBao.goods1 == 156 && alreadyBuy.IndexOf(134) != -1)
            {
                alreadyBuy.Remove(134);
            }
            if (Window_bydjsLiBao.goods1 == 134 && alreadyBuy.IndexOf(156) != -1)
            {
                alreadyBuy.Remove(156);
            }

            Window_bydjsLiBao.alreadyBuy = alreadyBuy;
            if (Window_bydjsLiBao.instance != null)
            {
                Window_bydjsLiBao.Show(2);
            }
        }
    }
}
