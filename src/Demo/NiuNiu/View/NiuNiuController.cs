/*
 * Runs the round flow. It publishes itself through the static instance so that sub-panels can
 * reach each other. Through showBeginBet, showBeginSendPoker and showResult, it moves the game
 * through the betting, dealing and settlement phases. Each phase sets its own countdown, tip text,
 * chip availability and coin depth.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.View;
using Demo.NiuNiu.Model;
using Demo.NiuNiu.Network;
namespace Demo.NiuNiu.View
{
    
    public class NiuNiuController : MonoBehaviour
    {
        /// <summary>
        /// Assigned only in Start, so reads through it are valid only after this component has
        /// started.
        /// </summary>
        public static NiuNiuController instance;

        public OtherUIPanel otherUIPanelGO;
        public GoldPanel goldPanelGO;
        public sitePanel sitePanelGO;
        public ChipsPanel chipsPanelGO;
        public ActionPanel ActionPanelGO;
        public GameObject pleaseWaitNexPanelGO;
        public GameObject functionMenuPanelGO;
        public HelpPanel HelpPanelGO;
        public PaiXingPanel PaiXingPanelGO;
        public resultPanel ResultPanelGO;
        public ZoushiPanel ZouShiPanelGO;

        // Use this for initialization
        void Start()
        {
            // Closes the loading window, requests user info, then hides every sub-panel.
            Window_Loading.OnClose(0.5f, 0);

            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
            instance = gameObject.GetComponent<NiuNiuController>();
            hide();
        }

        //help
        public void showHelpPanel()
        {
            HelpPanelGO.gameObject.SetActive(true);
        }
        //paixing
        public void showPaiXingPanel()
        {
            PaiXingPanelGO.gameObject.SetActive(true);
        }
        //zouhsi
        public void showZouShiPanel()
        {
            ZouShiPanelGO.show();
        }
        //ActionPanel
        public void showActionPanel()
        {
            ActionPanelGO.gameObject.SetActive(true);
        }
        //result
        public void showResultPanel()
        {
            // Passes the remaining whole seconds of the settlement clock so the result panel can
            // size its display to the time left.
            ResultPanelGO.show(otherUIPanelGO.getTime3());//断线重连，剩余时间间隔判毙需要开几个金币
        }

        //other开始游戏
        public void showBeginBet()
        {
            // Clears leftovers first, so chip values are recomputed from the current gold before
            // setBtnBetStatus checks affordability.
            clearGame();
            pleaseWaitNexPanelGO.SetActive(false);
            ActionPanelGO.show(true);
            otherUIPanelGO.setclock1();
            RequestSender.Instance.Send_GET_GAME_PEOPLE_COUNT_REQUEST();
            chipsPanelGO.setBtnBetStatus(true);
            goldPanelGO.setDepth(true);
            otherUIPanelGO.setTips("请押注");
        }
        //b开始发牌
        public void showBeginSendPoker(List<SysUserPokers> data)
        {
            // Closes betting. After setBtnBetStatus(false), every chip is greyed and static canBet
            // reads false.
            ActionPanelGO.show(false);
            otherUIPanelGO.setclock2();
            sitePanelGO.setPokers(data);
            chipsPanelGO.setBtnBetStatus(false);
            goldPanelGO.setDepth(false); //牌在筹码上
            otherUIPanelGO.setTips("等待比牌");
        }
        //other摊牌
        public void showResult()
        {
            // Starts the 15 s settlement clock whose ticks run the GoldPanel animations, and
            // requests the game record.
            otherUIPanelGO.setclock3();
            RequestSender.Instance.Send_GET_GAME_RECORD_REQUEST();
            goldPanelGO.setDepth(true);
            otherUIPanelGO.setTips("正在结算");
        }

        void hide()
        {
            HelpPanelGO.onClose(null);
            PaiXingPanelGO.onClose(null);
            ResultPanelGO.onClose(null);
            ZouShiPanelGO.onClose(null);
            ActionPanelGO.onClose(null);
        }
        /// <summary>
        /// Resets jieSuanWan along with the coins, so the settled count restarts at 0 for the next
        /// round's clock.
        /// </summary>
        void clearGame()
        {
            hide();
            sitePanelGO.clearSites();
            chipsPanelGO.setBtnGoldNum();
            goldPanelGO.Clear();
            goldPanelGO.jieSuanWan.Clear();
        }
    }
}
