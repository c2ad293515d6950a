/*
 * Sets up the main panel when it wakes: it shows or hides the real-name button depending on the
 * SDK, applies or resets the user title sprite, and registers the static instance. It may also
 * show a bind-phone prompt once per role per day, and then refreshes tip positions and the push
 * display.
 */
using Demo.Common.Model;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using DevelopEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// 主面板
    /// </summary>
    public class Window_MainPanel : MonoBehaviour
    {
        public static GameObject instance = null;
        public static UISprite sprite_UserTitle;

        void Awake()
        {
            //实名认证按钮
            if (!SdkConnect.SdkOthers.IsDefault())
            {
                Global.FindChild(transform, "UserRealNameVerify").SetActive(false);
            }
            else
            {
                Global.FindChild(transform, "UserRealNameVerify").SetActive(true);
            }

            sprite_UserTitle = Global.FindChild<UISprite>(transform, "Sprite_UserTitle");
            // If the current title is the default one or fails validation, the sprite is hidden
            // and the stored title is reset to the default.
            if (UserTitleData.Instance.NowadayUserTitle == "userTitle_0" || !UserTitleData.Instance.IsNowadayUserTitle())
            {
                sprite_UserTitle.gameObject.SetActive(false);
                UserTitleData.Instance.NowadayUserTitle = "userTitle_0";
            }
            else
            {
                sprite_UserTitle.gameObject.SetActive(true);
                sprite_UserTitle.spriteName = UserTitleData.Instance.NowadayUserTitle;
            }
            instance = this.gameObject;

            if (UserInfo.Role != null)
            {
                // The key joins the role id and today's date, so the prompt below can appear at
                // most once per role per calendar day.
                string strKeyA = "UserAlertBindPhone_" + UserInfo.Role.Id + "_" + System.DateTime.Now.ToString("yyyyMMdd");
                if (Window_BindPhone.getCpsIsOpenBindPhone() && UserInfo.Role.DepTolMoney > 0f
                    && !UserInfo.Role.isBindPhone && !LocalStorage.HasKey(strKeyA))
                {
                    // The key is saved before the box opens, so the prompt counts as shown
                    // whatever the player clicks.
                    LocalStorage.SetInt(strKeyA, 1);
                    MessageBox.Show("提示", "为了您的账户安全,请尽快绑定手机!", 3, "取消", null, null,
                        "确定", BindPhone, null);
                }
            }
            TipsWidget.checkTipsPositions();
            // The push counter is set back to zero before showPush runs.
            DragonBall_Old.pushNum = 0;
            DragonBall_Old.showPush();
        }
        void BindPhone(GameObject go)
        {
            // The confirm button of the bind-phone prompt opens the activities board on its
            // bind-phone entry.
            Window_ActivitiesBoardPanel.Show(ActivityType.bindPhone);
        }
    }
}
