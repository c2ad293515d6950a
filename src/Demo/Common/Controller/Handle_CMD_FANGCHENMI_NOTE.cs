/*
 * Shows the server's anti-addiction notice to the player in a message box, taking the whole packet
 * body as its text.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	/// <summary>
	/// Anti-addiction notice: the body is UTF-16 text
	/// </summary>
	public class Handle_CMD_FANGCHENMI_NOTE : ProcAbs
	{
		public Handle_CMD_FANGCHENMI_NOTE () { }
		
		public override void Handle(NetPackage np)
		{
			// Trailing NUL characters are trimmed so that any zero padding after the UTF-16 text
			// does not show.
			string note = System.Text.Encoding.Unicode.GetString(np.GetContent()).TrimEnd('\0');
			MessageBox.Show("防沉迷提示", note, 1, "确定", null, null, "确认", null, null);
		}
	}
}
