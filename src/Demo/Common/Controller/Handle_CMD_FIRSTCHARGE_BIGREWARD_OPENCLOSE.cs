/*
 * Reads one int from the packet body and toggles the first-buy panel: a value of 1 shows it, and
 * any other value, including 0 or a negative number, closes it.
 */
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            int isOpen = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
            if (isOpen == 1)
            {
                Window_bydjsFirstBuyPanel.Show();
            }
            else
            {
                Window_bydjsFirstBuyPanel.OnClose();
            }
        }
    }
}
