/*
 * Shows a notice that the chosen cannon multiple is still locked, and turns off automatic firing
 * while it is up. The static instance holds the one notice: Show creates it on first use and
 * reactivates it, and Close destroys it and clears the reference. The unlock button opens the
 * multiple unlock table over it. The close button asks the server to switch to the highest
 * multiple before removing the notice.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Notice that the current cannon multiple is not unlocked yet (isLock of 213). No firing while
    /// it shows (MousePos). Unlock opens the multiple unlock panel; close goes back to the highest
    /// multiple available.
    /// </summary>
    public class UnlockCannonTipsPanel : MonoBehaviour
    {
        public GameObject buttonUnlock;
        public GameObject buttonClose;

        private static GameObject instance = null;

        public static bool isShowing()
        {
            // True only when the notice exists and is active in the scene; a deactivated notice
            // does not count.
            return instance != null && instance.activeInHierarchy;
        }

        public static void Show()
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Widget_UnlockTipsPanel) as GameObject;
                instance = Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.name = "UnlockCannonTipsPanel";
                if (instance.GetComponent<UIPanel>() != null)
                {
                    instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                }
            }
            instance.SetActive(true);
            // Both automatic firing modes are switched off each time the notice shows.
            MousePos.SetAutoFire(false);
            MousePos.SetLockAutoFire(false);
        }

        public static void Close()
        {
            if (instance != null)
            {
                Object.Destroy(instance);
                instance = null;
            }
        }

        void Start()
        {
            if (buttonUnlock != null)
            {
                UIEventListener.Get(buttonUnlock).onClick = OnUnlock;
            }
            if (buttonClose != null)
            {
                UIEventListener.Get(buttonClose).onClick = OnClose;
            }
        }

        void OnUnlock(GameObject go)
        {
            // This notice stays open underneath; only the close button removes it.
            UnlockPaoBeishuPanel.Show();
        }

        void OnClose(GameObject go)
        {
            // The request goes out before the notice is destroyed.
            Network.RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
            Close();
        }
    }
}
