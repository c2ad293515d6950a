using System.Collections;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Sits on a hall game button of a downloaded game (GameInfo.gameType -400 the tower, -500
    /// the dragon palace). GameListPanel sets the game type and turns the button's "Loading"
    /// child on; this then fetches the game's bundle (when the server listed one,
    /// SmallGamePanel.GetABVerInfo by the game type's name), showing the progress on that child.
    /// The dragon palace then opens the small-game scene; only one download runs at a time
    /// (isDownloading, cleared when the scene has loaded). The tower instead enters its game
    /// (GameListPanel.enterGame; the table reply opens its scene) and clears isDownloading at once.
    /// </summary>
    public class Downloader : MonoBehaviour
    {
        public static bool isDownloading = false;

        private GameObject loading;

        void Update()
        {
            if (isDownloading)
            {
                return;
            }
            if (loading == null)
            {
                Transform t = transform.Find("Loading");
                loading = t != null ? t.gameObject : null;
            }
            if (loading != null && loading.activeSelf)
            {
                StartCoroutine(DownloadAndEnter());
            }
        }

        IEnumerator DownloadAndEnter()
        {
            isDownloading = true;
            GameType type = Game.GetOne().GetGameType();
            AssetBundleVersionInfo? info = SmallGamePanel.GetABVerInfo(type.ToString());
            if (info.HasValue && !string.IsNullOrEmpty(info.Value.downloadUrl))
            {
                ABManager.ResLoader = new WWW(info.Value.downloadUrl);
                UILabel label = loading.GetComponentInChildren<UILabel>();
                while (!ABManager.ResLoader.isDone)
                {
                    if (label != null)
                    {
                        label.text = (int)(ABManager.ResLoader.progress * 100) + "%";
                    }
                    yield return null;
                }
                if (!string.IsNullOrEmpty(ABManager.ResLoader.error))
                {
                    loading.SetActive(false);
                    isDownloading = false;
                    MessageToast.Show("下载失败，请稍后再试", MessageToast.speed.normal, "[73BDEE]");
                    yield break;
                }
            }
            loading.SetActive(false);
            if (type == GameType.PaTa)
            {
                // the tower is entered from here: its table reply opens the scene
                // (PaTa/Controller/Proc.cs ENTER_GAME_TABLE_RESPONSE), whose start screen then asks
                // for the player and the floors (PaTa's StartPanel.Start); the download is over
                isDownloading = false;
                GameListPanel.enterGame((int)type);
                yield break;
            }
            HallController.GetOne().ShowLongGongPanel();
        }
    }
}
