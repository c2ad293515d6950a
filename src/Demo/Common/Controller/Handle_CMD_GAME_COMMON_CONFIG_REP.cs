/*
 * Decodes the whole packet body as UTF-16 little-endian text (Encoding.Unicode) and passes the
 * resulting JSON string to GameCommonConfig.SetConfigJson.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.Model;
	public class Handle_CMD_GAME_COMMON_CONFIG_REP : ProcAbs
	{
		
		public Handle_CMD_GAME_COMMON_CONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
			string json = System.Text.Encoding.Unicode.GetString (np.GetContent ());
			GameCommonConfig.SetConfigJson (json);
		}
	}
}
