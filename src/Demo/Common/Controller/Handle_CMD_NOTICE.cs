/*
 * Decodes one CMDNOTICE record from the packet body and passes it unchanged to
 * Window_Notice.addNotice.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Marquee notice
	/// </summary>
	public class Handle_CMD_NOTICE : ProcAbs
	{
		public Handle_CMD_NOTICE () { }
		
		public override void Handle(NetPackage np)
		{
			CMDNOTICE notice = (CMDNOTICE)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(CMDNOTICE));
			Window_Notice.addNotice(notice);
		}
	}
}
