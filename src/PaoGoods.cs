/*
 * Fills one cannon entry in the unlock shop. SetInfo sets the name, price, gift, lock and sprites,
 * and wires the buy button only when details are shown. It lights the reminder effect when the
 * player's shell covers the passed price, and adds star icons. OnBuyButton checks shell against
 * the cannon's configured NoLimitWorth. It then either sends the unlock request or offers a
 * recharge that opens mall tab 3. UnlockPaoPanel is closed in both cases.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;

public class PaoGoods : MonoBehaviour {
	public UILabel labelName;
	public UILabel labelPrice;
	public GameObject suo;
	public UILabel labelGift;
	public UISprite spritePao;
	public GameObject labelLocked;
	public GameObject spriteHuoBi;
	public UISprite spriteXunzhang;
	public GameObject BuyButton;
	public int paoId = 0;
	/// <summary>
	/// 可购买时 提醒购买的 “光效”
	/// </summary>
	public GameObject TixingXiaoguo;
	// Use this for initialization
	void Start () {
	}

	private void notEnoughCallback3(GameObject button)
	{
		Window_Mall.AutoShow(3);
	}
	private void OnBuyButton(GameObject go)
	{
		Demo.Common.Network.CannonBaseConfig config = Cannons.getCannonById(paoId);
		// The affordability check here uses the configured NoLimitWorth, while the reminder effect
		// in SetInfo uses the price passed in.
		if(UserInfo.Role.shell >= config.NoLimitWorth)
		{//发包解锁
			DebugLog.Info("发包解锁"+paoId);
			Demo.Common.Network.PackSender.Send_CMD_BUY_NOLIMITCANNON_REQ(paoId);
		}
		else
		{//打开窗口	
			DebugLog.Info("打开面板");
			MessageBox.Show("提示", "钻石不足", 3, "取消", null, null, "充值", notEnoughCallback3, null, string.Empty);
		}
		// Runs after either branch, so the unlock panel closes whether a request was sent or the
		// message box was shown.
		UnlockPaoPanel.GetOne().OnClose(null);
	}

	public void SetInfo(string name, long price, long gift, bool showSuo,int paoId,bool isShowDetail)
	{
		// With showSuo true the price, currency icon, gift and lock are shown and labelLocked is
		// hidden; with false the reverse.
		labelLocked.SetActive(!showSuo);
		this.labelPrice.gameObject.SetActive(showSuo);
		spriteHuoBi.SetActive(showSuo);
		this.labelGift.gameObject.SetActive(showSuo);
		labelName.text = name;
		labelPrice.text = isShowDetail?price.ToString():"???";
		labelGift.text = isShowDetail?gift.ToString():"???";
		suo.SetActive(showSuo);
		spritePao.spriteName = "base_"+paoId;
		spriteXunzhang.spriteName = Cannons.getXunzhangTupian(paoId);
		this.paoId = paoId;

		// Without details the click handler is cleared, so the button does nothing and price and
		// gift read "???".
		if(isShowDetail) UIEventListener.Get(BuyButton).onClick = OnBuyButton;
		else UIEventListener.Get(BuyButton).onClick = null;

		if(isShowDetail && showSuo) 
		{
			// The effect lights only when details are shown, the cannon is locked and shell
			// reaches the price, for example shell 500 against price 300.
			if(UserInfo.Role.shell >= price)//注意price不能从config里取
			{
				TixingXiaoguo.SetActive(true);
			}
			else{
				TixingXiaoguo.SetActive(false);
			}
		}
		else
		{
			TixingXiaoguo.SetActive(false);
		}
		xingxing(paoId);//设置星星
	}

	public void xingxing(int paoId)//设置星星
	{
		// These templates are cloned once per star; for example buhuolv 3 adds three fire stars
		// beside the template.
		GameObject star_huo = transform.Find(@"SpritePao/xingxing1/Sprite").gameObject;
		GameObject star_kuang = transform.Find(@"SpritePao/xingxing3/Sprite").gameObject;
		for(int i = 0; i < Cannons.buhuolv(paoId); i ++)
		{
            GameObject star = Instantiate(star_huo) as GameObject;
            star.transform.parent = star_huo.transform.parent;
			star.transform.localEulerAngles = Vector3.zero;
			// The UIGrid repositions its children, so this placeholder position is overwritten.
			star.transform.localPosition = new Vector3(4000f,2000f,0f); //在 N g r i d 里... position 没用
			star.transform.localScale = Vector3.one;
		}
		for(int i = 0; i < Cannons.kuangbaolv(paoId); i ++)
		{
			GameObject star= Instantiate(star_kuang) as GameObject;
			star.transform.parent = star_kuang.transform.parent;
			star.transform.localEulerAngles = Vector3.zero;
			star.transform.localPosition = new Vector3(4000f,2000f,0f);
			star.transform.localScale = Vector3.one;
		}
        // Templates are hidden only after cloning so the clones stay active; repositionNow makes
        // each grid lay out the new stars.
        star_huo.SetActive(false);
        star_huo.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		star_kuang.SetActive(false);
		star_kuang.transform.parent.GetComponent<UIGrid>().repositionNow = true;
	}
}
