/*
 * Runs the arena menu shown inside a game. Back only hides this object. The 8-player and
 * grand-prize buttons ask the server to leave the table and record which panel the hall should
 * open, and HallController.Awake reads that value when the hall loads. The rmb object follows
 * SdkOthers.isNeedShowRMB().
 */
using UnityEngine;
using SdkConnect;
using Demo.Common.Network;

namespace Demo.Common.View
{
    public class JingJiChangPanelInGame : MonoBehaviour
    {
        public GameObject ButtonBack;
        public GameObject Button8Ren;
        public GameObject ButtonDaJiang;
        public GameObject rmb;
        void Start()
        {
            UIEventListener.Get(ButtonBack).onClick = onBack;
            UIEventListener.Get(Button8Ren).onClick = on8Ren;
            UIEventListener.Get(ButtonDaJiang).onClick = onDaJiang;

            if (SdkOthers.isNeedShowRMB())
            {
                rmb.SetActive(true);
            }
            else
            {
                rmb.SetActive(false);
            }
        }
        void onBack(GameObject go)
        {
            gameObject.SetActive(false);
        }
        void on8Ren(GameObject go)
        {
            GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST();
            // The hall reads needShowPanel only once, in its Awake, so this value takes effect on
            // the next hall load and is then reset there.
            HallController.needShowPanel = ShowPanel.ShowPanel_JJC8Ren;
            UserCommitBtn.CommitCheckBtn(CommitButtonType.EightPeopleBtn, 1);
        }
        void onPk2DanTou(GameObject go)
        {
            MessageToast.Show("暂未开放", MessageToast.speed.normal, "[73BDEE]");
        }
        void onDaJiang(GameObject go)
        {
            GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST();
            // Opens the grand-prize panel when the hall loads after leaving the table.
            HallController.needShowPanel = ShowPanel.ShowPanel_DaJiangSai;
            UserCommitBtn.CommitCheckBtn(CommitButtonType.GrandPrixBtn, 1);
        }
    }
}
