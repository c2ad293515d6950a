/*
 * Builds a modal dialog from a prefab with a title, body text, second-line text and up to two
 * buttons, and destroys it when any button or the backdrop is clicked. Show instantiates the
 * dialog, fills its labels, stores callbacks and parameters, arranges the buttons and can start a
 * countdown. Start, which Unity runs later, attaches OnCancel and the stored callbacks to the
 * click events. The static instance points at the newest box and is cleared when a box closes.
 * ShowResultReasonCode turns a failed server result into a box with a matching title.
 */
using Demo.Common.Network;
using Demo.Lib;
using UnityEngine;


namespace Demo.Common.View
{
    public class MessageBox : MonoBehaviour
    {
        public static GameObject instance;

        public GameObject back;
        public GameObject zhezhao;
        public GameObject labelTitle;
        public GameObject labelContent;

        public GameObject labelContentPs;   // 第二行

        public GameObject buttonBack;
        public GameObject buttonConfirm;


        /// <summary>
        /// Read in Start and attached to the matching button through GameObjectData, so callbacks
        /// can fetch the value from the clicked object.
        /// </summary>
        public object paramBack;
        public object paramConfirm;

        /// <summary>
        /// These are only attached in Start, so they must be set before Start runs; Show sets them
        /// right after instantiating.
        /// </summary>
        private UIEventListener.VoidDelegate delegateOnBack = null;
        private UIEventListener.VoidDelegate delegateOnConfirm = null;

        void Start()
        {
            // The backdrop and the back button get the same handlers: both close the box and run
            // the back callback.
            UIEventListener.Get(back).onClick += OnCancel;
            UIEventListener.Get(buttonBack).onClick += OnCancel;
            UIEventListener.Get(back).onClick += delegateOnBack;
            UIEventListener.Get(buttonBack).onClick += delegateOnBack;
            GameObjectData.Get(buttonBack).Data = paramBack;

            // OnCancel is added before the user callback. Destroy only takes effect at the end of
            // the frame, so the callback still runs.
            UIEventListener.Get(buttonConfirm).onClick += OnCancel;
            UIEventListener.Get(buttonConfirm).onClick += delegateOnConfirm;
            GameObjectData.Get(buttonConfirm).Data = paramConfirm;
        }

        private void OnCancel(GameObject button)
        {
            instance = null;
            GameObject.Destroy(gameObject);
        }

        void SetTitle(string title)
        {
            labelTitle.GetComponent<UILabel>().text = title;
        }

        void SetContent(string content)
        {
            labelContent.GetComponent<UILabel>().text = content;
        }
        void SetContentPs(string content)
        {
            labelContentPs.GetComponent<UILabel>().text = content;
        }
        public void SetBackText(string text)
        {
            buttonBack.transform.Find("Label").GetComponent<UILabel>().text = text;
        }
        public void SetConfirmText(string text)
        {
            buttonConfirm.transform.Find("Label").GetComponent<UILabel>().text = text;
        }

        public void SetBackDelegate(UIEventListener.VoidDelegate onBack)
        {
            this.delegateOnBack = onBack;
        }

        public void SetConfirmDelegate(UIEventListener.VoidDelegate onConfirm)
        {
            this.delegateOnConfirm = onConfirm;
        }

        /// <summary>
        /// ButtonType 4 also shows both buttons but swaps their places, and 0 hides both. Any value
        /// other than 0, 2, 3 or 4 acts like 1. pifuType 1 picks the alternate prefab. An
        /// autoCloseTime above 0 starts a countdown in seconds.
        /// </summary>
        public static void Show(string title, string content,
            int ButtonType = 1,//1代表显示左边按钮，2代表显示右边按钮，3代表显示左右
            string btnStrCancel = "返回", UIEventListener.VoidDelegate onBack = null, object paramBack = null,
            string btnStrConfirm = "确认", UIEventListener.VoidDelegate onConfirm = null, object paramConfirm = null, string ps = "",  // 第二行提示
            int autoCloseTime = 0,
            int pifuType = 0)
        {
            ResKey keypi = ResKey.Common_Widget_MessageBox;
            if (pifuType == 1)
            {
                keypi = ResKey.Common_Widget_MessageBoxA;
            }

            UnityEngine.Object widgetMessageBox = ResManager.getOne().Load(keypi, "");
            instance = GameObject.Instantiate(widgetMessageBox as GameObject);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
            instance.transform.localPosition = new Vector3(0, 0, 0);
            instance.transform.localScale = new Vector3(1, 1, 1);
            instance.transform.localEulerAngles = new Vector3(0, 0, 0);

            MessageBox mb = instance.GetComponent<MessageBox>();

            mb.SetTitle(title);
            mb.SetContent(content);
            mb.SetContentPs(ps);
            mb.SetBackText(btnStrCancel);
            mb.SetConfirmText(btnStrConfirm);
            mb.SetBackDelegate(onBack);
            mb.SetConfirmDelegate(onConfirm);

            mb.paramBack = paramBack;
            mb.paramConfirm = paramConfirm;
            // Fifty above the current shared depth, so the box sits over panels placed at that
            // depth.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth() + 50;
            instance.GetComponent<UIPanel>().sortingOrder = 400;

            // Both positions are read before any move, so the swap and midpoint cases use the
            // prefab layout. For example, with back at (-150,-100) and confirm at (150,-100), a
            // lone button goes to (0,-100).
            Vector3 backPosition = mb.buttonBack.transform.localPosition;
            Vector3 confirmPosition = mb.buttonConfirm.transform.localPosition;
            if (ButtonType == 4)
            {
                mb.buttonBack.transform.localPosition = confirmPosition;
                mb.buttonConfirm.transform.localPosition = backPosition;
                mb.buttonBack.SetActive(true);
                mb.buttonConfirm.SetActive(true);

            }
            else if (ButtonType == 3)
            {
                mb.buttonBack.SetActive(true);
                mb.buttonConfirm.SetActive(true);
            }
            else if (ButtonType == 2)
            {
                mb.buttonConfirm.SetActive(true);
                mb.buttonBack.SetActive(false);
                mb.buttonConfirm.transform.localPosition = (backPosition + confirmPosition) / 2;
            }
            else if (ButtonType == 0)
            {
                mb.buttonConfirm.SetActive(false);
                mb.buttonBack.SetActive(false);
            }
            else
            {
                mb.buttonConfirm.SetActive(false);
                mb.buttonBack.SetActive(true);
                mb.buttonBack.transform.localPosition = (backPosition + confirmPosition) / 2;
            }

            if (autoCloseTime > 0)
            {
                // Tweens a value from autoCloseTime down to 0 over autoCloseTime seconds and calls
                // setTimerLabel at each step. The countdown overwrites the second-line text passed
                // as ps.
                LeanTween.value(instance, instance.GetComponent<MessageBox>().setTimerLabel, autoCloseTime, 0, autoCloseTime);
            }
        }
        void setTimerLabel(float val)
        {
            // The cast truncates, so with a 5 second countdown the label reads 5 at the start and
            // 4 just after it.
            labelContentPs.GetComponent<UILabel>().text = "（" + ((int)val) + "秒后自动关闭）";
            // The box closes only when the tweened value is exactly 0.
            if (val == 0)
            {
                TimerEnd();
            }
        }

        void TimerEnd()
        {
            OnCancel(back);
        }


        public static void ShowResultReasonCode(ResultResponse result, string title = "")
        {
            if (result.reasonCode == Demo.Common.Network.ResultFailedReason.ResultFailedReasonGold)
            {
                // A gold shortage gets both buttons in swapped places. The confirm button runs
                // recharge, which calls Window_Mall.show(2).
                MessageBox.Show("金币不足", result.reason, 4, "返回", null, null, "去充值", recharge, null);
            }
            else if (result.reasonCode == Demo.Common.Network.ResultFailedReason.ResultFailedReasonCanLever)
            {
                MessageBox.Show("炮倍不足", result.reason, 1, "返回", null, null, "确认", null, null);
            }
            else if (result.reasonCode == Demo.Common.Network.ResultFailedReason.ResultFailedReasonRoomIsFull)
            {
                MessageBox.Show("房间已满", result.reason, 1, "返回", null, null, "确认", null, null);
            }
            else if (result.reasonCode == Demo.Common.Network.ResultFailedReason.ResultFailedReasonMoreThanMaxCoin)
            {
                MessageBox.Show("金币太多了", result.reason, 1, "返回", null, null, "确认", null, null);
            }
            else if (result.reasonCode == Demo.Common.Network.ResultFailedReason.ResultFailedReasonMoreThanMaxCanlever)
            {
                MessageBox.Show("炮倍数太高了", result.reason, 1, "返回", null, null, "确认", null, null);
            }
            else
            {
                // Any other reason code uses the caller's title, which is empty by default.
                MessageBox.Show(title, result.reason, 1, "返回", null, null, "确认", null, null);
            }
        }

        public static void recharge(GameObject go)
        {
            Window_Mall.show(2);

        }
    }
}
