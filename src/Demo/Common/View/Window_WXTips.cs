using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    /// <summary>
    /// After the first recharge of the day: a tip pointing at the official WeChat account. The
    /// caller makes sure it opens at most once a day.
    /// </summary>
    public class Window_WXTips : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject buttonOk;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonOk).onClick = OnClose;
        }

        public static void show()
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_WXTipsPanel);
                // The tip's own component wires the buttons in Start.
                instance.GetComponent<Window_WXTips>();
            }
            else
            {
                WindowLoader.Raise(instance);
            }
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
