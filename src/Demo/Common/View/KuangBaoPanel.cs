/*
 * Runs a toggle button that moves two action buttons between an on-screen spot and a parked spot
 * at x = 800. It also polls the combined count of two item kinds into a label every 50 frames.
 * When isPlayingJuLong is false, Start registers this instance for the static GetOne and Hide and
 * wires the toggle. When it is true, neither happens, so the buttons keep their prefab positions.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class KuangBaoPanel : MonoBehaviour {

        public GameObject showGameObject;
        public GameObject buttonToggle;
        public UILabel labelTotalNum;
        public GameObject[] buttonKuangBaos;

        private bool isShow = false;
        private int mFrame = 0;

        private bool lastIfShow = false;
        void Start()
        {
            if (!(Game.GetOne().isPlayingJuLong()))
            {

                KuangBaoPanel.kuangbaoPanel = base.gameObject.GetComponent<KuangBaoPanel>();
                UIEventListener.Get(buttonToggle).onClick = ToggleShow;
                // Both buttons start parked at x = 800, the same spot the toggle uses for the
                // hidden state.
                buttonKuangBaos[0].transform.localPosition = new Vector3(800, 0);
                buttonKuangBaos[1].transform.localPosition = new Vector3(800, 0);
            }
            showGameObject.SetActive(true);
        }

        /// <summary>
        /// Starts at -1 so the first poll always writes the label, even when the count is 0.
        /// </summary>
        private int lastTotalNum = -1;
        void Update()
        {
            // Polls on frames 0, 50, 100 and so on of this component's own counter.
            if (mFrame++ % 50 == 0)
            {
                int totalNum = UserItems.GetCountById(Item.Id.kuangbaozhu) + UserItems.GetCountById(Item.Id.touchankuangbaozhu);
                if (lastTotalNum != totalNum)
                {
                    lastTotalNum = totalNum;
                    labelTotalNum.text = totalNum.ToString();
                }
            }
        }

        private static KuangBaoPanel kuangbaoPanel = null;
        void ToggleShow(GameObject go)
        {
            isShow = !isShow;
            if (isShow)
            {
                buttonKuangBaos[0].transform.localPosition = new Vector3(-98, 1);
                buttonKuangBaos[1].transform.localPosition = new Vector3(-200, 1);
            }
            else
            {
                buttonKuangBaos[0].transform.localPosition = new Vector3(800, 0);
                buttonKuangBaos[1].transform.localPosition = new Vector3(800, 0);
            }
        }

        public static KuangBaoPanel GetOne()
        {
            if (kuangbaoPanel != null)
            {
                return kuangbaoPanel.GetComponent<KuangBaoPanel>();
            }
            return null;
        }

        public static void Hide()
        {
            // Setting isShow to true first makes the toggle always end in the hidden state,
            // whether the panel was open or closed.
            if(GetOne()!=null){
                GetOne().isShow = true;
                GetOne().ToggleShow(null);
            }
        }
    }
}
