using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.View
{
    /// <summary>
    /// Mini-games (the hall's SmallGamePanel object). Show asks the server which game bundles
    /// there are (CMD_ASSETBUNDLEVERSIONINFO_REQ); the reply (SetABVerInfo) keeps them for the
    /// downloads, closes the waiting window and opens the panel.
    /// Its game buttons carry a GameInfo gameType: a small game's type, or -400 the tower and
    /// -500 the dragon palace, which GameListPanel.SelectGame downloads first.
    /// </summary>
    public class SmallGamePanel : MonoBehaviour
    {
        private static List<AssetBundleVersionInfo> abVerInfo = new List<AssetBundleVersionInfo>();

        public GameObject ButtonBack;
        public GameObject[] gameButtons;

        void Start()
        {
            UIEventListener.Get(ButtonBack).onClick = onBack;
            foreach (GameObject button in gameButtons)
            {
                UIEventListener.Get(button).onClick = GameListPanel.GetOne().SelectGame;
            }
        }

        /// <summary>
        /// A button shows when the common config displays its game.
        /// </summary>
        void OnEnable()
        {
            foreach (GameObject button in gameButtons)
            {
                int gameType = button.GetComponent<GameInfo>().gameType;
                if (gameType == -400)
                {
                    gameType = (int)GameType.PaTa;
                }
                else if (gameType == -500)
                {
                    gameType = (int)GameType.LongGong_JinBi;
                }
                button.SetActive(GameCommonConfig.GetSmallGameDisplayByGameType(gameType).display);
            }
        }

        void onBack(GameObject go)
        {
            HallController.GetOne().ShowMainPanel();
        }

        public static void Show()
        {
            PackSender.Send_CMD_ASSETBUNDLEVERSIONINFO_REQ();
        }

        public static void SetABVerInfo(List<AssetBundleVersionInfo> infos)
        {
            abVerInfo = infos ?? new List<AssetBundleVersionInfo>();
            Window_Waiting.Close();
            HallController hall = HallController.GetOne();
            if (hall != null)
            {
                hall.ShowSmallGamePanel();
            }
        }

        /// <summary>
        /// The bundle info named name, or null when the server listed none.
        /// </summary>
        public static AssetBundleVersionInfo? GetABVerInfo(string name)
        {
            foreach (AssetBundleVersionInfo info in abVerInfo)
            {
                if (info.name == name)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
