/*
 * One row in a list of cannon multiples, filled by SetInfo with the multiple, price, gift amount
 * and a state: 0 already unlocked, 1 the next one to buy, 2 a later one. Only a state 1 row
 * enables its background collider, is slightly enlarged, gets red label outlines and wires its buy
 * button.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Buyu.Model;
using Demo.Common.FriendAndChat;

public class PaoBeishuItem : MonoBehaviour {
    public GameObject bg;

    public UILabel paoBeiLabel;
    public UILabel jieSuoLabel;
    public GameObject giftItem;

    public GameObject priceBtn;

    public UISprite spritePao;
    public GameObject BuyButton;

    public GameObject stateAlready;
    public GameObject stateCurrent;
    public GameObject stateFuture;

    private long paoPrice;

    private void Start() {
        
    }

    void notEnoughCallback3(GameObject button) {
        Demo.Common.View.Window_Mall.AutoShow(3);
    }

    void OnBuyButton(GameObject go) {
        if (NewbieGuide.newbieTips()) {
            return;
        }
        // Compares against the price stored by the last SetInfo call; when short, a message box
        // offers to open the mall on page 3.
        if (UserInfo.Role.shell >= paoPrice) {
            Demo.Common.Network.PackSender.Send_CMD_BUY_CANNONMULTIPLE_REQ();
        } else {
            MessageBox.Show("提示", "钻石不足", 4, "取消", null, null, "充值", notEnoughCallback3);
        }
    }

    public void SetInfo(int beishu, long price, long song, int state ) {
        paoBeiLabel.text = beishu + "";

        priceBtn.transform.Find("priceLabel").GetComponent<UILabel>().text = price + "";
        giftItem.transform.Find("CoinNum").GetComponent<UILabel>().text = song + "";

        // Every part is switched off first so a reused row shows only what its new state turns on;
        // a state other than 0, 1 or 2 leaves only the labels visible.
        stateAlready.SetActive(false);
        stateCurrent.SetActive(false);
        stateFuture.SetActive(false);
        giftItem.SetActive(false);
        priceBtn.SetActive(false);
        bg.GetComponent<Collider>().enabled = false;
        paoPrice = price;
        if (state == 0) {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            stateAlready.SetActive(true);
        } else if (state == 1) {
            bg.GetComponent<Collider>().enabled = true;
            gameObject.transform.localScale = new Vector3(1.02f, 1.05f, 1f);
            paoBeiLabel.effectColor = Demo.Lib.ColorUtil.GetColorByString("A70808FF");
            jieSuoLabel.effectColor = Demo.Lib.ColorUtil.GetColorByString("A70808FF");
            giftItem.SetActive(true);
            priceBtn.SetActive(true);
            stateCurrent.SetActive(true);
            UIEventListener.Get(BuyButton).onClick = OnBuyButton;
        } else if (state == 2) {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            giftItem.SetActive(true);
            stateFuture.SetActive(true);
            priceBtn.SetActive(true);
        }
    }
}
