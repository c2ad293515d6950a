/*
 * Shows a promotion window whose layout depends on the static type. Show only instantiates the
 * prefab under the UI root. Start then enables the panel at index (int)type - 1, binds that
 * panel's close and submit buttons, and fills its gift names, counts and price from the mall entry
 * given by GoodsId.goodsId_YuanBao. Because type is read only in Start, changing it while the
 * window is open does not change what it shows. Submitting opens that mall entry, and closing
 * destroys the window and reopens the mall.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo;
using Demo.Lib;
using Demo.Common;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Buyu.Network;

public class Window_ZhiSheng : MonoBehaviour
{
	public GameObject[] SubmitButtonList;
    public GameObject[] CloseButtonList;
    public GameObject[] panelList;
    public GameObject[] giftsList;
    public UILabel[] labelPriceList;
    /// <summary>
    /// Selects the panel. It must be set before the window's first frame to a value whose int minus
    /// one indexes panelList, CloseButtonList, SubmitButtonList, giftsList and labelPriceList.
    /// </summary>
    static public ShowType type = ShowType.typeNone;
    static public FirstChargeGoodsId GoodsId;
    
    private static int mallType = 2;
    public static GameObject instance = null;

    void Start()
    {
        foreach (GameObject go in panelList)
        {
            go.SetActive(false);
        }

        int index = (int)type - 1;
        panelList[index].SetActive(true);
        UIEventListener.Get(CloseButtonList[index]).onClick = Close;
        UIEventListener.Get(SubmitButtonList[index]).onClick = FirstRecharge;
        setBtnText();
        setInfo();
    }

    void setInfo()
    {
        MallConfig tmall = MallGoods.getMallGoodsById(getFirstRechargeGoodsId());

        List<CommonItemNum> itemList = ArrayUtil.GetItemList(tmall.detail);
        for (int i = 0; i < itemList.Count; i++)
        {
            // Each item fills the i-th child of the selected gift row, so the row needs at least
            // as many children as the mall entry lists items.
            giftsList[(int)type - 1].transform.GetChild(i).Find("LabelName").GetComponent<UILabel>().text = Items.getItemById(itemList[i].itemId).Name;

            //如果大于一万
            string txt ;
            // Counts above 10000 are shown in whole 万 units by integer division: 25000 gives 2万,
            // 15000 gives 1万, and exactly 10000 stays 10000.
            if (itemList[i].itemNum > 10000)
            {
                txt = (itemList[i].itemNum / 10000) + "万";
            }
            else
            {
                txt = itemList[i].itemNum.ToString();
            }

            giftsList[(int)type - 1].transform.GetChild(i).Find("LabelNum").GetComponent<UILabel>().text = txt;
        }
        
        labelPriceList[(int)type - 1].text = tmall.costNum.ToString();
    }

    void Close(GameObject go)
    {
        Close();
        // Reopens the mall at type 2, since mallType is never changed in this class.
        Window_Mall.show(mallType);
    }

    public void Close()
    {
        instance = null;
        Destroy(gameObject);
    }

    void FirstRecharge(GameObject go)
    {
        MallConfig tmall = MallGoods.getMallGoodsById(getFirstRechargeGoodsId());
        // A goodsId of zero or less is treated as a missing product, and a message box is shown
        // instead.
        if (tmall.goodsId > 0)
        {
            
            Window_Mall.openMall(tmall);
        }
        else
        {
            MessageBox.Show("提示", "商品不存在", 1);
        }
    }

    void setBtnText()
    {
        
    }

    int getFirstRechargeGoodsId()
    {
        int goodId = GoodsId.goodsId_YuanBao;
        return goodId;
    }
    
    public static void Show()
    {
        if (instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_ZhiSheng_Window, string.Empty) as GameObject;
            instance = (GameObject)GameObject.Instantiate(res);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero; //以vector3为参数 赋值为 四元数

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
    }
    public static int showZhiShengType()
    {
        return (int)type;
    }

    public static bool isShowZhiSheng()
    {    	     
        // Example: with MyCurrentMaxPaoBeishu at 1500, type50 returns false and type108 returns
        // true; at 2000 both return false.
        if (UserInfo.MyCurrentMaxPaoBeishu >= 1000 && type == ShowType.type50)
        {
            return false;
        }
        if (UserInfo.MyCurrentMaxPaoBeishu >= 2000 && type == ShowType.type108)
        {
            return false;
        }
        return type != ShowType.typeNone;
    }

    public static Window_ZhiSheng GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_ZhiSheng>();
    }
}
