using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.View
{
    /// <summary>
    /// First login reward: the welcome window a newly registered account sees on its first login
    /// (the first of the hall's daily pop-ups, DragonBall_Old.showPush). It opens once: closing
    /// it clears the flag and lets the next pop-up come.
    /// </summary>
    public class Window_FirstLoginReward : MonoBehaviour
    {
        public static GameObject instance;
        private static bool canOpenBeginnersGuide = false;

        public GameObject buttonClose;
        public GameObject buttonReceive;

        public static bool getCanOpenBeginnersGuide()
        {
            return canOpenBeginnersGuide;
        }

        /// <summary>
        /// true once an account was registered (the window then opens after its login), false
        /// for a login to an existing account.
        /// </summary>
        public static void setCanOpenBeginnersGuide(bool canOpen)
        {
            canOpenBeginnersGuide = canOpen;
        }

        public static void show()
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_FirstLoginReward) as GameObject;
                instance = GameObject.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get(Define.UIROOT_PATH).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }

        void Start()
        {
            if (buttonClose != null)
            {
                UIEventListener.Get(buttonClose).onClick = OnClose;
            }
            if (buttonReceive != null)
            {
                UIEventListener.Get(buttonReceive).onClick = OnClose;
            }
        }

        void OnClose(GameObject button)
        {
            canOpenBeginnersGuide = false;
            instance = null;
            GameObject.Destroy(gameObject);
            DragonBall_Old.isPushing = false;
        }
    }
}
