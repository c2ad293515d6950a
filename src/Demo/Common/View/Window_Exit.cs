using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.View
{
    /// <summary>
    /// Exit: the logout and quit prompts (message boxes) and the logout itself.
    /// </summary>
    public class Window_Exit
    {
        /// <summary>
        /// True while the link may close without it being a fault (a logout): the hall then
        /// shows no "connection closed" box. A login sets it back to false.
        /// </summary>
        public static bool canCancel = false;

        /// <summary>
        /// Whether the player entered a game since logging in.
        /// </summary>
        public static bool playedGame = false;

        /// <summary>
        /// Asks whether to log out of the account (settings' exit button).
        /// </summary>
        public static void show()
        {
            MessageBox.Show("退出登录", "确定要退出当前账号吗？", 3, "取消", null, null, "确定", OnFinish, null);
        }

        /// <summary>
        /// Asks whether to quit the game (the system's back / close).
        /// </summary>
        public static void showQuit()
        {
            string content = playedGame ? "确定要退出游戏吗？" : "还没开始游戏，确定要离开吗？";
            MessageBox.Show("退出游戏", content, 3, "取消", null, null, "确定", Main.ApplicationQuit, null);
        }

        /// <summary>
        /// Logs out: closes the link without a "connection closed" box, forgets the game and the
        /// login replies, and reloads the hall at the guest panel (which logs in again by itself
        /// when Window_Guest.autoLogin is set).
        /// </summary>
        public static void OnFinish(GameObject button)
        {
            canCancel = true;
            playedGame = false;
            GlobalSocket.isNormalPlaying = false;
            GlobalSocket.GetInstance(false).close();
            BaseRecvData.Clear();
            Manager.Clear();
            DragonBall_Old.clearBall();
            Game.GetOne().SetGameId(0);
            Game.GetOne().SetGameType(GameType.NULL);
            Window_Waiting.Close();
            SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Guest, true);
        }
    }
}
