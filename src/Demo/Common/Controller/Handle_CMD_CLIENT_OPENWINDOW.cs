/*
 * Reads an int from the start of the packet body, casts it unchanged to GamePandora.OPTION_TYPE
 * and opens GamePandora with that option.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using Demo.Common.Model;
	public class Handle_CMD_CLIENT_OPENWINDOW : ProcAbs
	{
		public Handle_CMD_CLIENT_OPENWINDOW () { }
		
		public override void Handle(NetPackage np)
		{
            int param = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
            GamePandora.OPTION_TYPE type = (GamePandora.OPTION_TYPE)param;
            GamePandora.Open(type);
		}
	}
}
