/*
 * Applies the title id the server reports as in use. The id is kept in a static field and copied
 * to the role. It is also stored in UserTitleData, both as a number and as a sprite name built as
 * "userTitle_" plus the id. The main panel's title sprite is updated only when that sprite exists.
 */
using DevelopEngine;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class Handle_CMD_TITLE_USER_NOW_USE_REP : ProcAbs
    {
        /// <summary>
        /// This is the last id received. Because it is static, it is shared by every instance and
        /// keeps its value between packets.
        /// </summary>
        public static int nowUserTitle;
        public override void Handle(NetPackage np)
        {
            nowUserTitle = (int)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(int));
            UserInfo.Role.TitleId = nowUserTitle;
            DevelopEngine.MonoSingleton<UserTitleData>.Instance.NowadayUserTitle = "userTitle_" + nowUserTitle;

            DevelopEngine.MonoSingleton<UserTitleData>.Instance.nowTitle = nowUserTitle;
            if (Window_MainPanel.sprite_UserTitle != null)
            {
                // Example: id 0 gives "userTitle_0", which hides the sprite, while id 5 shows the
                // sprite named "userTitle_5".
                if (DevelopEngine.MonoSingleton<UserTitleData>.Instance.NowadayUserTitle == "userTitle_0")
                {
                    Window_MainPanel.sprite_UserTitle.gameObject.SetActive(false);
                }
                else
                {
                    Window_MainPanel.sprite_UserTitle.gameObject.SetActive(true);
                    Window_MainPanel.sprite_UserTitle.spriteName = DevelopEngine.MonoSingleton<UserTitleData>.Instance.NowadayUserTitle;
                }
            }
        }
    }
}
