/*
 * Entry screen of the dragon palace. Start stores the instance, closes the loading window, wires
 * the close and mode buttons and fills the entry cost labels. OnEnable requests the palace config
 * every time the screen is enabled. The mode buttons show a waiting window and ask to enter a
 * game, and ShowGameMain swaps this screen for the game panel. Shake is the screen shake that
 * BaoTa uses.
 */
using UnityEngine;
using Demo.LongGong.View;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Lib;
using DG.Tweening;
using System;
using Demo.Common.Model;
using Demo.LongGong.Network;
using Demo.LongGong.Model;

public class EnterPanel : MonoBehaviour
{
    public static EnterPanel Instance = null;

    public GameObject buttonClose;
    public GameObject buttonJinBiChang;
    public GameObject buttonDaoJuChang;
    public GameObject LongGongGamePanel;

    public UILabel labelZuanShiLimit;
    public UILabel labelJinBiLimit1;
    public UILabel labelJinBiLimit2;
    public UILabel labelJinBiTimes;
    public UILabel labelDaoJuTimes;
    public UILabel labelDaoJuVipLimit;

    private long needGold = 100000;
    private long needZuanshi = 20;

    void Start()
    {
        Instance = this.gameObject.GetComponent<EnterPanel>();

        Window_Loading.OnClose(0f, 75);

        UIEventListener.Get(buttonClose).onClick = onClose;
        UIEventListener.Get(buttonJinBiChang).onClick = onJinBiChang;
        UIEventListener.Get(buttonDaoJuChang).onClick = onDaoJuChang;

        labelJinBiLimit1.text = needGold.ToString();
        labelJinBiLimit2.text = needGold.ToString();
        labelZuanShiLimit.text = needZuanshi.ToString();

        if (GameConfig.GameConfigMap.ContainsKey((int)GameType.LongGong_DaoJu))
        {
            // The VIP requirement label is filled only when the config map has an entry for the
            // item mode.
            labelDaoJuVipLimit.text = "贵族" + GameConfig.GameConfigMap[(int)GameType.LongGong_DaoJu].NeedVipLevel+"及以上";
        }
    }

    void OnEnable()
    {
        PackSender.Send_CMD_LONGGONG_CONGIF();
    }

    void onClose(GameObject go)
    {
        Demo.Common.Model.Game.GetOne().SetGameType(GameType.NULL);
        Demo.Common.Model.Game.GetOne().SetGameId(0);
        // The game type and id are cleared first. The integer Random.Range excludes its upper
        // bound, so the first argument is 20 to 49, and the main scene loads 0.5 s later.
        Window_Loading.show(UnityEngine.Random.Range(20, 50), string.Empty);
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
        {
            Demo.Lib.SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Main, false);
        }), 0.5f);
    }
    /// <summary>
    /// 进入金币捞鱼
    /// </summary>
    /// <param name="go"></param>
    void onJinBiChang(GameObject go)
    {
        Window_Waiting.Show(0.7f, string.Empty, 5f);
        GameListPanel.enterGame((int)GameType.LongGong_JinBi);
    }

    /// <summary>
    /// 进入道具捞鱼
    /// </summary>
    /// <param name="go"></param>
    void onDaoJuChang(GameObject go)
    {
        Window_Waiting.Show(0.7f, string.Empty, 5f);
        GameListPanel.enterGame((int)GameType.LongGong_DaoJu);
    }

    public void SetRequirement(int jinbiAlreadyTimes, int daojuAlreadyTimes)
    {
        // Shows used and allowed entries per mode for the VIP level. For example, 2 used of 5
        // reads "2/5次".
        labelJinBiTimes.text = jinbiAlreadyTimes + "/" + GameCommonConfig.GetLonggongJBTimes(UserInfo.Role.viplv) + "次";
        labelDaoJuTimes.text = daojuAlreadyTimes + "/" + GameCommonConfig.GetLonggongDJTimes(UserInfo.Role.viplv) + "次";
    }

    public void ShowGameMain()
    {
        Window_Waiting.Close();
        gameObject.SetActive(false);
        LongGongGamePanel.SetActive(true);
    }

    public static void Shake()
    {
        ShiKuaiDiaoLuo.Show();
        // GameObject.Find needs an active object named "background", or the chained call throws.
        // That object is shaken 30 units in x and y over 1.5 s.
        iTween.ShakePosition(GameObject.Find("background").gameObject, iTween.Hash("isLocal", true, "x", 30, "y", 30, "time", 1.5f));
    }
}
