/*
 * Slide-in help sheet. The show button drops the content to local y 0 with a bounce and fades the
 * shadow in. The close button or a click on the backdrop slides it up to y 900 and fades the
 * shadow out.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.LongGong.View
{
    public class HelpPanel : MonoBehaviour
    {
        public GameObject buttonShow;
        public GameObject buttonClose;

        public GameObject Bg;
        public GameObject helpContent;
        public GameObject shadow;
        public static HelpPanel _instance;

        public static HelpPanel GetOne()
        {
            // This is null until Start has run on the panel.
            return _instance;
        }
        void Start()
        {
            _instance = this.gameObject.GetComponent<HelpPanel>();

            UIEventListener.Get(buttonShow).onClick = onShow;
            UIEventListener.Get(buttonClose).onClick = onClose;
            UIEventListener.Get(Bg).onClick = onClose;
            // Closing at start keeps the sheet out of view until it is first shown.
            onClose(null);
        }

        void onShow(GameObject go)
        {
            Bg.SetActive(true);

            // 收回去的时候使用MoveTo easeType = iTween.EaseType.linear

            iTween.MoveTo(helpContent, new System.Collections.Hashtable() { { "y", 0 }, { "isLocal", true }, { "easetype", iTween.EaseType.easeOutBack } });
            iTween.FadeTo(shadow, new System.Collections.Hashtable() { { "alpha", 1 }, { "isLocal", true }, { "easetype", iTween.EaseType.linear } });
        }

        void onClose(GameObject go)
        {
            Bg.SetActive(false);

            iTween.MoveTo(helpContent, new System.Collections.Hashtable() { { "y", 900 }, { "isLocal", true }, { "easetype", iTween.EaseType.linear } });
            iTween.FadeTo(shadow, new System.Collections.Hashtable() { { "alpha", 0 }, { "isLocal", true }, { "easetype", iTween.EaseType.linear } });
        }
    }
}
