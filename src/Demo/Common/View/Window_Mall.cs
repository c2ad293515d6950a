/*
 * Drives a shop window in two ways: a paged tabbed list of goods, or a single-item fast-buy
 * prompt. Both work on one shared GameObject held in the static instance. show and showFastBuy
 * create or reuse that object, pick which body is visible, and clone an item prefab once per
 * MallConfig from MallGoods. Clicking an item goes to openMall, which starts an SDK payment, shows
 * a confirmation or buys at once. A confirmed buy sends a server request through OnBuy.
 * receivedBuyFinish later closes the window and runs any callback registered for that goods id.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using SdkConnect;
using UnityEngine;

namespace Demo.Common.View
{
	/// <summary>
	/// Static members let other windows and network handlers open, buy and close without holding a
	/// reference; instance methods work on the live window returned by GetOne.
	/// </summary>
	public class Window_Mall : Demo.Lib.Window_Abs
	{
		/// <summary>
		/// Activated on the normal show path when the window is first created and deactivated for
		/// fast buy.
		/// </summary>
		public GameObject zhezhao;

		public GameObject ButtonClose;

		public GameObject[] TypeButtons;

		public GameObject[] TypeButtons2;

		public GameObject mallItemPrefab;

		public GameObject body;

		public GameObject body2;

		public GameObject bodyFastBuy;

		public GameObject bodyFastBuyIsConfirmButton;

		public GameObject body2List;

		public GameObject body2MoneyInfo;

		public GameObject body2ItemPrefab;

		public GameObject body2ButtonClose;

		public GameObject body2VipDescButton;

		public GameObject body2VipLevelInfo;

		public UILabel yuanbaoLabel;

		public UILabel goldLabel;

		public UILabel shellLabel;

		public GameObject yuanbaoButton;

		public GameObject VipDescButton;

		public GameObject VipLevelInfo;

		public GameObject LeftButton;

		public GameObject RightButton;

		/// <summary>
		/// The one live window object, or null once OnClose has destroyed it; GetOne and every
		/// static entry point go through this field.
		/// </summary>
		public static GameObject instance;

		private List<GameObject> cloneGameObject = new List<GameObject>();

		/// <summary>
		/// Last positive tab type passed to show, kept across window instances, so a later show()
		/// with no argument reopens that tab.
		/// </summary>
		private static int openType = 0;

		/// <summary>
		/// Goods chosen in openMall, read back by the parameterless OnBuy when a confirmation box
		/// calls it, so openMall must run before that callback.
		/// </summary>
		private static MallConfig nowBuyGoods;

		/// <summary>
		/// One pending completion callback per goods id; registering again for the same id replaces
		/// the earlier callback.
		/// </summary>
		private static Dictionary<int, FinishBuyDelegate> FinishBuy = new Dictionary<int, FinishBuyDelegate>();

		/// <summary>
		/// When false, Start hides both tab rows; showFastBuy clears it and show sets it again
		/// before calling Start.
		/// </summary>
		private bool needShowTitle = true;

		/// <summary>
		/// One-based page index for the item list; kept between 1 and totalPage by TrunLeft and
		/// TrunRight.
		/// </summary>
		private int current = 1;

		private int totalPage = 1;

		/// <summary>
		/// Horizontal distance the list scrolls per page; setcurrent multiplies it by the
		/// zero-based page.
		/// </summary>
		private float pageWidth = 1170f;

		private List<MallConfig> goods = new List<MallConfig>();

		/// <summary>
		/// Both tab rows register onTypeButtons, but only one row shows: TypeButtons when charge
		/// type is 3 and TypeButtons2 otherwise, and neither when needShowTitle is false.
		/// </summary>
		private void Start()
		{
			UIEventListener.Get(this.ButtonClose).onClick = OnClose;
			UIEventListener.Get(this.body2ButtonClose).onClick = OnClose;
			UIEventListener.Get(this.yuanbaoButton).onClick = buyYuanBaoPre1;
			UIEventListener.Get(this.LeftButton).onClick = new UIEventListener.VoidDelegate(TrunLeft);
			UIEventListener.Get(this.RightButton).onClick = new UIEventListener.VoidDelegate(TrunRight);
			GameObject[] array = this.TypeButtons;
			foreach (GameObject gameObject in array)
			{
				UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(onTypeButtons);
				if (this.needShowTitle && SdkOthers.ChargeType() == 3)
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			array = this.TypeButtons2;
			foreach (GameObject gameObject2 in array)
			{
				UIEventListener.Get(gameObject2).onClick = new UIEventListener.VoidDelegate(onTypeButtons);
				if (!this.needShowTitle || SdkOthers.ChargeType() == 3)
				{
					gameObject2.SetActive(false);
				}
				else
				{
					gameObject2.SetActive(true);
				}
			}
			SoundCommon.PlayShangcheng();
		}

		/// <summary>
		/// Refreshes the three currency labels every frame, so balances changed by a finished
		/// purchase appear without a reload.
		/// </summary>
		private void Update()
		{
			this.yuanbaoLabel.text = UserInfo.PCyuanbao.ToString();
			this.goldLabel.text = UserInfo.Role.Gold.ToString();
			this.shellLabel.text = UserInfo.Role.shell.ToString();
		}

		/// <summary>
		/// Returns null whenever the window does not exist, so callers outside this class must
		/// check before using it.
		/// </summary>
		public static Window_Mall GetOne()
		{
			if (instance != null)
			{
				return instance.GetComponent<Window_Mall>();
			}
			return null;
		}

		/// <summary>
		/// While Window_bydjsLiBao.alreadyBuy holds fewer than three entries, that window opens
		/// instead of the shop, with the same type.
		/// </summary>
		public static void AutoShow(int type = 2)
		{
			if (Window_bydjsLiBao.alreadyBuy.Count < 3)
			{
				Window_bydjsLiBao.Show(type);
			}
			else
			{
				show(type);
			}
		}

		/// <summary>
		/// Reuses the existing window when there is one; only a new instance is parented,
		/// positioned and scaled.
		/// </summary>
		public static void show(int openTypeTmp = 0)
		{
			HallController.HideMainPanel(true);
			if (instance == null)
			{
				GameObject gameObject = ResManager.getOne().Load(ResKey.Common_Window_MallPanel_Window, string.Empty) as GameObject;
				instance = UnityEngine.Object.Instantiate(gameObject);
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
				// The window is pushed back to z -500 while isPlayingForestBall is true, otherwise
				// placed at the origin.
				if (Game.GetOne().isPlayingForestBall())
				{
					instance.transform.localPosition = new Vector3(0f, 0f, -500f);
				}
				else
				{
					instance.transform.localPosition = Vector3.zero;
				}
				instance.transform.localEulerAngles = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				GetOne().zhezhao.SetActive(true);
			}
			// Depth and sorting order are set again on every call, even for an existing window, so
			// a reopened shop draws above panels opened since.
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			GetOne().body2List.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			GetOne().body2List.GetComponent<UIPanel>().sortingOrder = 400;
			// Stores only positive types; the local value then comes from the stored one, with 0
			// becoming tab 2. For example, show(3) followed by show() opens tab 3 both times.
			if (openTypeTmp > 0)
			{
				openType = openTypeTmp;
			}
			openTypeTmp = openType;
			if (openTypeTmp == 0)
			{
				openTypeTmp = 2;
			}
			GetOne().currentTypeButtons(openTypeTmp);
			GetOne().needShowTitle = true;
			GetOne().currentBody(GetOne().body2);
			GetOne().showYuanBaoList(GetOne().body2ItemPrefab, openTypeTmp);
			// Calling Start here reapplies the click handlers and tab visibility with
			// needShowTitle just set to true, also for a window that already existed.
			GetOne().Start();
		}

		private void onTypeButtons(GameObject button)
		{
			show(button.GetComponent<MallTag>().mallType);
		}

		/// <summary>
		/// Highlights the tab whose MallTag.mallType matches by turning its "current" child on and
		/// all others off, only in the row that Start shows for the current charge type.
		/// </summary>
		private void currentTypeButtons(int mallType)
		{
			if (SdkOthers.ChargeType() != 3)
			{
				GameObject[] typeButtons = this.TypeButtons2;
				foreach (GameObject gameObject in typeButtons)
				{
					if (gameObject.GetComponent<MallTag>().mallType == mallType)
					{
						gameObject.transform.Find("current").gameObject.SetActive(true);
					}
					else
					{
						gameObject.transform.Find("current").gameObject.SetActive(false);
					}
				}
				return;
			}
			GameObject[] typeButtons2 = this.TypeButtons;
			foreach (GameObject gameObject2 in typeButtons2)
			{
				if (gameObject2.GetComponent<MallTag>().mallType == mallType)
				{
					gameObject2.transform.Find("current").gameObject.SetActive(true);
				}
				else
				{
					gameObject2.transform.Find("current").gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Hides all three bodies before showing the requested one, so exactly one body is visible
		/// afterwards.
		/// </summary>
		private void currentBody(GameObject go)
		{
			this.body.SetActive(false);
			this.body2.SetActive(false);
			this.bodyFastBuy.SetActive(false);
			go.SetActive(true);
		}

		/// <summary>
		/// Fills the grid under ItemPrefab with one clone per good of the mapped type, plus type2
		/// when it is positive; costType -1 keeps every good, any other value keeps only matching
		/// ones.
		/// </summary>
		public void showChangeList(GameObject ItemPrefab, int type, int costType = -1, int type2 = 0)
		{
			// The display name must be read before the type is remapped, because getRealGoodsName
			// only knows the unmapped values 2, 3 and 20.
			string realGoodsName = getRealGoodsName(type);
			type = getRealType(type);
			// Clones from the last fill are destroyed and forgotten first, so repeated calls never
			// stack items.
			for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
			{
				UnityEngine.Object.Destroy(GetOne().cloneGameObject[i]);
			}
			this.cloneGameObject.Clear();
			this.goods.Clear();
			this.goods.AddRange(MallGoods.getMallGoodsList(type));
			if (type2 > 0)
			{
				this.goods.AddRange(MallGoods.getMallGoodsList(type2));
			}
			int num = 0;
			foreach (MallConfig good in this.goods)
			{
				if (costType < 0 || good.costType == costType)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(ItemPrefab);
					gameObject.transform.parent = ItemPrefab.transform.parent;
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localEulerAngles = Vector3.zero;
					// Clones start far off screen and are placed in their slots when the grid
					// repositions below.
					gameObject.transform.localPosition = new Vector3(4000f, 2000f, 0f);
					gameObject.SetActive(true);
					this.cloneGameObject.Add(gameObject);
					Demo.Lib.GameObjectData.Get(gameObject).SetValue(good);
					UIEventListener.Get(gameObject).onClick = openMall;
					gameObject.transform.Find("name/Label").GetComponent<UILabel>().text = good.itemTitle;
					gameObject.transform.Find("img/Sprite").GetComponent<UISprite>().spriteName = good.iconId + string.Empty;
					gameObject.transform.Find("price").GetComponent<UILabel>().text = FormatOutput.ShowGold(good.costNum);
					if (good.costType == 5)
					{
						gameObject.transform.Find("price/Sprite").gameObject.SetActive(true);
						gameObject.transform.Find("price/Label").gameObject.SetActive(false);
					}
					if (good.costType == 6)
					{
						gameObject.transform.Find("price/Sprite").gameObject.SetActive(false);
						gameObject.transform.Find("price/Label").gameObject.SetActive(true);
					}
					float num2 = 0f;
					// The bonus rate is picked in order. A type-2 good never bought gets 1 (100%),
					// goods of mall type 3, 13 or 26 then get extraRate, and VIP adds its rate.
					// For 1000 items at a final rate of 0.15 the tip shows 150.
					if (!MallGoods.hasMallDoubleGold(good.goodsId) && getParamType(good.mallType) == 2)
					{
						num2 = 1f;
						gameObject.transform.Find("Tips1").GetComponent<UILabel>().text = "[FFFAD2FF]首次购买多送[-] " + Convert.ToInt32((float)good.itemNum * num2) + " [FFFAD2FF]" + realGoodsName + "(限一次)[-]";
					}
					else
					{
						num2 = good.extraRate;
						gameObject.transform.Find("Tips1").GetComponent<UILabel>().text = "[FFFAD2FF]多送[-] " + Convert.ToInt32((float)good.itemNum * num2) + " [FFFAD2FF]" + realGoodsName + "[-]";
					}
					if (good.mallType == 3 || good.mallType == 13 || good.mallType == 26)
					{
						num2 = good.extraRate;
						gameObject.transform.Find("Tips1").GetComponent<UILabel>().text = "[FFFAD2FF]多送[-] " + Convert.ToInt32((float)good.itemNum * num2) + " [FFFAD2FF]" + realGoodsName + "[-]";
					}
					if (UserInfo.Role.viplv > 0 && getParamType(good.mallType) == 2)
					{
						// chargeRate is scaled to a whole percent before adding, and a
						// non-positive percent adds nothing. For example, 0.15 becomes 15, then
						// 0.15f.
						num2 += ((Convert.ToInt32(UserInfo.GetVipLevelConfig()[UserInfo.Role.viplv].chargeRate * 100.0) <= 0) ? 0f : ((float)Convert.ToInt32(UserInfo.GetVipLevelConfig()[UserInfo.Role.viplv].chargeRate * 100.0) * 0.01f));
						gameObject.transform.Find("Tips1").GetComponent<UILabel>().text = "[FFFAD2FF]VIP" + UserInfo.Role.viplv + "多送[-] " + Convert.ToInt32((float)good.itemNum * num2) + " [FFFAD2FF]" + realGoodsName + "[-]";
					}
					// The percent label is always written, but it and the tip are shown only when
					// the final rate is above zero.
					gameObject.transform.Find("Addtion/LabelAddtion").GetComponent<UILabel>().text = "加送[FDED4AFF]" + Convert.ToInt32(num2 * 100f) + "[-]%";
					if (num2 > 0f)
					{
						gameObject.transform.Find("Addtion").gameObject.SetActive(true);
						gameObject.transform.Find("Tips1").gameObject.SetActive(true);
					}
					else
					{
						gameObject.transform.Find("Addtion").gameObject.SetActive(false);
						gameObject.transform.Find("Tips1").gameObject.SetActive(false);
					}
					num++;
				}
			}
			// The template is hidden once cloning ends so only the clones show, and repositionNow
			// makes the UIGrid lay them out.
			ItemPrefab.SetActive(false);
			ItemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			this.yuanbaoButton.SetActive(false);
			setMallVipInfo(this.VipLevelInfo, this.VipDescButton);
		}

		/// <summary>
		/// Fills the paged list: same clone handling as showChangeList but it ignores costType and
		/// type2, shows item counts and badges, and resets paging.
		/// </summary>
		public void showYuanBaoList(GameObject ItemPrefab, int type, int costType = -1, int type2 = 0)
		{
			string realGoodsName = getRealGoodsName(type);
			type = getRealType(type);
			for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
			{
				UnityEngine.Object.Destroy(GetOne().cloneGameObject[i]);
			}
			this.cloneGameObject.Clear();
			this.goods.Clear();
			this.goods.AddRange(MallGoods.getMallGoodsList(type));
			foreach (MallConfig good in this.goods)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(ItemPrefab);
				gameObject.transform.parent = ItemPrefab.transform.parent;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localEulerAngles = Vector3.zero;
				gameObject.transform.localPosition = new Vector3(4000f, 2000f, 0f);
				gameObject.SetActive(true);
				this.cloneGameObject.Add(gameObject);
				Demo.Lib.GameObjectData.Get(gameObject).SetValue(good);
				UIEventListener.Get(gameObject).onClick = openMall;
				gameObject.transform.Find("name/Label").GetComponent<UILabel>().text = good.itemTitle;
				gameObject.transform.Find("num/Label").GetComponent<UILabel>().text = "x" + good.itemNum;
				gameObject.transform.Find("img/Sprite").GetComponent<UISprite>().spriteName = good.iconId + string.Empty;
				gameObject.transform.Find("price").GetComponent<UILabel>().text = FormatOutput.ShowGold(good.costNum);
				if (good.costType == 5)
				{
					gameObject.transform.Find("price/Sprite").gameObject.SetActive(true);
					gameObject.transform.Find("price/Label").gameObject.SetActive(false);
				}
				if (good.costType == 6)
				{
					gameObject.transform.Find("price/Sprite").gameObject.SetActive(false);
					gameObject.transform.Find("price/Label").gameObject.SetActive(true);
				}
				// The badge parent starts hidden; a hot good, a never-bought type-2 good or an
				// activity rate turns it on with one child.
				gameObject.transform.Find("Addtion").gameObject.SetActive(false);
				if (good.hotType == 1)
				{
					gameObject.transform.Find("Addtion/shuangbei").gameObject.SetActive(false);
					gameObject.transform.Find("Addtion/huodong").gameObject.SetActive(false);
					gameObject.transform.Find("Addtion/remai").gameObject.SetActive(true);
					gameObject.transform.Find("Addtion").gameObject.SetActive(true);
				}
				float num = 0f;
				if (!MallGoods.hasMallDoubleGold(good.goodsId) && getParamType(good.mallType) == 2)
				{
					num = 1f;
					gameObject.transform.Find("Addtion/shuangbei").gameObject.SetActive(true);
					gameObject.transform.Find("Addtion/huodong").gameObject.SetActive(false);
					gameObject.transform.Find("Addtion/remai").gameObject.SetActive(false);
					gameObject.transform.Find("Addtion").gameObject.SetActive(true);
				}
				else if (good.activityRate > 0f && getParamType(good.mallType) == 2)
				{
					// During an activity the rate is extraRate plus activityRate, and the badge
					// shows activityRate as a percent. For example, 0.2 shows "20%".
					num = good.extraRate + good.activityRate;
					gameObject.transform.Find("Addtion/shuangbei").gameObject.SetActive(false);
					gameObject.transform.Find("Addtion/huodong").gameObject.SetActive(true);
					gameObject.transform.Find("Addtion/huodong/Label").GetComponent<UILabel>().text = good.activityRate * 100f + "%";
					gameObject.transform.Find("Addtion/remai").gameObject.SetActive(false);
					gameObject.transform.Find("Addtion").gameObject.SetActive(true);
				}
				else
				{
					num = good.extraRate;
				}
				if (UserInfo.Role.viplv > 0 && getParamType(good.mallType) == 2)
				{
					num += ((Convert.ToInt32(UserInfo.GetVipLevelConfig()[UserInfo.Role.viplv].chargeRate * 100.0) <= 0) ? 0f : ((float)Convert.ToInt32(UserInfo.GetVipLevelConfig()[UserInfo.Role.viplv].chargeRate * 100.0) * 0.01f));
				}
				// The tip text carries only the goods name; the computed bonus count goes in the
				// child label, rounded by Convert.ToInt32.
				if (num > 0f)
				{
					gameObject.transform.Find("Tips1").gameObject.SetActive(true);
					gameObject.transform.Find("Tips1").GetComponent<UILabel>().text = "多送\u3000\u3000  \u3000\u3000" + realGoodsName;
					gameObject.transform.Find("Tips1/Label").GetComponent<UILabel>().text = Convert.ToInt32((float)good.itemNum * num).ToString();
				}
				else
				{
					gameObject.transform.Find("Tips1").gameObject.SetActive(false);
				}
				// Goods whose type maps to 20 show the extra item they send, with its icon, in
				// place of the bonus tip.
				if (getParamType(good.mallType) == 20)
				{
					gameObject.transform.Find("Tips2/des").GetComponent<UILabel>().text = "送" + Items.getItemById(good.sendItemId).Name + "×" + good.sendItemNum;
					gameObject.transform.Find("Tips2/des/icon").GetComponent<UISprite>().spriteName = good.sendItemId + string.Empty;
					gameObject.transform.Find("Tips1").gameObject.SetActive(false);
					gameObject.transform.Find("Tips2").gameObject.SetActive(true);
				}
			}
			ItemPrefab.SetActive(false);
			ItemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			// The currency shortcut button shows only for charge type 3.
			if (SdkOthers.ChargeType() == 3)
			{
				this.yuanbaoButton.SetActive(true);
			}
			else
			{
				this.yuanbaoButton.SetActive(false);
			}
			setMallVipInfo(this.body2VipLevelInfo, this.body2VipDescButton);
			this.current = 1;
			// Three goods per page, rounded up. For example, 7 goods give 6 / 3 + 1 = 3 pages, and
			// an empty list gives -1 / 3 + 1 = 1 page.
			this.totalPage = (this.goods.Count - 1) / 3 + 1;
			setcurrent();
		}

		public void openMall(GameObject button)
		{
			// The MallConfig was attached to the clone by SetValue while the list was built.
			MallConfig data = (MallConfig)Demo.Lib.GameObjectData.Get(button).Data;
			openMall(data);
		}

		/// <summary>
		/// Shows the current and next VIP badges and progress toward the next level, and does
		/// nothing while UserInfo.Role is null.
		/// </summary>
		private void setMallVipInfo(GameObject VipLevelInfoPrefab, GameObject VipDescButtonPrefab)
		{
			UIEventListener.Get(VipDescButtonPrefab).onClick = GotoVipInfo;
			if (UserInfo.Role != null)
			{
				// The next level is one above the current one unless the role is at the last
				// config entry, then the same level. For example, level 3 with 10 entries gives 4,
				// and level 9 gives 9.
				int num = (UserInfo.Role.viplv != UserInfo.GetVipLevelConfig().Count - 1) ? (UserInfo.Role.viplv + 1) : UserInfo.Role.viplv;
				if (UserInfo.GetVipLevelConfig().ContainsKey(num))
				{
					setVipLv(VipLevelInfoPrefab.transform.Find("VipNow").gameObject, UserInfo.Role.viplv);
					setVipLv(VipLevelInfoPrefab.transform.Find("VipNext").gameObject, num);
					VipLevelInfoPrefab.transform.Find("JinDuTiao/shuzhi").GetComponent<UILabel>().text = Convert.ToInt32(UserInfo.Role.DepTolMoney) + "/" + UserInfo.GetVipLevelConfig()[num].needMoney;
					if (UserInfo.GetVipLevelConfig()[num].needMoney > UserInfo.Role.DepTolMoney)
					{
						// The bar width scales 646 by the share already paid, truncated. For
						// example, 50 of 200 gives 161. At or past the target the bar is full and
						// the tip is empty.
						VipLevelInfoPrefab.transform.Find("JinDuTiao/JinDuTiao").GetComponent<UISprite>().width = (int)(UserInfo.Role.DepTolMoney * 646f / UserInfo.GetVipLevelConfig()[num].needMoney);
						VipLevelInfoPrefab.transform.Find("levelupTips").GetComponent<UILabel>().text = "[2D60AFFF]您只需要再充值[-] [EB6C41FF]" + (UserInfo.GetVipLevelConfig()[num].needMoney - UserInfo.Role.DepTolMoney) + "[-] [2D60AFFF]元，即可升级到[-] 贵族[EB6C41FF]" + num + "[-]";
					}
					else
					{
						VipLevelInfoPrefab.transform.Find("JinDuTiao/JinDuTiao").GetComponent<UISprite>().width = 646;
						VipLevelInfoPrefab.transform.Find("levelupTips").GetComponent<UILabel>().text = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Static so confirmation boxes and the fast-buy submit button can call it; the buying path
		/// depends on costType and mallType.
		/// </summary>
		public static void openMall(MallConfig Data)
		{
			nowBuyGoods = Data;
			// costType 6 is paid through the SDK payment call, not the server buy request, and the
			// method returns at once.
			if (Data.costType == 6)
			{
				SdkPay.SignPay(new paySign
				{
					channel_type = 1,
					UserID = UserInfo.Role.Id,
					BuyThingsID = Data.goodsId,
					BuyNum = 1
				});
				return;
			}
			if (Data.costType == 5)
			{
				// When PCyuanbao is below the price, the box offers buyYuanBaoPre1 instead of
				// buying.
				if (UserInfo.PCyuanbao < Data.costNum)
				{
					MessageBox.Show("提示", "元宝不足是否立即获取?\n（1元=10元宝）", 3, "返回", null, null, "确认", buyYuanBaoPre1, null, string.Empty, 10);
				}
				else if (Data.mallType == 27)
				{
					// Mall type 27 gets its own prompt; confirming still goes through OnBuy with
					// nowBuyGoods.
					MessageBox.Show("再次签到", "是否花费" + Data.costNum + "元宝再次获得签到奖励？", 2, string.Empty, null, null, "立即获得", OnBuy);
				}
				else
				{
					MessageBox.Show("提示", "你确定购买" + Data.itemTitle, 3, "返回", null, null, "确认", OnBuy);
				}
			}
			else if (Data.costType == 27)
			{
				// costType 27 uses the same balance check and prompt as costType 5, without the
				// mall type 27 case.
				if (UserInfo.PCyuanbao < Data.costNum)
				{
					MessageBox.Show("提示", "元宝不足是否立即获取?\n（1元=10元宝）", 3, "返回", null, null, "确认", buyYuanBaoPre1, null, string.Empty, 10);
				}
				else
				{
					MessageBox.Show("提示", "你确定购买" + Data.itemTitle, 3, "返回", null, null, "确认", OnBuy);
				}
			}
			else if (Data.mallType == 8 && Data.costType == 3 && LocalStorage.GetInt("shopIsConfirm" + UserInfo.Role.Id) == 1)
			{
				// With the skip-confirm flag stored for this role, mall type 8 goods paid with
				// costType 3 are bought and the window closed without a prompt.
				OnBuy(null);
				OnClose(null);
			}
			else
			{
				MessageBox.Show("提示", "你确定购买" + Data.itemTitle, 3, "返回", null, null, "确认", OnBuy);
			}
		}

		/// <summary>
		/// Binds the fast-buy body to one good; its submit button carries the MallConfig, so a
		/// click goes through openMall like a list item.
		/// </summary>
		private void setFastBuyInfo(MallConfig Data)
		{
			UIEventListener.Get(this.bodyFastBuy.transform.Find("ButtonClose").gameObject).onClick = OnClose;
			this.bodyFastBuy.transform.Find("img").GetComponent<UISprite>().spriteName = Data.iconId + string.Empty;
			this.bodyFastBuy.transform.Find("name/Label").GetComponent<UILabel>().text = Data.itemTitle;
			this.bodyFastBuy.transform.Find("price/Label").GetComponent<UILabel>().text = Data.costNum + " 钻石";
			Demo.Lib.GameObjectData.Get(this.bodyFastBuy.transform.Find("submit").gameObject).SetValue(Data);
			UIEventListener.Get(this.bodyFastBuy.transform.Find("submit").gameObject).onClick = openMall;
		}

		/// <summary>
		/// Acts only when a callback was registered for this id; it closes the window, runs the
		/// callback once and removes it, so later results for that id are ignored.
		/// </summary>
		public static void receivedBuyFinish(int goodsId)
		{
			if (FinishBuy.ContainsKey(goodsId))
			{
				OnClose(null);
				FinishBuy[goodsId](goodsId);
				FinishBuy.Remove(goodsId);
			}
		}

		/// <summary>
		/// The lookup must return a config whose goodsId equals the request, otherwise a toast is
		/// shown and nothing else happens.
		/// </summary>
		public static void showFastBuy(int goodsId, FinishBuyDelegate func = null)
		{
			if (MallGoods.getMallGoodsById(goodsId).goodsId == goodsId)
			{
				if (func != null)
				{
					// A null func keeps any callback already registered for this id.
					FinishBuy[goodsId] = func;
				}
				// Without the skip-confirm flag the fast-buy body opens; with it the buy request
				// is sent at once and no window is created.
				if (!GetIsConfirm())
				{
					if (GetOne() == null)
					{
						GameObject gameObject = ResManager.getOne().Load(ResKey.Common_Window_MallPanel_Window, string.Empty) as GameObject;
						instance = UnityEngine.Object.Instantiate(gameObject);
						instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
						instance.transform.localPosition = Vector3.zero;
						instance.transform.localScale = Vector3.one;
						instance.transform.localEulerAngles = Vector3.zero;
						instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
						instance.GetComponent<UIPanel>().sortingOrder = 400;
					}
					GetOne().currentBody(GetOne().bodyFastBuy);
					// A window created here skips HideMainPanel and the z offset used by show.
					GetOne().zhezhao.SetActive(false);
					GetOne().setFastBuyInfo(MallGoods.getMallGoodsById(goodsId));
					GetOne().ShowIsConfirm();
					// Set after the window exists, so when Start runs on it both tab rows stay
					// hidden.
					GetOne().needShowTitle = false;
					UIEventListener.Get(GetOne().bodyFastBuyIsConfirmButton).onClick = GetOne().toggleIsConfirm;
				}
				else
				{
					OnBuy(goodsId, 1);
				}
			}
			else
			{
				MessageToast.Show("无此商品", MessageToast.speed.normal, "[73BDEE]");
			}
		}

		private void toggleIsConfirm(GameObject button)
		{
			SetIsConfirm(!GetIsConfirm());
			ShowIsConfirm();
		}

		/// <summary>
		/// The flag is stored per role id as 1 or 0, under the same key that openMall reads for
		/// mall type 8.
		/// </summary>
		public static void SetIsConfirm(bool isOn)
		{
			int num = isOn ? 1 : 0;
			LocalStorage.SetInt("shopIsConfirm" + UserInfo.Role.Id, num);
		}

		public static bool GetIsConfirm()
		{
			if (!LocalStorage.HasKey("shopIsConfirm" + UserInfo.Role.Id))
			{
				// A missing key is written as 0 first, so the flag defaults to off and later reads
				// find it.
				SetIsConfirm(false);
			}
			int @int = LocalStorage.GetInt("shopIsConfirm" + UserInfo.Role.Id);
			return @int == 1;
		}

		private void ShowIsConfirm()
		{
			this.bodyFastBuyIsConfirmButton.transform.Find("duiHao").gameObject.SetActive(GetIsConfirm());
		}

		/// <summary>
		/// Click callback used by the confirmation boxes; it buys one unit of the goods last given
		/// to openMall.
		/// </summary>
		public static void OnBuy(GameObject button)
		{
			OnBuy(nowBuyGoods.goodsId, 1);
		}

		public void showYuanBaoMall(GameObject button)
		{
			show(20);
		}

		/// <summary>
		/// Sends the buy request to the server; the result comes back through receivedBuyFinish.
		/// </summary>
		public static void OnBuy(int goodsId, int num)
		{
			PackSender.Send_CMD_MALL_BUY_REQ(new MallBuyReq
			{
				goodsId = goodsId,
				count = num
			});
		}

		/// <summary>
		/// Static so it can serve as a click handler or be called from outside; it is safe to call
		/// when no window exists.
		/// </summary>
		public static void OnClose(GameObject button)
		{
			// The hall's main panel comes back only when neither SmallGamePanel nor jingDianPanel
			// is active, since those stay in front otherwise.
			if (HallController.GetOne() != null && !HallController.GetOne().SmallGamePanel.activeSelf && !HallController.GetOne().jingDianPanel.activeSelf)
			{
				HallController.HideMainPanel(false);
			}
			if (instance != null)
			{
				// instance is cleared at once because Destroy takes effect later; GetOne then
				// returns null and the next show builds a new window.
				UnityEngine.Object.Destroy(GetOne().gameObject);
				instance = null;
			}
			if (Main.IsSmallGaming())
			{
				UniWebDemo.enappear();
			}
		}

		public void setVipLv(GameObject go, int Lv)
		{
			go.GetComponent<UISprite>().spriteName = "vip" + Lv;
		}

		private void GotoVipInfo(GameObject button)
		{
			Window_VipDescription.show();
			OnClose(button);
		}

		private void onKaitongLanZuan(GameObject button)
		{
		}

		private void onKaitongHuangZuan(GameObject button)
		{
		}

		/// <summary>
		/// Charge type 3 opens the top-up flow, 1 or 2 open the shop on tab 20, and any other value
		/// only shows a message.
		/// </summary>
		public static void buyYuanBaoPre1(GameObject button)
		{
			if (SdkOthers.ChargeType() == 3)
			{
				Window_MallYuanBaoPanel.OnChargeYuanBao();
			}
			else if (SdkOthers.ChargeType() == 1 || SdkOthers.ChargeType() == 2)
			{
				show(20);
			}
			else
			{
				MessageBox.Show("提示", "你购买的物品无法购买", 1, "返回", null, null, "确认");
			}
		}

		/// <summary>
		/// Maps tab 2, 3 and 20 to a charge-specific type. Charge type 2 gives 25, 26 and 24;
		/// charge types 1 and 3 give 12, 13 and 20. Other values pass through.
		/// </summary>
		public static int getRealType(int type)
		{
			if (SdkOthers.ChargeType() == 2)
			{
				if (type == 2)
				{
					type = 25;
				}
				if (type == 3)
				{
					type = 26;
				}
				if (type == 20)
				{
					type = 24;
				}
			}
			if (SdkOthers.ChargeType() == 1 || SdkOthers.ChargeType() == 3)
			{
				if (type == 2)
				{
					type = 12;
				}
				if (type == 3)
				{
					type = 13;
				}
				if (type == 20)
				{
					type = 20;
				}
			}
			return type;
		}

		/// <summary>
		/// Reverses getRealType for either charge mapping, so the checks against 2, 3 and 20 work
		/// whatever the charge type is.
		/// </summary>
		public static int getParamType(int type)
		{
			if (type == 25 || type == 12)
			{
				type = 2;
			}
			if (type == 26 || type == 13)
			{
				type = 3;
			}
			if (type == 24 || type == 20)
			{
				type = 20;
			}
			return type;
		}

		/// <summary>
		/// Any type other than 3, 2 or 20 gives an empty name, so it must be given the unmapped
		/// type.
		/// </summary>
		public static string getRealGoodsName(int type)
		{
			string result = string.Empty;
			switch (type)
			{
			case 3:
				result = "钻石";
				break;
			case 2:
				result = "金币";
				break;
			case 20:
				result = "元宝";
				break;
			}
			return result;
		}

		/// <summary>
		/// Stops at page 1; setcurrent runs only when the page really changes.
		/// </summary>
		private void TrunLeft(GameObject button)
		{
			if (this.current > 1)
			{
				this.current--;
				setcurrent();
			}
		}

		private void TrunRight(GameObject button)
		{
			if (this.current < this.totalPage)
			{
				this.current++;
				setcurrent();
			}
		}

		/// <summary>
		/// Scrolls the list so the current page starts at x = -1170 × (page - 1), so page 3 targets
		/// -2340. Arrows on the first or last page lose their collider and get the disabled sprite.
		/// </summary>
		private void setcurrent()
		{
			this.body2ItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().target = new Vector3(0f - this.pageWidth * (this.current - 1), this.body2ItemPrefab.transform.parent.parent.localPosition.y, 0f);
			this.body2ItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().enabled = true;
			// With one page both arrows are disabled, since page 1 is both the first and the last.
			if (this.current == 1)
			{
				this.LeftButton.GetComponent<BoxCollider>().enabled = false;
				this.LeftButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
			}
			else
			{
				this.LeftButton.GetComponent<BoxCollider>().enabled = true;
				this.LeftButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
				this.LeftButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
			}
			if (this.current == this.totalPage)
			{
				this.RightButton.GetComponent<BoxCollider>().enabled = false;
				this.RightButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
			}
			else
			{
				this.RightButton.GetComponent<BoxCollider>().enabled = true;
				this.RightButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
				this.RightButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
			}
		}
	}
}
