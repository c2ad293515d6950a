/*
 * Runs the classic-mode game list. Start routes every game button to GameListPanel.enterGame,
 * using the gameType from that button's GameInfo, and routes the back button to the hall's main
 * panel. Each time the panel is enabled, it rearranges the ChuJi and GaoJi buttons between three
 * slot transforms based on the player's current maximum cannon multiple. It also swaps which of
 * the XinShou and JuLong buttons is visible.
 */
using UnityEngine;
using Demo.Common.Model;


namespace Demo.Common.View
{
    public class JingDianPanel : MonoBehaviour
    {
        public GameObject ButtonBack;
        public GameObject ButtonXinShou;
        public GameObject ButtonChuJi;
        public GameObject ButtonGaoJi;
        public GameObject ButtonBossDaoDan;
        public GameObject ButtonBoss;
        public GameObject ButtonJiJia;
        public GameObject ButtonJuLong;

        //-------位置-----
        //关卡2位置
        public Transform Game2Transform;
        //关卡3位置
        public Transform Game3Transform;
        //关卡1位置
        public Transform Game1Transform;

        void Start()
        {
            UIEventListener.Get(ButtonBack).onClick = onBack;
            UIEventListener.Get(ButtonXinShou).onClick = selectGame;
            UIEventListener.Get(ButtonChuJi).onClick = selectGame;
            UIEventListener.Get(ButtonGaoJi).onClick = selectGame;
            UIEventListener.Get(ButtonBossDaoDan).onClick = selectGame;
            UIEventListener.Get(ButtonBoss).onClick = selectGame;
            UIEventListener.Get(ButtonJiJia).onClick = selectGame;
            UIEventListener.Get(ButtonJuLong).onClick = selectGame;
        }

        void OnEnable()
        {
            // Runs on every activation, such as each HallController.ShowJingDianPanel, so the
            // layout follows the player's current multiple. A value of 30 or more already counts
            // as high.
            if (UserInfo.MyCurrentMaxPaoBeishu >= 30)
            {
                SetIconTransform();
            }
            else
            {
                ResetIconTransform();
            }
        }

        private void ResetIconTransform()
        {
            ButtonXinShou.SetActive(true);
            ButtonJuLong.SetActive(false);
            // Setting transform.parent keeps the world position, so localPosition is zeroed
            // afterwards to snap each button onto its slot.
            ButtonChuJi.transform.parent = Game2Transform;
            ButtonGaoJi.transform.parent = Game3Transform;
            ButtonChuJi.transform.localPosition = Vector3.zero;
            ButtonGaoJi.transform.localPosition = Vector3.zero;
        }

        private void SetIconTransform()
        {
            // At 30 or more, XinShou is hidden, ChuJi moves into slot 1 and GaoJi into slot 2, and
            // JuLong appears. Below 30, ChuJi sits in slot 2 and GaoJi in slot 3.
            ButtonXinShou.SetActive(false);
            ButtonGaoJi.transform.parent = Game2Transform;
            ButtonGaoJi.transform.localPosition = Vector3.zero;
            ButtonChuJi.transform.parent = Game1Transform;
            ButtonChuJi.transform.localPosition = Vector3.zero;
            ButtonJuLong.SetActive(true);
        }

        void onBack(GameObject go)
        {

            HallController.GetOne().ShowMainPanel();
        }
        void selectGame(GameObject go)
        {
            // Every game button needs a GameInfo component; its gameType goes straight to
            // enterGame's requirement checks.
            int g_gameType = go.GetComponent<GameInfo>().gameType;
            GameListPanel.enterGame(g_gameType);
        }
    }
}
