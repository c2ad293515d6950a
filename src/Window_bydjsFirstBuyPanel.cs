/*
 * Offers mall entry 58 as a first-purchase window. Show does nothing unless
 * Window_FirstRecharge.hasFirstRecharge is true; otherwise it builds the window once under the UI
 * root and refreshes its price label on every call. The get button opens that entry in the mall.
 * The close button asks for confirmation, and only the dialog's confirm button destroys the
 * window.
 */
using Demo;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using UnityEngine;
using Demo.Common.View;

public class Window_bydjsFirstBuyPanel : MonoBehaviour 
{
    public GameObject CloseBtn;
    public GameObject getBtn;
    public GameObject price;
    public GameObject[] icon;
    public GameObject[] iconNum;
    public static GameObject instance = null;

    void Start() 
    {
        UIEventListener.Get(CloseBtn).onClick = onGiveUp;
        UIEventListener.Get(getBtn).onClick = onGet;
    }

    public static Window_bydjsFirstBuyPanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_bydjsFirstBuyPanel>();
    }

    /// 如果已经领取过，则不弹出来
    public static void Show()
    {
        if (!Window_FirstRecharge.hasFirstRecharge)
        {
            return;
        }
        if (instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_bydjsFirstBuyPanel, string.Empty) as GameObject;
            instance = (GameObject)GameObject.Instantiate(res);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero; //以vector3为参数 赋值为 四元数

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        // ShowContent runs on every call, so a repeated Show re-reads the price even when the
        // window already exists.
        GetOne().ShowContent();
    }

    public void ShowContent()
    {
        MallConfig tmall = MallGoods.getMallGoodsById(58);
        price.GetComponent<UILabel>().text = tmall.costNum.ToString() + " 元宝";
    }

    void Close(GameObject go)
    {
        instance = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// Lets other code close the window without holding a reference to it; with no window open it
    /// does nothing.
    /// </summary>
    public static void OnClose()
    {
        if (instance != null)
        {
            Window_bydjsFirstBuyPanel.GetOne().Close(null);
        }
    }

    private void onGet(GameObject go)
    {
        Window_Mall.openMall(MallGoods.getMallGoodsById(58));
    }

    /// 放弃弹出的提示
    private void onGiveUp(GameObject go)
    {
        // Close is passed as the confirm button's callback, so choosing the return button leaves
        // the window open.
        MessageBox.Show("提示", "确定放弃吗？放弃后将无法拥有该福利了！", 3, "返回", null, null, "确认", Close);
    }
}
