/*
 * Leave button for the dragon palace. A click asks for confirmation, and only the exit choice
 * shows the loading window and sends the leave request to the server.
 */
using UnityEngine;
using Demo.Common.View;
using DG.Tweening;
using Demo.Lib;
using Demo.LongGong.Network;

namespace Demo.LongGong.View
{
    public class ExitButton : MonoBehaviour
    {
        void Start()
        {
            UIEventListener.Get(gameObject).onClick = onExit;
        }

        public void onExit(GameObject button)
        {
            MessageBox.Show("离开", "真的要离开吗？每天能进入的次数有限哦~", 3, "取消", null, null, "退出",  RealExit);
        }

        private void RealExit(GameObject button )
        {
            Window_Loading.show(0, string.Empty);
            RequestSender.Instance.leaveGameFieldReq();
        }
    }
}
