/*
 * Shows one of two short notices for ShowTime seconds and then destroys itself. The static
 * instance keeps a single widget. Show creates it if needed, turns on exactly one of the two
 * notice children according to isPk2, and restarts the close timer.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Notice when the cannon multiple goes above step 10 in a race (213): isPk2 gives the
    /// head-to-head text, otherwise the race room's. Closes itself after a few
    /// seconds.
    /// </summary>
    public class WidgetPaoUpTips : MonoBehaviour
    {
        public GameObject tipsRace;     //race room
        public GameObject tipsPk2;      //head-to-head
        public const float ShowTime = 3f;

        private static GameObject instance = null;

        public static void Show(bool isPk2)
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Widget_WidgetPaoUpTips) as GameObject;
                instance = Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.name = "WidgetPaoUpTips";
            }
            WidgetPaoUpTips tips = instance.GetComponent<WidgetPaoUpTips>();
            if (tips.tipsRace != null)
            {
                tips.tipsRace.SetActive(!isPk2);
            }
            if (tips.tipsPk2 != null)
            {
                tips.tipsPk2.SetActive(isPk2);
            }
            // Repeated calls keep one widget and push the close back to ShowTime seconds after the
            // latest call.
            tips.CancelInvoke("Close");
            tips.Invoke("Close", ShowTime);
        }

        void Close()
        {
            // Clearing the static reference makes the next Show build a new widget.
            instance = null;
            Destroy(gameObject);
        }
    }
}
