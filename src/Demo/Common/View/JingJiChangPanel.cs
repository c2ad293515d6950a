/*
 * Runs the hall's arena menu. The back, 8-player and grand-prize buttons switch panels through
 * HallController. The LongGong button is passed to GameListPanel.SelectGame, so its
 * GameInfo.gameType decides what happens. The rmb object is shown only when
 * SdkOthers.isNeedShowRMB() is true.
 */
using UnityEngine;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class JingJiChangPanel : MonoBehaviour
    {
        public GameObject ButtonBack;
        public GameObject Button8Ren;
        public GameObject ButtonLongGong;
        public GameObject ButtonDaJiang;
        public GameObject rmb;

        public static JingJiChangPanel GetOne()
        {
            // Resolved through the hall controller rather than a stored instance, so it needs
            // HallController.GetOne() to be set and its JingJiChangPanel object to carry this
            // component.
            return HallController.GetOne().JingJiChangPanel.GetComponent<JingJiChangPanel>();
        }
        void Start()
        {
            UIEventListener.Get(ButtonBack).onClick = onBack;
            UIEventListener.Get(Button8Ren).onClick = on8Ren;
            UIEventListener.Get(ButtonLongGong).onClick = onLongGong;
            UIEventListener.Get(ButtonDaJiang).onClick = onDaJiang;
            if (SdkConnect.SdkOthers.isNeedShowRMB())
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
            HallController.GetOne().ShowMainPanel();
        }
        void on8Ren(GameObject go)
        {
            HallController.GetOne().ShowJJCTypePanel();
        }

        void onLongGong(GameObject go)
        {
            // Needs a GameListPanel whose Start has already run, because GetOne returns null
            // before then.
            GameListPanel.GetOne().SelectGame(go);
        }

        void onDaJiang(GameObject go)
        {
            HallController.GetOne().ShowDaJiangPanel();
        }
    }
}
