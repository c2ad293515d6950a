using Demo.Lib;
using Demo.Common.Model;

/// <summary>
/// Dragon crystals of the giant dragon room (dragon palace pets): in this room gold shows as
/// dragon crystals (written by Pao.UpdateScore).
/// </summary>
public class MoJingModel : Singleton<MoJingModel>
{
    /// <summary>
    /// Item id of the platinum warhead, which can be exchanged for dragon crystals.
    /// </summary>
    public const int BaiJinDaoDanItemId = 102;

    public long MoJingNum = 0;

    /// <summary>
    /// Platinum warheads in the bag.
    /// </summary>
    public int GetBaiJinDaoDanNum()
    {
        return UserItems.GetCountById(BaiJinDaoDanItemId);
    }
}
