/*
 * Shows the VIP level-up notice for a raised cannon multiple as one shared window: show creates it
 * or raises the open one, then writes the VIP badge and the old and new multiples. Both buttons
 * close it through OnClose, which clears the static instance before destroying the object, so the
 * next show builds a new window.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Shown when a VIP level-up raises the highest cannon multiple (CMD_MULTIPLE_VIPUP): the new
    /// VIP level and the old and new multiples.
    /// </summary>
    public class VipUpMultiple : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject buttonOk;
        public UISprite spriteVip;
        public UILabel labelOld;
        public UILabel labelNew;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonOk).onClick = OnClose;
        }

        public static void show(Multiple_VipUp data)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_VipUpMultiple);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            VipUpMultiple w = instance.GetComponent<VipUpMultiple>();
            // Badge sprites are named by level, so vipLevel 3 selects "vip3".
            w.spriteVip.spriteName = "vip" + data.vipLevel;
            w.labelOld.text = data.oldMultiple.ToString();
            w.labelNew.text = data.newMultiple.ToString();
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
