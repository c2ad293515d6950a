namespace Demo.NiuZai.Model
{
	/// <summary>
	/// Hand types 1 to 10 as the server sends them (redType/blueType).
	/// </summary>
	public enum PokerType
	{
		GaoPai = 1,					//high card
		DuiZi = 2,					//pair
		LiangDui = 3,				//two pairs
		SanTiao = 4,				//three of a kind
		ShunZi = 5,					//straight
		TongHua = 6,				//flush
		HuLu = 7,					//full house
		JinGang = 8,				//four of a kind
		TongHuaShun = 9,			//straight flush
		HuangJiaTongHuaShun = 10,	//royal flush
	}
}
