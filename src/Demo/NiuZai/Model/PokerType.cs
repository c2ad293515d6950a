namespace Demo.NiuZai.Model
{
	/// <summary>
	/// Hand types 1 to 10 as the server sends them (redType/blueType); PokerTypePanel indexes its
	/// sprite lists with the same numbers.
	/// </summary>
	public enum PokerType
	{
		GaoPai = 1,					//高牌
		DuiZi = 2,					//对子
		LiangDui = 3,				//两对
		SanTiao = 4,				//三条
		ShunZi = 5,					//顺子
		TongHua = 6,				//同花
		HuLu = 7,					//葫芦
		JinGang = 8,				//金刚
		TongHuaShun = 9,			//同花顺
		HuangJiaTongHuaShun = 10,	//皇家同花顺
	}
}
