using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    /// <summary>
    /// Waiting window: a mask over the screen with a spinner and a line of text while a reply is
    /// awaited. One at a time; Show again updates it. It closes on Close, or by itself after
    /// closeTime seconds when that is above 0.
    /// </summary>
    public class Window_Waiting : MonoBehaviour
    {
        public static GameObject instance;

        public GameObject zhezhao;          // mask
        public GameObject labelContent;
        public GameObject loadingIcon;

        /// <summary>
        /// alpha: the mask's opacity (0..1); text: the line shown; closeTime: seconds until it
        /// closes by itself (0 = only Close closes it); blockInput: whether the mask takes the
        /// clicks meant for the windows below it.
        /// </summary>
        public static void Show(float alpha, string text, float closeTime = 0f, bool blockInput = false)
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_WaitingPanel) as GameObject;
                instance = GameObject.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get(Define.UIROOT_PATH, "", true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth() + 50;
            instance.GetComponent<UIPanel>().sortingOrder = 500;

            Window_Waiting waiting = instance.GetComponent<Window_Waiting>();
            if (waiting == null)
            {
                waiting = instance.AddComponent<Window_Waiting>();
            }
            waiting.SetMask(alpha, blockInput);
            waiting.SetText(text);
            waiting.CancelInvoke("AutoClose");
            if (closeTime > 0)
            {
                waiting.Invoke("AutoClose", closeTime);
            }
        }

        public static void Close()
        {
            if (instance != null)
            {
                GameObject.Destroy(instance);
                instance = null;
            }
        }

        void AutoClose()
        {
            if (instance == gameObject)
            {
                Close();
            }
        }

        void SetMask(float alpha, bool blockInput)
        {
            if (zhezhao == null)
            {
                return;
            }
            UISprite sprite = zhezhao.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.alpha = Mathf.Clamp01(alpha);
            }
            Collider box = zhezhao.GetComponent<Collider>();
            if (box != null)
            {
                box.enabled = blockInput;
            }
        }

        void SetText(string text)
        {
            if (labelContent != null)
            {
                labelContent.GetComponent<UILabel>().text = text ?? string.Empty;
            }
        }

        void OnDestroy()
        {
            if (instance == gameObject)
            {
                instance = null;
            }
        }
    }
}
