using Demo.Lib;
using Demo.Common.Model;

/// <summary>
/// 巨龙场(龙宫宠物)的龙晶: 在这个场里金币显示为龙晶 (Pao.UpdateScore 写入).
/// </summary>
public class MoJingModel : Singleton<MoJingModel>
{
    /// <summary>
    /// 白金弹头的道具ID, 可以兑换龙晶.
    /// </summary>
    public const int BaiJinDaoDanItemId = 102;

    public long MoJingNum = 0;

    /// <summary>
    /// 背包里白金弹头的数量.
    /// </summary>
    public int GetBaiJinDaoDanNum()
    {
        return UserItems.GetCountById(BaiJinDaoDanItemId);
    }
}
