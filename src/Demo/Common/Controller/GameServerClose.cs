/*
 * Handles the game-server-closed packet: fires the one-shot static callback if one is set, then
 * loads the main scene showing the main panel.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.Common.Controller
{
    public class GameServerClose : ProcAbs
    {
        public delegate void OnBackDelegate();
        public static OnBackDelegate OnGameServerCloseCallback = null;

        public override void Handle(NetPackage np)
        {
            DebugLog.Info("游戏服务器关闭");

            if (OnGameServerCloseCallback != null)
            {
                OnGameServerCloseCallback();
                // Cleared after it fires, so each registration runs once.
                OnGameServerCloseCallback = null;
            }

            SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Main);    
        }
    }

}
