using UnityEngine;
using Demo.Buyu.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// 报名后等人: 显示 "已报名人数/开赛人数" (服务器推 7). 人满时请求进场 (14), 服务器回 15 后
    /// 进入比赛渔场.
    /// </summary>
    public class BaoMingWatingPanel : MonoBehaviour
    {
        public UILabel labelCurrentUser;

        public int currentUser = 0;
        private bool entering = false;

        private static BaoMingWatingPanel instance = null;

        public static BaoMingWatingPanel GetOne()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void Show()
        {
            instance = this;
            entering = false;
            gameObject.SetActive(true);
            SetCurrentUser(currentUser);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetCurrentUser(int num)
        {
            currentUser = num;
            int need = BaoMingPanel.CurrentRaceInfo.peopleNum;
            if (labelCurrentUser != null)
            {
                labelCurrentUser.text = num + "/" + need;
            }
            if (!entering && need > 0 && num >= need && gameObject.activeInHierarchy)
            {
                entering = true;
                RequestSender.Send_RACE_ENTER_GAME_TABLE_REQUEST();
            }
        }
    }
}
