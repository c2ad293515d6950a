/*
 * Closes its own panel when the exit button is clicked; onClose ignores its argument, so passing
 * null also works.
 */
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.View;
using Demo.Lib;
namespace Demo.NiuNiu.View
{
    public class HelpPanel : MonoBehaviour
    {
        public GameObject buttonExit;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(buttonExit).onClick = onClose;
        }

        public void onClose(GameObject go)
        {
            gameObject.SetActive(false);
        }

    }
}
