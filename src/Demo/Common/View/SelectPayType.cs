using UnityEngine;
using Demo.Lib;
using SdkConnect;

namespace Demo.Common.View
{
    /// <summary>
    /// Pay channel picker shown before an order is sent. On PC the choice goes to PCSdk.doPay,
    /// elsewhere to SdkPay.channel_typeChange (weixin through weifutong). Closing it drops the
    /// order.
    /// </summary>
    public class SelectPayType : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonAlipay;
        public GameObject buttonWeixin;
        public GameObject buttonClose;

        void Start()
        {
            UIEventListener.Get(buttonAlipay).onClick = OnAlipay;
            UIEventListener.Get(buttonWeixin).onClick = OnWeixin;
            UIEventListener.Get(buttonClose).onClick = OnClose;
        }

        public static void Show()
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Widget_SelectPayType);
                // The picker's own component wires the buttons in Start.
                instance.GetComponent<SelectPayType>();
            }
            else
            {
                WindowLoader.Raise(instance);
            }
        }

        void OnAlipay(GameObject go)
        {
            pick(PayChannelType.alipay);
        }

        void OnWeixin(GameObject go)
        {
            pick(SdkOthers.getPlatform() == "PC" ? PayChannelType.weixin : PayChannelType.weifutong);
        }

        static void pick(PayChannelType type)
        {
            Close();
            if (SdkOthers.getPlatform() == "PC")
            {
                PCSdk.doPay((int)type);
            }
            else
            {
                SdkPay.channel_typeChange(type);
            }
        }

        public static void Close()
        {
            if (instance != null)
            {
                Destroy(instance);
                instance = null;
            }
        }

        void OnClose(GameObject go)
        {
            Close();
        }
    }
}
