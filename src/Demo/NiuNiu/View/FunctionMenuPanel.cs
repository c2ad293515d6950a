/*
 * Handles the in-game function menu. A "more" button expands or collapses a group of buttons and
 * rotates its own arrow sprite. A sound button flips music and effects together and swaps its
 * icon. Other buttons open the mall, or ask NiuNiuController to show the hand-type, help and trend
 * panels. The exit button shows the loading window and sends the leave request.
 */
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.NiuNiu.View
{

    public class FunctionMenuPanel : MonoBehaviour
    {
        public GameObject buttonMall;
        public GameObject buttonMore;
        public GameObject buttonSound;
        public GameObject buttonPaiXing;
        public GameObject buttonHelp;
        public GameObject buttonZouShi;
        public GameObject buttonExit;
        /// <summary>
        /// isOpen starts false to match the collapsed state that Start applies first.
        /// </summary>
        bool isOpen,isSoundOn=true;

        // Use this for initialization
        void Start()
        {
            setMenuState(false);
            UIEventListener.Get(buttonMall).onClick = onMall;
            UIEventListener.Get(buttonMore).onClick = onMore;
            UIEventListener.Get(buttonSound).onClick = onSound;
            UIEventListener.Get(buttonPaiXing).onClick = onPaiXing;
            UIEventListener.Get(buttonHelp).onClick = onHelp;
            UIEventListener.Get(buttonZouShi).onClick = onZouShi;
            UIEventListener.Get(buttonExit).onClick = onExit;

            // The icon follows the stored music switch only, while a click writes the same value
            // to both music and sound.
            isSoundOn = Window_Setting.GetMusicSwith();
            if (isSoundOn)
            {
                buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
            }
            else
            {
                buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
            }
            
        }

        private void onMore(GameObject go)
        {
            isOpen = !isOpen;
            setMenuState(isOpen);
        }
        private void onMall(GameObject go)
        {
            Window_Mall.show(2);
        }
        private void onSound(GameObject go)
        {
            // Toggling from the stored state keeps both switches equal after any click, even if
            // they differed before.
            isSoundOn = !isSoundOn;
            Window_Setting.SetMusicSwith(isSoundOn);
            Window_Setting.SetSoundSwith(isSoundOn);
            if (isSoundOn)
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
            }
            else
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
            }
        }
        private void onPaiXing(GameObject go)
        {
            NiuNiuController.instance.showPaiXingPanel();
        }
        private void onHelp(GameObject go)
        {
            NiuNiuController.instance.showHelpPanel();
        }
        private void onZouShi(GameObject go)
        {
            NiuNiuController.instance.showZouShiPanel();
        }
        private void onExit(GameObject go)
        {
            // The loading window is shown before the leave request, so the screen is covered while
            // the reply is pending.
            Window_Loading.show(0f, string.Empty);
            RequestSender.Instance.leaveGameFieldReq();
        }

        /// <summary>
        /// Only the sound, hand-type, exit and help buttons are hidden, so the mall and trend
        /// buttons stay visible when collapsed. The arrow turns 180 degrees when open.
        /// </summary>
        void setMenuState(bool isOpen)
        {
            buttonMore.transform.Find("Sprite").localEulerAngles = new Vector3(0, 0, isOpen ? 180 : 0);
            buttonSound.SetActive(isOpen);
            buttonPaiXing.SetActive(isOpen);
            buttonExit.SetActive(isOpen);
            buttonHelp.SetActive(isOpen);
        }

    }
}
