/*
 * A mode-selection panel with three buttons. Each button has its own click handler and shares one
 * press handler, which turns on the pressed button's clickXiaoGuo child.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
	public class Window_ModelListPanel: MonoBehaviour {
		public GameObject JingdianButton;
        public GameObject DuikangButton;
        public GameObject TiaozhanButton;
		void Start () {
            UIEventListener.Get(JingdianButton).onClick = EnterJingDianPanel;
            UIEventListener.Get(JingdianButton).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(TiaozhanButton).onClick = EnterTiaozhanPanel;
            UIEventListener.Get(TiaozhanButton).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(DuikangButton).onClick = EnterDuikangPanel;
            UIEventListener.Get(DuikangButton).onPress = onPressShowXiaoGuo;
		}
		public void EnterJingDianPanel(GameObject Button){ 
		}
		public void EnterDuikangPanel(GameObject Button){
				// Opens the panel through the hall controller's GetOne, and this panel is left in
				// place.
				HallController.GetOne().ShowJingJiChangPanel();
		}
		public void EnterTiaozhanPanel(GameObject Button){
			MessageToast.Show("未到开启时间", MessageToast.speed.fast, "[73BDEE]");
		}
        public void onPressShowXiaoGuo(GameObject Button, bool isPressed)
        {
            // Only the press-down call does anything; the release call leaves the child as it is.
            if (isPressed)
            {
                Button.transform.Find("clickXiaoGuo").gameObject.SetActive(true);
            }
        }
	}
}
