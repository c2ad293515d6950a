using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Network;

namespace Demo.Common.Model
{
    /// <summary>
    /// 首充团购数据, filled by the CMD_GROUPBUY_* handlers. startRemaining and timeRemaining are the
    /// activity's start and end as DateTime ticks.
    /// </summary>
    public class GroupPayData : MonoSingleton<GroupPayData>
    {
        public long startRemaining;
        public long timeRemaining;
        public GroupBuyInfo groupBuyInfo;
        public long payCount;                   //自己消费的元宝
        public int personCount;                 //团购人数
        public List<GroupBuyConfig> buttonConfig = new List<GroupBuyConfig>();

        /// <summary>
        /// 收到按钮配置信息: replaces the tier list.
        /// </summary>
        public void GetButtonConfig(List<GroupBuyConfig> configList)
        {
            buttonConfig = configList;
        }
    }
}
