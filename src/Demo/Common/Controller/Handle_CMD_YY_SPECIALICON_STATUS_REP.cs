/*
 * Stores one decoded bool in the static status field, which starts false and keeps the last value
 * received, and logs that value.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_YY_SPECIALICON_STATUS_REP : ProcAbs
    {
        public static bool status = false;
        public override void Handle(NetPackage np)
        {
            status = (bool)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(bool));
            DebugLog.Info("yy频道开关" + status);
        }
    }
}
