using System.Collections.Generic;

namespace Demo.Common.Model
{
    /// <summary>
    /// The multiple of one cannon tier: the materials to unlock it ("itemId:count", 3 is diamond)
    /// and the gold given on unlock.
    /// </summary>
    public class PaoBeishuInfo
    {
        public int Multiple;        //multiple
        public int Pre;             //previous tier
        public int Next;            //next tier, the top tier is itself
        public string NeedCaiLiao;  //unlock materials
        public long RewardGold;     //unlock reward gold
    }

    /// <summary>
    /// The unlock table of cannon multiples (the hall's multiple config), from low to high.
    /// </summary>
    public class UserCannonBeishu
    {
        public static List<PaoBeishuInfo> paoBeishuList = new List<PaoBeishuInfo>();

        public static void SetList(List<PaoBeishuInfo> list)
        {
            paoBeishuList = new List<PaoBeishuInfo>(list);
            paoBeishuList.Sort((a, b) => a.Multiple.CompareTo(b.Multiple));
        }

        /// <summary>
        /// A missing tier gives an empty info with no next tier and no materials.
        /// </summary>
        public static PaoBeishuInfo GetInfoByBeishu(int beishu)
        {
            foreach (PaoBeishuInfo info in paoBeishuList)
            {
                if (info.Multiple == beishu)
                {
                    return info;
                }
            }
            PaoBeishuInfo empty = new PaoBeishuInfo();
            empty.Multiple = beishu;
            empty.Pre = beishu;
            empty.Next = beishu;
            empty.NeedCaiLiao = string.Empty;
            empty.RewardGold = 0;
            return empty;
        }
    }
}
