/*
 * Wires the auto-fire button. A click flips MousePos.autoFire only when the YueKa status check
 * passes, and otherwise opens window_YueKa. The panel polls the flag each frame to swap the
 * button's sprite.
 */
using UnityEngine;
using Demo.Buyu.View;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.PaTa.View
{
    public class AutoFirePanel : MonoBehaviour
    {
        public GameObject buttonAutoFire;
        public UILabel label;

        public  bool isAuto = false;

        static UIEventListener.VoidDelegate qx;
        void Start()
        {
            UIEventListener.Get(buttonAutoFire).onClick = (UIEventListener.VoidDelegate)ToggleAutoFire;
            // Auto fire is switched off whenever the panel starts.
            MousePos.autoFire = false;
        }

        public static void ToggleAutoFire(GameObject go)
        {
            if (window_YueKa.GetYueKaStatus())
            {
                MousePos.SetAutoFire(!MousePos.autoFire);
            }
            else
            {
                window_YueKa.Show(null, -1);
            }
        }


        void Update()
        {
            // The sprite changes only when the flag differs from the last value seen, which also
            // picks up changes made outside this panel.
            if (isAuto != MousePos.autoFire)
            {

                isAuto = MousePos.autoFire;
                if (isAuto)
                {
                    buttonAutoFire.GetComponent<UISprite>().spriteName = "anniu-shoudong";
                }
                else
                {
                    buttonAutoFire.GetComponent<UISprite>().spriteName = "anniu-zidong";
                }
            }
            
        }
    }

}
