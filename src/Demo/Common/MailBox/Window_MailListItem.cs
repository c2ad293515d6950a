/*
 * Displays one mail row in the list and holds its state: the mail's data, whether it has rewards,
 * which button state the detail view should use, and whether the row is selected. SetMailInfoData
 * stores the mail and draws the title, date, envelope icon, status text and highlight.
 * Window_MailBoxPanel changes the public flags and calls the draw methods again when a mail is
 * read, collected or selected.
 */
using UnityEngine;
using System;

namespace Demo.Common.MailBox
{
    /// <summary>
    /// 邮箱界面的左侧邮件列表
    /// </summary>
    public class Window_MailListItem : MonoBehaviour
    {
        #region 成员
        /// <summary>
        /// 该邮件是否包含奖励
        /// </summary>
        [HideInInspector]
        public bool hasRewards = false;

        /// <summary>
        /// 详情界面右上的领取或删除状态
        /// </summary>
        [HideInInspector]
        public int singleBtnStatu = 0;

        /// <summary>
        /// 是否为选中状态
        /// </summary>
        [HideInInspector]
        public bool isChoose = false;

        /// <summary>
        /// 选中状态的底图
        /// </summary>
        public GameObject choose_S;
        /// <summary>
        /// 邮件类型 是否已读
        /// </summary>
        public UISprite mailType_S;
        /// <summary>
        /// 邮件标题
        /// </summary>
        public UILabel mailTitle_L;
        /// <summary>
        /// 邮箱时间
        /// </summary>
        public UILabel mailTime_L;
        /// <summary>
        /// 邮件状态（已读、未读、已领、未领）
        /// </summary>
        public UILabel mailStatu_L;

        /// <summary>
        /// 记录单个邮箱的所有数据
        /// </summary>
        [HideInInspector]
        public MailList seltMallInfo = new MailList();

        #endregion

        public void SetMailInfoData(MailList mailData)
        {
            seltMallInfo = mailData;
            SetMailListItemData();
        }

        /// <summary>
        /// 设置列表数据
        /// </summary>
        public void SetMailListItemData()
        {
            mailTitle_L.text = seltMallInfo.title;
            // createTime is used as DateTime ticks, and only the date part is shown.
            mailTime_L.text = new DateTime(seltMallInfo.createTime).ToString("yyyy-MM-dd") ;//显示时间
            // Any non-empty itemList counts as having rewards, because Split always returns at
            // least one element. A mail whose rewards are still uncollected gets button state 1.
            if (seltMallInfo.itemList.Length > 0)//是否有邮件奖励
            {
                if (!seltMallInfo.userReceived)
                {
                    singleBtnStatu = 1;
                }
                string[] rewardArr = seltMallInfo.itemList.Split('|');//需领奖内容
                if (rewardArr.Length > 0)
                {
                    hasRewards = true;
                }
            }
            MailSpriteStatu();
            GetMailTextStatu();
            IsChooseHigh();
        }
        
        /// <summary>
        /// 邮件的领取删除及读取状态
        /// </summary>
        public void GetMailTextStatu()
        {
            // Reward mails show whether their rewards were collected, and all other mails show
            // whether they were read. A reward mail therefore never shows the read status, even
            // after it has been opened.
            if (hasRewards)
            {
                if (seltMallInfo.userReceived)
                {
                    mailStatu_L.text = "已领取";
                }
                else
                {
                    mailStatu_L.text = "未领取";
                }
            }
            else
            {
                if (seltMallInfo.userRead)
                {
                    mailStatu_L.text = "已读";
                }
                else
                {
                    mailStatu_L.text = "未读";
                }
            }
        }
        /// <summary>
        /// 是否已读设置
        /// </summary>
        public void MailSpriteStatu()
        {
            if (seltMallInfo.userRead)
            {
                mailType_S.spriteName = "xinfeng-kai";
            }
            else
            {
                mailType_S.spriteName = "xinfeng";
            }
        }

        /// <summary>
        /// 是否选中判断
        /// </summary>
        public void IsChooseHigh()
        {
            // The highlight is turned off first and then turned back on only when isChoose is
            // true, so clearing the flag and calling this again removes the highlight.
            choose_S.SetActive(false);

            if (isChoose)
            {
                choose_S.SetActive(true);
            }
        }
      
    }
}
