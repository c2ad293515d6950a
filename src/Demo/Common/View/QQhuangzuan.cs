/*
 * Shows the player's yellow-diamond level and claim buttons in a single window, and sends the
 * gift-claim requests. State is kept in statics so setData can arrive whether or not the window is
 * open; when it is open, the content is redrawn. Show stores the gift type, draws from the stored
 * state and then asks the server for fresh info. A successful claim shows the reward and requests
 * player, bag and diamond info again.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// QQ yellow-diamond privileges (cps 24). setData keeps the player's own yellow-diamond state;
    /// members get a daily gift (CMD_QQ_HUANGZUAN_GETLIBAO_REQ with the open gift type) and a gift
    /// per experience level (CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ with the level). hasReward lights
    /// the hall button while the daily gift is unclaimed.
    /// </summary>
    public class QQhuangzuan : MonoBehaviour
    {
        /// <summary>
        /// Holds the window's GameObject, not the component. GetOne looks the component up on it
        /// and returns null while no window exists.
        /// </summary>
        public static GameObject instance = null;

        public static bool isHuangZuan = false;
        public static bool hasReward = false;
        /// <summary>
        /// Read by setContent and assigned only in setData.
        /// </summary>
        static QQHuangZuanUserInfo info;

        public GameObject buttonClose;
        public GameObject buttonDaily;
        public GameObject buttonLevel;
        public UISprite spriteLevel;
        public UILabel labelState;

        /// <summary>
        /// Sent unchanged with the daily claim; Show's argument sets it, and it defaults to 1.
        /// </summary>
        int giftType = 1;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonDaily).onClick = OnDaily;
            UIEventListener.Get(buttonLevel).onClick = OnLevel;
        }

        public static QQhuangzuan GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<QQhuangzuan>();
            }
            return null;
        }

        public static void Show(int type)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_QQhuangzuan);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            // The content is drawn from whatever setData last stored, before the info request
            // below is answered.
            GetOne().giftType = type;
            GetOne().setContent();
            PackSender.Send_CMD_QQ_HUANGZUAN_USERINFO_REQ();
        }

        public static void setData(QQHuangZuanUserInfo data)
        {
            info = data;
            isHuangZuan = data.is_yellow == 1;
            // True only for a member whose daily gift is still unclaimed: is_yellow 1 with
            // dailyGet false gives true. A non-member always gives false.
            hasReward = isHuangZuan && !data.dailyGet;
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        /// <summary>
        /// Daily gift reply; reason holds the reward text on success.
        /// </summary>
        public static void setResult(ResultResponse result)
        {
            showResult(result);
        }

        /// <summary>
        /// Level gift reply.
        /// </summary>
        public static void setResult2(ResultResponse result)
        {
            showResult(result);
        }

        static void showResult(ResultResponse result)
        {
            if (result.isSuccessed)
            {
                Window_OpenGift.show(result.reason, "领取成功", string.Empty, 0, null, Window_OpenGift.titleType.congregation, "领 取");
                // After a successful claim, player, bag and diamond info are all requested again.
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                PackSender.Send_CMD_QQ_HUANGZUAN_USERINFO_REQ();
            }
            else
            {
                MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }

        void setContent()
        {
            // Level 3 gives the sprite name zuan-3-3; non-members get an empty sprite name.
            spriteLevel.spriteName = isHuangZuan ? "zuan-" + info.yellow_level + "-" + info.yellow_level : string.Empty;
            labelState.text = isHuangZuan ? "黄钻" + info.yellow_level + "级" + (info.is_year_yellow == 1 ? " 年费" : string.Empty) : "您还不是黄钻用户";
            // The daily button shows only for a member with the gift unclaimed, while the level
            // button shows for any member.
            buttonDaily.SetActive(isHuangZuan && !info.dailyGet);
            buttonLevel.SetActive(isHuangZuan);
        }

        void OnDaily(GameObject go)
        {
            PackSender.Send_CMD_QQ_HUANGZUAN_GETLIBAO_REQ(giftType);
        }

        void OnLevel(GameObject go)
        {
            // Sends the level that UserInfo maps from the player's current exp.
            ExpLevelConfig level = UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp);
            PackSender.Send_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ((int)level.lvl);
        }

        public void OnClose(GameObject go)
        {
            // Cleared before destruction so that the next Show creates a new window.
            instance = null;
            Destroy(gameObject);
        }
    }
}
