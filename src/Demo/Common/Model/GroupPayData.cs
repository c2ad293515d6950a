using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Network;

namespace Demo.Common.Model
{
    /// <summary>
    /// First-recharge group-buy data, filled by the CMD_GROUPBUY_* handlers. startRemaining and
    /// timeRemaining are the activity's start and end as DateTime ticks.
    /// </summary>
    public class GroupPayData : MonoSingleton<GroupPayData>
    {
        public long startRemaining;
        public long timeRemaining;
        public GroupBuyInfo groupBuyInfo;
        public long payCount;                   //ingots the player spent
        public int personCount;                 //group-buy head count
        public List<GroupBuyConfig> buttonConfig = new List<GroupBuyConfig>();

        /// <summary>
        /// Button config received: replaces the tier list.
        /// </summary>
        public void GetButtonConfig(List<GroupBuyConfig> configList)
        {
            buttonConfig = configList;
        }
    }
}
