/*
 * Creates the missile tips window the first time it is asked for, under the UI root's resolution
 * node, resets its transform and gives its panel a depth from PanelDepth. Later calls only
 * reactivate the same object. The static instance keeps the window to a single copy. OK clears it
 * before destroying the object, so the next Show builds a new one.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    /// <summary>
    /// Notes after the missile guide: how to get missiles and how to use them. OK closes it.
    /// </summary>
    public class NewbieGuideDaoDanTipsPanel : MonoBehaviour
    {
        public GameObject buttonOk;

        private static GameObject instance = null;

        public static void Show()
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_NewbieDaoDanTipsPanel) as GameObject;
                instance = Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.name = "NewbieGuideDaoDanTipsPanel";
                if (instance.GetComponent<UIPanel>() != null)
                {
                    instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                }
            }
            instance.SetActive(true);
        }

        void Start()
        {
            if (buttonOk != null)
            {
                UIEventListener.Get(buttonOk).onClick = OnOk;
            }
        }

        void OnOk(GameObject go)
        {
            // Cleared before Destroy so that Show never reactivates a destroyed object.
            instance = null;
            Destroy(gameObject);
        }
    }
}
