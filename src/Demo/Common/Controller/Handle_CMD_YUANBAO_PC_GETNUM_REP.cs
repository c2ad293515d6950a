/*
 * Reads a long from offset 0 of the body, logs it, and stores it in UserInfo.PCyuanbao, replacing
 * any earlier value.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.Model;
	public class Handle_CMD_YUANBAO_PC_GETNUM_REP : ProcAbs
	{
		public Handle_CMD_YUANBAO_PC_GETNUM_REP () { }
		
		public override void Handle(NetPackage np)
		{
            long nun = (long)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(long));
            DebugLog.Info("获取自己的元宝数" + nun);
            UserInfo.PCyuanbao = nun;
		}
	}
}
