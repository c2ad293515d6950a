/*
 * Creates a single tips window on demand and shows one child tip from the tips array. A repeat
 * Show reuses the window, switches the tip and restarts the close timer. The static instance is
 * cleared on close, so the next Show builds a fresh window.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    /// <summary>
    /// Warhead tips: tip number tipIndex (children tip1, tip2 ...); closes by itself after
    /// closeTime seconds, or on a click.
    /// </summary>
    public class TaskDanTouTipsPanel : MonoBehaviour
    {
        public GameObject[] tips;
        public GameObject buttonClose;

        public int tipIndex = 0;

        private static GameObject instance = null;

        public static void Show(int tipIndex, float closeTime)
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_TaskDanTouTipsPanel) as GameObject;
                instance = Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.name = "TaskDanTouTipsPanel";
            }
            TaskDanTouTipsPanel panel = instance.GetComponent<TaskDanTouTipsPanel>();
            panel.tipIndex = tipIndex;
            for (int i = 0; i < panel.tips.Length; i++)
            {
                // tipIndex is 1-based, so 2 activates tips[1]. An index of 0 or one past the array
                // hides every tip.
                panel.tips[i].SetActive(i == tipIndex - 1);
            }
            // Cancels any earlier timer so an old delay cannot close a newer tip. A closeTime of 0
            // or less leaves the window open until it is clicked.
            panel.CancelInvoke("Close");
            if (closeTime > 0)
            {
                panel.Invoke("Close", closeTime);
            }
        }

        void Start()
        {
            if (buttonClose != null)
            {
                UIEventListener.Get(buttonClose).onClick = OnClose;
            }
        }

        void OnClose(GameObject go)
        {
            Close();
        }

        void Close()
        {
            // Cleared before Destroy so that the next Show creates a new window instead of using a
            // destroyed one.
            instance = null;
            Destroy(gameObject);
        }
    }
}
