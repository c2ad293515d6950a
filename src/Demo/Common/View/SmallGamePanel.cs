using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// 小游戏面板 (the hall's SmallGamePanel object). Show asks the server which game bundles
    /// there are (CMD_ASSETBUNDLEVERSIONINFO_REQ); the reply (SetABVerInfo) keeps them for the
    /// downloads, closes the waiting window and opens the panel.
    /// </summary>
    public class SmallGamePanel : MonoBehaviour
    {
        private static List<AssetBundleVersionInfo> abVerInfo = new List<AssetBundleVersionInfo>();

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
