/*
 * Shows a single code-redemption window. Show builds it once from the loaded prefab under the UI
 * root and keeps its GameObject in the static instance, and ShowContent runs on every call. Start
 * wires the close, submit and hover handlers, and submitting sends the typed code to the server.
 * Closing clears instance before destroying the object, so the next Show builds a fresh window.
 */
using UnityEngine;
using Demo;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Common.Model;
using LitJson;

public class Window_YYWeChatPanel : MonoBehaviour 
{
    public GameObject closeBtn;	
    public GameObject commitBtn;
    public GameObject boxCol;
    public GameObject bagTip;
    public GameObject inputKey;
    /// <summary>
    /// Shared handle to the live window; null means none is open, and both GetOne and Show test it.
    /// </summary>
    public static GameObject instance = null;

    void Start() 
    {
        UIEventListener.Get(closeBtn).onClick = OnClose;
        UIEventListener.Get(commitBtn).onClick = OnCommitCdk;
        UIEventListener.Get(boxCol).onHover = OnHover;
    }

    public static Window_YYWeChatPanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_YYWeChatPanel>();
    }

    public static void Show()
    {
        if (instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_YYWeChatPanel, string.Empty) as GameObject;
            instance = (GameObject)GameObject.Instantiate(res);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero; //以vector3为参数 赋值为 四元数

            // Depth comes from PanelDepth each time a window is created and sortingOrder is fixed
            // at 400, so it draws over the panels beneath it.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        instance.GetComponent<Window_YYWeChatPanel>().ShowContent();
    }

    private void ShowContent()
    {
        
    }

    private void OnClose(GameObject go)
    {
        instance = null;
        Destroy(gameObject);
    }

    private void OnHover(GameObject go, bool ish)
    {
        // The tip stays visible only while the pointer is over boxCol.
        if (ish)
        {
            bagTip.SetActive(true);
        }
        else
        {
            bagTip.SetActive(false);
        }
    }

    //CDK兑换
    private void OnCommitCdk(GameObject go)
    {
        CDkey msg = new CDkey();
        msg.cdkey = inputKey.GetComponent<UIInput>().value;
        // Only an exactly empty input is dropped; any other text, including one made only of
        // spaces, is sent as typed.
        if (msg.cdkey == string.Empty)
        {
            return;
        }
        PackSender.Send_CMD_CDKEY_REQ(msg);
    }
}
