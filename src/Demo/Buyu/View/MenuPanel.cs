using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Buyu.View
{
    /// <summary>
    /// 渔场里的菜单: 展开/收起按钮和离开渔场. 离开时按当前模式发离桌请求 (比赛场离开服务器),
    /// 服务器推自己离桌 (或回 2) 后回到大厅 (Proc_REPORT_USER_LEAVE_TABLE 等).
    /// </summary>
    public class MenuPanel : MonoBehaviour
    {
        public GameObject buttonMenu;   //展开/收起
        public GameObject menu;         //展开的菜单
        public GameObject buttonBack;   //离开渔场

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
        /// 返回键/离开按钮: 先确认, 确认后离开.
        /// </summary>
        public void OnBack(GameObject go)
        {
            Hide();
            MessageBox.Show("提示", "确定要离开渔场吗？", 3, "取消", null, null, "确定", QuitBuYuScene);
        }

        /// <summary>
        /// 离开当前渔场: 停止自动开炮, 按模式发离桌请求.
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
                // the race leaves its server: the reply (2) brings back the hall (ProcGameBuYu.cs:81-86)
                Network.RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            }
            else if (Game.GetOne().isPlayingPk2DanTouType())
            {
                // a finished round leaves its server (2 brings back the hall, ProcGameBuYu.cs:87-92);
                // a running one leaves the table (20 for oneself brings it back, Proc.cs:1728-1733)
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
