using UnityEngine;
using Demo.Common.View;

namespace Demo.Lib
{
    /// <summary>
    /// The in-game web page window (notice, agreement, pay pages): a frame with a title and a
    /// close button around a web view (UniWebView) showing the page at url inside the frame's
    /// margins. One window at a time; OnOutClose closes it, enappear shows it again after another
    /// window hid it.
    /// </summary>
    public class UniWebDemo : MonoBehaviour
    {
        public static GameObject instance;

        public GameObject labelTitle;
        public GameObject buttonClose;
        public GameObject titleBar;

        public string url;
        public string title;
        public Vector4 insets;      // left, top, right, bottom margins of the page
        public UniWebView webView;

        /// <summary>
        /// Opens url in the window: title on the title bar (shown when showTitle), the close
        /// button when showClose, insets the page's margins.
        /// </summary>
        public static void show(string url, string title, bool showClose, Vector4 insets, bool showTitle)
        {
            OnOutClose();
            GameObject prefab = ResManager.getOne().Load(ResKey.Common_Widget_WebPC) as GameObject;
            instance = GameObject.Instantiate(prefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get(Define.UIROOT_PATH, "", true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;

            UniWebDemo web = instance.GetComponent<UniWebDemo>();
            if (web == null)
            {
                web = instance.AddComponent<UniWebDemo>();
            }
            web.url = url;
            web.title = title;
            web.insets = insets;
            if (web.labelTitle != null)
            {
                web.labelTitle.GetComponent<UILabel>().text = title;
            }
            if (web.titleBar != null)
            {
                web.titleBar.SetActive(showTitle);
            }
            if (web.buttonClose != null)
            {
                web.buttonClose.SetActive(showClose);
                UIEventListener.Get(web.buttonClose).onClick = OnClose;
            }
            web.webView = instance.GetComponent<UniWebView>();
            if (web.webView == null)
            {
                web.webView = instance.AddComponent<UniWebView>();
            }
            web.webView.insets = new UniWebViewEdgeInsets((int)insets.y, (int)insets.x, (int)insets.w, (int)insets.z);
            web.webView.Load(url);
            web.webView.Show();
        }

        static void OnClose(GameObject button)
        {
            OnOutClose();
        }

        /// <summary>
        /// Closes the window if one is open.
        /// </summary>
        public static void OnOutClose()
        {
            if (instance != null)
            {
                GameObject.Destroy(instance);
                instance = null;
            }
        }

        /// <summary>
        /// Shows the window again (if one is open).
        /// </summary>
        public static void enappear()
        {
            if (instance != null)
            {
                instance.SetActive(true);
                UniWebView view = instance.GetComponent<UniWebDemo>().webView;
                if (view != null)
                {
                    view.Show();
                }
            }
        }
    }
}
