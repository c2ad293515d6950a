/*
 * Handles sharing and invites. Static setters receive server replies: share status sets canShow,
 * share and invite configs are stored and redraw an open panel, and share or invite results show a
 * toast or the reward pop-up and refresh player data. Show creates or raises the panel for one
 * ShareType, draws the cached data and requests fresh config and invite details. The share buttons
 * pass the matching config's title, content and url to SdkShare, and the invite button sends a
 * typed code.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using SdkConnect;

namespace Demo.Common.View
{
    /// <summary>
    /// Share and invite panel. The hall button shows while the server allows sharing for the
    /// channel (canShow). The panel shows the share text of the chosen ShareType with its reward,
    /// the player's invite code and how many players it brought, and takes an invite code. The
    /// share itself goes to the share SDK; the reward is the server's answer to CMD_SHARE_REQ.
    /// </summary>
    public class Window_Share : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// Set only by setShareStatus; this class never reads it.
        /// </summary>
        public static bool canShow = false;

        /// <summary>
        /// Both lists persist across closes and start empty, so a first open shows blank share text
        /// and hides the share buttons until the config arrives.
        /// </summary>
        static List<ShareConfig> shareConfigs = new List<ShareConfig>();
        static List<InviteConfig> inviteConfigs = new List<InviteConfig>();

        public GameObject buttonClose;
        public GameObject buttonShareTimeline;
        public GameObject buttonShareSession;
        public GameObject buttonInvite;
        public UIInput inputInviteCode;
        public UILabel labelShareText;
        public UILabel labelShareReward;
        public UILabel labelMyCode;
        public UILabel labelInvitedNum;
        public UILabel labelInviteGold;

        /// <summary>
        /// The type Show last asked for; setContent and the share buttons look it up in
        /// shareConfigs.
        /// </summary>
        ShareType currentType = ShareType.lqhb;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonShareTimeline).onClick = OnShareTimeline;
            UIEventListener.Get(buttonShareSession).onClick = OnShareSession;
            UIEventListener.Get(buttonInvite).onClick = OnInvite;
        }

        public static Window_Share GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_Share>();
            }
            return null;
        }

        public static void Show(ShareType type)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_Share);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().currentType = type;
            GetOne().setContent();
            PackSender.Send_CMD_SHARE_CONFIG_REQ();
            PackSender.Send_CMD_INVITE_USERDETAIL_REQ();
        }

        public static void setShareStatus(ShareStatus status)
        {
            canShow = status.canShare;
        }

        public static void setShareConfig(List<ShareConfig> configs)
        {
            shareConfigs = configs ?? new List<ShareConfig>();
            // refresh redraws only when the panel is open; while closed, the list waits for the
            // next Show.
            refresh();
        }

        public static void setInviteConfig(List<InviteConfig> configs)
        {
            inviteConfigs = configs ?? new List<InviteConfig>();
            refresh();
        }

        public static void setInviteResult(ResultResponse result)
        {
            // The server's reason is shown whether or not the invite worked.
            MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
            if (result.isSuccessed)
            {
                // After a successful invite, user info, bag and invite details are requested
                // again.
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                PackSender.Send_CMD_INVITE_USERDETAIL_REQ();
            }
        }

        public static void setShareResult(ResultResponse result)
        {
            if (result.isSuccessed)
            {
                // On success reason carries the rewards as item text, which the string overload of
                // Window_OpenGift.show parses; the pop-up queues behind any open one.
                Window_OpenGift.show(result.reason, "分享成功", string.Empty, 0, null, Window_OpenGift.titleType.congregation, "领 取");
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
            else
            {
                MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }

        static void refresh()
        {
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        /// <summary>
        /// Returns the first config whose shareType equals the enum value; with none, config is the
        /// default and the result false.
        /// </summary>
        static bool findConfig(ShareType type, out ShareConfig config)
        {
            for (int i = 0; i < shareConfigs.Count; i++)
            {
                if (shareConfigs[i].shareType == (int)type)
                {
                    config = shareConfigs[i];
                    return true;
                }
            }
            config = default(ShareConfig);
            return false;
        }

        void setContent()
        {
            ShareConfig config;
            bool has = findConfig(currentType, out config);
            labelShareText.text = has ? config.content : string.Empty;
            // The reward string is parsed as item text, but only its first item is shown.
            List<CommonItemNum> reward = ArrayUtil.GetItemList(has ? config.reward : string.Empty);
            labelShareReward.text = reward.Count > 0 ? FormatOutput.GetItemShow(reward[0].itemId, reward[0].itemNum) : string.Empty;
            buttonShareTimeline.SetActive(has);
            buttonShareSession.SetActive(has);

            // Only the first invite config is used; without one the code is blank and both counts
            // show 0.
            if (inviteConfigs.Count > 0)
            {
                labelMyCode.text = inviteConfigs[0].inviteCode.ToString();
                labelInvitedNum.text = inviteConfigs[0].invitedNum.ToString();
                labelInviteGold.text = FormatOutput.ShowGold(inviteConfigs[0].rewardGold);
            }
            else
            {
                labelMyCode.text = string.Empty;
                labelInvitedNum.text = "0";
                labelInviteGold.text = "0";
            }
        }

        void OnShareTimeline(GameObject go)
        {
            ShareConfig config;
            if (findConfig(currentType, out config))
            {
                // Timeline and session differ only in the SdkShare target; with no config for the
                // type the click does nothing.
                SdkShare.doShareToWXSTimeline(config.title, config.content, config.url);
            }
        }

        void OnShareSession(GameObject go)
        {
            ShareConfig config;
            if (findConfig(currentType, out config))
            {
                SdkShare.doShareToWXSSession(config.title, config.content, config.url);
            }
        }

        void OnInvite(GameObject go)
        {
            uint code;
            // The code must be a whole non-negative number after trimming: " 12345 " is sent as
            // 12345, while "abc" or "-5" only show the toast.
            if (!uint.TryParse(inputInviteCode.value.Trim(), out code))
            {
                MessageToast.Show("请输入正确的邀请码", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            PackSender.Send_CMD_INVITE_ACTIVE_REQ(code);
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
