/*
 * Panel for redeeming an exchange code. Show only creates and positions the prefab and ignores its
 * id. Start later finds the input field and the commit button by name, and clicking the button
 * sends the input's text as a CDkey request.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;

public class Window_DuiHuanMa : MonoBehaviour
{
    public static GameObject instance = null;
    private GameObject inputExchangeKey;
    private GameObject sendKeyBtn;
    private CDkey key;

    void Start()
    {
        inputExchangeKey = Global.FindChild(this.transform, "ExchangeInput");
        sendKeyBtn = Global.FindChild(this.transform, "CommitExchange");
        UIEventListener.Get(sendKeyBtn).onClick = this.OnSendKey;
    }

    public static void Show(int id)
    {
        instance = Instantiate(Resources.Load("Activity/DuiHuanMaPanel")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
    }

    void OnSendKey(GameObject go)
    {
        // A fresh key is built on every click and holds only the current input text.
        key = default(CDkey);
        key.cdkey = inputExchangeKey.GetComponent<UIInput>().value;
        PackSender.Send_CMD_CDKEY_REQ(key);
    }
}
