using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Menu in the fishing room: open/close button and leave room. Leaving sends the leave-table
    /// request for the current mode (the race room leaves the server); once the server pushes
    /// one's own leave (or answers 2) the hall comes back (Proc_REPORT_USER_LEAVE_TABLE etc.).
    /// </summary>
    public class MenuPanel : MonoBehaviour
    {
        public GameObject buttonMenu;   //open/close
        public GameObject menu;         //the opened menu
        public GameObject buttonBack;   //leave the fishing room

        private static MenuPanel instance = null;

        public static MenuPanel GetOne()
        {
            if (instance == null)
            {
                GameObject go = GOManager.getOne().Get("UI Root/Resolution/2DUI/MenuPanel");
                if (go != null)
                {
                    instance = go.GetComponent<MenuPanel>();
                }
            }
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            if (buttonMenu != null)
            {
                UIEventListener.Get(buttonMenu).onClick = OnToggle;
            }
            if (buttonBack != null)
            {
                UIEventListener.Get(buttonBack).onClick = OnBack;
            }
            if (menu != null)
            {
                menu.SetActive(false);
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        void OnToggle(GameObject go)
        {
            if (menu != null)
            {
                menu.SetActive(!menu.activeSelf);
            }
        }

        public static void Hide()
        {
            if (instance != null && instance.menu != null)
            {
                instance.menu.SetActive(false);
            }
        }

        /// <summary>
        /// Back key/leave button: asks first, leaves once confirmed.
        /// </summary>
        public void OnBack(GameObject go)
        {
            Hide();
            MessageBox.Show("提示", "确定要离开渔场吗？", 3, "取消", null, null, "确定", QuitBuYuScene);
        }

        /// <summary>
        /// Leaves the current fishing room: stops auto fire, sends the leave request for the mode.
        /// </summary>
        public static void QuitBuYuScene(GameObject go)
        {
            MousePos.SetAutoFire(false);
            MousePos.SetLockAutoFire(false);
            if (Game.GetOne().isPlayingDaJiangType())
            {
                GameCommonRequestSender.Request_DaJiang_LEAVE_GAME_TABLE_REQUEST();
            }
            else if (Game.GetOne().isPlayingDuiKangType())
            {
                // the race leaves its server: the reply (2) brings back the hall (ProcGameBuYu.Proc_LEAVE_GAME_SERVER_RESPONSE)
                Network.RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            }
            else if (Game.GetOne().isPlayingPk2DanTouType())
            {
                // a finished round leaves its server (2 brings back the hall, Proc_LEAVE_GAME_SERVER_RESPONSE);
                // a running one leaves the table (20 for oneself brings it back, Proc.Proc_Pk2DanTou_REPORT_USER_LEAVE_TABLE)
                if (Pk2DanTouInGamePanel.GetOne() != null && Pk2DanTouInGamePanel.GetOne().raceState == Pk2DanTouState.finished)
                {
                    Network.RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
                }
                else
                {
                    Network.RequestSender.Pk2Dantou_Send_LEAVE_GAME_TABLE_REQUEST();
                }
            }
            else
            {
                GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST();
            }
        }
    }
}
