/*
 * Wires one button to open the mall on goods id 97; when that lookup yields a goodsId of 0 or
 * less, a prompt box says the goods do not exist.
 */
using UnityEngine;
using Demo.Common.View;

public class Window_CannonUpTo1000 : MonoBehaviour {
    public GameObject button;
	void Start () {
        UIEventListener.Get(button).onClick = OnGetGift;
	}
    private void OnGetGift(GameObject go)
    {
        Demo.Common.Network.MallConfig goods = Demo.Common.Model.MallGoods.getMallGoodsById(97);
        if (goods.goodsId > 0)
        {
            Window_Mall.openMall(goods);
        }
        else
        {
            Demo.Common.View.MessageBox.Show("提示", "商品不存在", 1,
                    "返回", null, null,
                    "确认", null, null);
        }
    }
	
}
