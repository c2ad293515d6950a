using System.Collections.Generic;

namespace Demo.Common.Model
{
    /// <summary>
    /// 一档炮的倍数: 解锁它要的材料 ("道具ID:数量", 3 是钻石) 和解锁送的金币.
    /// </summary>
    public class PaoBeishuInfo
    {
        public int Multiple;        //倍数
        public int Pre;             //上一档
        public int Next;            //下一档, 最高档为自己
        public string NeedCaiLiao;  //解锁材料
        public long RewardGold;     //解锁奖励金币
    }

    /// <summary>
    /// 炮倍数的解锁表 (大厅的倍数配置), 按倍数从低到高.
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
        /// 没有这一档时返回一档没有下一档、不要材料的空信息.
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
