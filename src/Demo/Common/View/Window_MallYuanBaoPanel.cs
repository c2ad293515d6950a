/*
 * A recharge popup that exists at most once. Show builds it from a loaded prefab under "UI
 * Root/Resolution", and Start wires its buttons. Every exit goes through Close, which clears the
 * static instance so a later Show can build the popup again. Each charge button sends the same
 * fixed payment request and then closes the popup.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Window_MallYuanBaoPanel : MonoBehaviour
    {
        public GameObject FirstRechargeBtn;
        public GameObject CloseBtn;
        public GameObject[] chargeBtn;

        public static GameObject instance = null;
        void Start()
        {
            UIEventListener.Get(CloseBtn).onClick = Close;
            UIEventListener.Get(FirstRechargeBtn).onClick = FirstRecharge;
            for (int i = 0; i < chargeBtn.Length; i++)
            {
                // Every entry in chargeBtn shares OnCharge, so the request sent is the same
                // whichever of these buttons was clicked.
                UIEventListener.Get(chargeBtn[i]).onClick = OnCharge;
            }
        }

        public static void Show()
        {
            if (instance == null)
            {

                GameObject res = ResManager.getOne().Load(ResKey.Common_Window_MallYuanBaoPanel, string.Empty) as GameObject;
                instance = Instantiate(res) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                // Depth comes from PanelDepth and sortingOrder is fixed at 400, the same setup the
                // other popups in these files use.
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;

            }

        }

        void Close(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }

        void FirstRecharge(GameObject go)
        {
            Close(go);
        }
        void OnCharge(GameObject go)
        {
            OnChargeYuanBao();
            Close(go);
        }

        public static void OnChargeYuanBao()
        {
            SdkConnect.SdkPay.SignPay(new paySign() { channel_type = 1,
                UserID = UserInfo.Role.Id, BuyThingsID = 26, BuyNum = 1 });
        }

    }
}
