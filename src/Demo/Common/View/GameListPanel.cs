/*
 * Runs the hall's game list, turning a button click into a hall panel, a game-type switch or a
 * room entry. Start hooks every button in GameObjectList to SelectGame and starts polling the
 * server for online counts. SelectGame branches on the GameInfo.gameType of the clicked button.
 * Negative values are handled inline, and any other value goes to the static enterGame. enterGame
 * checks the player against GameConfig.GameConfigMap and UserInfo, then either shows a refusal,
 * asks for a server list, or sends the game type after a 0.5 s delay. The static instance is set
 * in Start and read through GetOne, for example by JingJiChangPanel.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
namespace Demo.Common.View
{
    public class GameListPanel : MonoBehaviour
    {
        /// <summary>
        /// Shown exactly when GameCommonConfig.GetSmallGameSwitch() is false, so it marks the
        /// small-game entry as locked.
        /// </summary>
        public GameObject smallGameLock;
        public GameObject[] GameObjectList = new GameObject[3];
        /// <summary>
        /// Stays null until this component's Start has run, so GetOne returns null before then.
        /// </summary>
        public static GameListPanel instance = null;
        // Use this for initialization
        void Start()
        {
            smallGameLock.SetActive(!GameCommonConfig.GetSmallGameSwitch());
            instance = gameObject.GetComponent<GameListPanel>();
            foreach (GameObject button in GameObjectList)
            {
                // Each button needs a GameInfo component, because SelectGame reads gameType from
                // the clicked object.
                UIEventListener.Get(button).onClick = SelectGame;
            }
            // The method is found by its string name, so renaming GetOnLineUserCount stops the
            // polling without a compile error. The first request goes out 0.5 s after Start and
            // then one every 5 s.
            InvokeRepeating("GetOnLineUserCount", 0.5f, 5f);
        }
        public static GameListPanel GetOne()
        {
            return instance;
        }
        void GetOnLineUserCount()
        {
            PackSender.Send_CMD_GOT_GAMES_ONLINENUM_REQ();
        }
        public void SelectGame(GameObject button)
        {
            int gameType = button.GetComponent<GameInfo>().gameType;
            // Only the values -100, -200, -300, -400 and -500 get their own branch; every other
            // value is treated as a room game type for enterGame.
            if (gameType == -100)
            {
                HallController.GetOne().ShowJingJiChangPanel();
                UserCommitBtn.CommitCheckBtn(CommitButtonType.ArenaBtn, 1);
            }
            else if (gameType == -200)
            {
                if (GameCommonConfig.GetSmallGameSwitch())
                {
                    // The waiting window is opened before SmallGamePanel.Show when the small-game
                    // switch is on; with the switch off, the click opens the mall window with
                    // argument 20 instead.
                    Window_Waiting.Show(0.01f, "", 0, true);
                    SmallGamePanel.Show();
                }
                else
                {
                    Window_Mall.show(20);
                }
                UserCommitBtn.CommitCheckBtn(CommitButtonType.LittleGameBtn, 1);
            }
            else if (gameType == -300)
            {
                HallController.GetOne().ShowJingDianPanel();
                UserCommitBtn.CommitCheckBtn(CommitButtonType.ClassicModeBtn, 1);
            }
            else if (gameType == -400)
            {
                // Blocks a second download from starting while Downloader.isDownloading is true;
                // the click only shows the toast and returns.
                if (Downloader.isDownloading)
                {
                    MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "[73BDEE]");
                    return;
                }
                // Transform.Find returns null when the button has no child named "Loading", and
                // the SetActive call would then throw.
                button.transform.Find("Loading").gameObject.SetActive(true);
                Game.GetOne().SetGameType(GameType.PaTa);
            }
            else if (gameType == -500)
            {
                if (Downloader.isDownloading)
                {
                    MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "[73BDEE]");
                    return;
                }
                button.transform.Find("Loading").gameObject.SetActive(true);
                Game.GetOne().SetGameType(GameType.LongGong_JinBi);
            }
            else
            {
                GameListPanel.enterGame(gameType);
            }
        }
        /// <summary>
        /// The checks run in order and only the first one that fails is reported. For example, a
        /// player below NeedVipLevel who is also short of gold sees only the noble-level message
        /// with reasonCode 1. When gameType is not a key in GameConfigMap, all four checks are
        /// skipped.
        /// </summary>
        public static void enterGame(int gameType)
        {
            ResultResponse resultResp = new ResultResponse();

            if (GameConfig.GameConfigMap.ContainsKey(gameType) && UserInfo.Role.viplv < GameConfig.GameConfigMap[gameType].NeedVipLevel)
            {
                Window_Waiting.Close();
                resultResp.reason = "需要贵族" + GameConfig.GameConfigMap[gameType].NeedVipLevel + "及以上玩家才能进入房间哦";
                resultResp.reasonCode = 1;
                MessageBox.ShowResultReasonCode(resultResp);
            }
            else if (GameConfig.GameConfigMap.ContainsKey(gameType) && UserInfo.MyCurrentMaxPaoBeishu < GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple)
            {
                Window_Waiting.Close();
                resultResp.reasonCode = 3;
                resultResp.reason = "你的炮倍不足" + GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple + "倍，去更低倍场提升吧~";
                MessageBox.ShowResultReasonCode(resultResp);

            }
            else if (GameConfig.GameConfigMap.ContainsKey(gameType) && UserInfo.MyCurrentMaxPaoBeishu >= GameConfig.GameConfigMap[gameType].NeedMaxCannonMultiple)
            {
                Window_Waiting.Close();
                resultResp.reasonCode = 4;
                resultResp.reason = "你的炮倍太高了，去更高级的场吧~";
                MessageBox.ShowResultReasonCode(resultResp);
            }

            else if (GameConfig.GameConfigMap.ContainsKey(gameType) && UserInfo.Role.Gold < GameConfig.GameConfigMap[gameType].needGold)
            {
                Window_Waiting.Close();
                resultResp.reasonCode = 1;
                resultResp.reason = "你的金币不足" + GameConfig.GameConfigMap[gameType].needGold + "，去低倍场赚取更多的金币吧~";
                MessageBox.ShowResultReasonCode(resultResp);
            }
            else if (Game.GetOne().isNeedEnterRoom((GameType)gameType))
            {
                Window_Waiting.Close();
                PackSender.sendGetGameTypeServerList(gameType);
                UserCommitBtn.CommitCheckBtn(CommitButtonType.BossSessionBtn, 1);
            }
            else
            {
                // Game types 10300 and 10500 enter without the loading window; every other type
                // shows it first.
                if (gameType != 10300 && gameType != 10500)
                {
                    Window_Loading.show(0, "");
                }
                // The coroutine runs on Main's instance, because enterGame is static and is also
                // called from JingDianPanel without any GameListPanel.
                Main.GetOne().StartCoroutine(doEnterGame(gameType));
            }
        }
        public static IEnumerator doEnterGame(int gameType)
        {
            // Waits half a second after the loading window opens before sendGameType goes out.
            yield return new WaitForSeconds(0.5f);
            PackSender.sendGameType(gameType);
        }
    }
}
