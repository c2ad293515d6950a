/*
 * Displays one reward entry in the mail detail view. The entry string has the form "itemId:count".
 * The item's UseType decides whether the count is shown as is or converted to days, and the icon
 * comes from the item's ImgID when Items.itemDict contains the id.
 */
using UnityEngine;
using Demo.Common.Model;
using System;

namespace Demo.Common.MailBox
{
    /// <summary>
    /// 邮件详情面板的内容抽取出来之后的脚本，每个单独的道具显示逻辑
    /// </summary>
    public class Window_MailRewardItem : MonoBehaviour
    {
        #region 成员
        /// <summary>
        /// 记录奖励类型的数据
        /// </summary>
        [HideInInspector]
        public string rewardData;

        /// <summary>
        /// 道具图片
        /// </summary>
        public UISprite rewardIcon;
        /// <summary>
        /// 道具数量
        /// </summary>
        public UILabel rewardNum;
        #endregion

        /// <summary>
        /// 设置单个道具的数据，并调用显示函数
        /// </summary>
        /// <param name="reward"></param>
        public void SetRewardItemInfo(string reward)
        {
            rewardData = reward;
            ShowRewardItemInfo();
        }

        /// <summary>
        /// 显示单个道具的数据
        /// </summary>
        void ShowRewardItemInfo()
        {
            string[] rewards = rewardData.Split(':');//道具内容
            // For UseType 17, the count is divided by 24 and rounded up. For example, "id:30"
            // gives 1.25, which is shown as "x 2天".
            if (Items.getItemById(int.Parse(rewards[0])).UseType == 17)
            {
                double num = Math.Ceiling((int.Parse(rewards[1]) / 24.0f));
                rewardNum.text = "x " +num+"天";
            }
            else
            {
                rewardNum.text = "x " + rewards[1];
            }
            
            // The icon is only replaced when the id is a key in Items.itemDict; otherwise the
            // prefab's sprite stays.
            if (Items.itemDict.ContainsKey(int.Parse(rewards[0])))
            {
                UISprite icon = rewardIcon;
                Demo.Common.Network.ItemInfo itemData = Items.getItemById(int.Parse(rewards[0]));
                    icon.spriteName = itemData.ImgID.ToString();

            }
        }
    }
}
