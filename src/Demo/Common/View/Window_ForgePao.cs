/*
 * Drives a single forging window that raises the player's maximum cannon multiple. show creates
 * the prefab once under the UI root and asks the server for user info and bag items. SetContent
 * then fills the view from the config row whose Pre equals UserInfo.MyCurrentMaxPaoBeishu. A gold
 * tab and a gem tab, chosen by IsGoldShow, check either the gold cost or the diamond, material and
 * catalyst costs, and each check ends in SubmitShow, which enables or disables submit. A pet tab
 * reads the materials from the same config row and sends a material buy with catalyst flag 0.
 * Submit and cast turn off their colliders until ForgePaoResult handles the server reply, turns
 * them back on and opens the result window.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.View
{
	public class Window_ForgePao : MonoBehaviour
	{
		public GameObject ButtonClose;

		public GameObject BeiShu1;

		public GameObject BeiShu2;

		public GameObject Pao;

		public GameObject PaoSite;

		public GameObject submit;

		public GameObject xiaoguo;

		public GameObject TwoShow;

		public GameObject OneShow;

		public GameObject NeedZuanshiNum;

		public GameObject[] NeedCaiLiao;

		public GameObject Catalyst;

		public GameObject CatalystNumTips;

		public GameObject CatalystNumCheckBox;

		public GameObject SuccessRate;

		public GameObject NeedCoinNum;

		public GameObject GoldBtn;

		public GameObject CaiLiaoBtn;

		public GameObject BtnGold;

		public GameObject BtnGem;

		private GameObject sprite_Perpetual;

		private GameObject sprite_TimeLimit;

		public GameObject CoinForge;

		public GameObject GemForge;

		private GameObject ZhuPao;

		private GameObject Pet;

		private UILabel mLabel_PaoBei1;

		private UILabel mLabel_PaoBei2;

		private UILabel MoJing;

		private UILabel GuidedMissile;

		[HideInInspector]
		public GameObject mBtu_GuidedMissile;

		private GameObject Btu_Cast;

		/// <summary>
		/// Root GameObject of the open window, or null when it is closed. GetOne and refresh check
		/// it, so they return null or do nothing while the window is closed.
		/// </summary>
		public static GameObject instance = null;

		/// <summary>
		/// 1 while the catalyst checkbox is ticked, 0 otherwise. OnSubmit sends this value
		/// unchanged with the gem-tab material request.
		/// </summary>
		private int checkboxValue = 1;

		/// <summary>
		/// True for the gold tab, false for the gem tab. JudgeShow, the messages in SubmitShow and
		/// the request OnSubmit sends all depend on it.
		/// </summary>
		private bool IsGoldShow = true;

		/// <summary>
		/// Filled in Awake with the children of PetItems in hierarchy order. SetPetInfo shows
		/// material i in child i and skips any materials beyond the child count.
		/// </summary>
		private List<GameObject> PetItems = new List<GameObject>();

		/// <summary>
		/// Catalyst id and count that SetGemData parses from DefiniteSucCost.
		/// SetCatalystNumCheckBox reads them, so they are only meaningful after SetGemData has run.
		/// </summary>
		private CommonItemNum needDefiniteSucCost = default(CommonItemNum);

		private GameObject mZhuanhuanlongjing;

		/// <summary>
		/// True while the pet tab is open. Window_ForgePaoResult reads it to swap in the base_10000
		/// cannon sprite.
		/// </summary>
		public bool isPet;

		/// <summary>
		/// Rows searched by GetCurrentConfig. While the list is empty, every lookup falls back to a
		/// newly constructed CannonMultiple1000.
		/// </summary>
		public static List<CannonMultiple1000> ForgePaoConfig = new List<CannonMultiple1000>();

		private static GlobalTaskQueue.DelegateTask mo;

		private void Awake()
		{
			// Finds the child objects by name and wires their click handlers, so these names must
			// match the prefab hierarchy.
			this.ZhuPao = Global.FindChild(base.transform, "ButtonPao");
			this.Pet = Global.FindChild(base.transform, "ButtonPet");
			UIEventListener.Get(this.ZhuPao).onClick = new UIEventListener.VoidDelegate(this.OnButtonPao);
			UIEventListener.Get(this.Pet).onClick = new UIEventListener.VoidDelegate(this.OnButtonPet);
			UIEventListener.Get(this.ButtonClose).onClick = new UIEventListener.VoidDelegate(this.OnClose);
			UIEventListener.Get(this.submit).onClick = new UIEventListener.VoidDelegate(this.OnSubmit);
			UIEventListener.Get(this.CatalystNumCheckBox).onClick = new UIEventListener.VoidDelegate(this.ToggleCatalystNumCheckBox);
			UIEventListener.Get(this.BtnGold).onClick = new UIEventListener.VoidDelegate(this.ClickCurrentGoldChoose);
			UIEventListener.Get(this.BtnGem).onClick = new UIEventListener.VoidDelegate(this.ClickCurrentGemChoose);
			this.sprite_Perpetual = Global.FindChild(this.BtnGold.transform, "PerpetualSprite");
			this.sprite_TimeLimit = Global.FindChild(this.BtnGem.transform, "TimeLimitSprite");
			this.mLabel_PaoBei1 = Global.FindChild<UILabel>(base.transform, "Label_PaoBei1");
			this.mLabel_PaoBei2 = Global.FindChild<UILabel>(base.transform, "Label_PaoBei2");
			GameObject gameObject = Global.FindChild(base.transform, "PetItems");
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				this.PetItems.Add(gameObject.transform.GetChild(i).gameObject);
			}
			this.mBtu_GuidedMissile = Global.FindChild(base.transform, "Btu_GuidedMissile");
			UIEventListener.Get(this.mBtu_GuidedMissile).onClick = new UIEventListener.VoidDelegate(this.OnBtuGuidedMissile);
			this.Btu_Cast = Global.FindChild(base.transform, "Btu_Cast");
			UIEventListener.Get(this.Btu_Cast).onClick = new UIEventListener.VoidDelegate(this.OnBtuCast);
			// Each counter label is the "num" child of its named container.
			this.MoJing = Global.FindChild<UILabel>(Global.FindChild(base.transform, "MoJing").transform, "num");
			this.GuidedMissile = Global.FindChild<UILabel>(Global.FindChild(base.transform, "GuidedMissile").transform, "num");
			this.mZhuanhuanlongjing = Global.FindChild(base.transform, "Zhuanhuanlongjing");
		}

		private void Update()
		{
			// Rewritten every frame, so the missile count follows MoJingModel without an explicit
			// refresh.
			this.GuidedMissile.text = Singleton<MoJingModel>.Instance.GetBaiJinDaoDanNum().ToString();
		}

		public static Window_ForgePao GetOne()
		{
			if (!(Window_ForgePao.instance != null))
			{
				return null;
			}
			return Window_ForgePao.instance.GetComponent<Window_ForgePao>();
		}

		public static void refresh()
		{
			if (!(Window_ForgePao.instance != null))
			{
				return;
			}
			Window_ForgePao.GetOne().SetContent();
		}

		/// <summary>
		/// Returns the first row whose Pre equals the current max multiple. With rows Pre=1000 and
		/// Pre=2000 and a current max of 2000, the second row is returned. With no match it returns
		/// a new object rather than null, so callers can read Multiple without a null check.
		/// </summary>
		public static CannonMultiple1000 GetCurrentConfig()
		{
			CannonMultiple1000 result = new CannonMultiple1000();
			if (Window_ForgePao.ForgePaoConfig.Count > 0)
			{
				for (int i = 0; i < Window_ForgePao.ForgePaoConfig.Count; i++)
				{
					if (Window_ForgePao.ForgePaoConfig[i].Pre == UserInfo.MyCurrentMaxPaoBeishu)
					{
						result = Window_ForgePao.ForgePaoConfig[i];
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Hides the main panel on every call but builds the window only once, so a repeated call
		/// returns right after hiding. The new instance is parented under UI Root/Resolution and
		/// given an identity local transform, the next panel depth and sorting order 400. Bag data
		/// is then requested, and the content is drawn at once from whatever data is already
		/// cached.
		/// </summary>
		public static void show()
		{
			CannonMultiple1000 currentConfig = Window_ForgePao.GetCurrentConfig();
			HallController.HideMainPanel(true);
			if (!(Window_ForgePao.instance == null))
			{
				return;
			}
			GameObject original = ResManager.getOne().Load(ResKey.Common_Window_Forge_Pao, string.Empty) as GameObject;
			Window_ForgePao.instance = UnityEngine.Object.Instantiate<GameObject>(original);
			Window_ForgePao.instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
			Window_ForgePao.instance.transform.localPosition = Vector3.zero;
			Window_ForgePao.instance.transform.localEulerAngles = Vector3.zero;
			Window_ForgePao.instance.transform.localScale = Vector3.one;
			Window_ForgePao.instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			Window_ForgePao.instance.GetComponent<UIPanel>().sortingOrder = 400;
			Window_ForgePao.GetBagItem();
			Window_ForgePao.GetOne().SetContent();
		}

		/// <summary>
		/// Both calls are requests to the server, so counts drawn right after this use the cached
		/// values.
		/// </summary>
		public static void GetBagItem()
		{
			PackSender.GetUserInfo(true);
			PackSender.Send_CMD_GET_BAGITEM_REQ();
		}

		/// <summary>
		/// Redraws the cannon tab: both sprites come from the highest permanent cannon id, the
		/// effect and the one-panel view are hidden, and JudgeShow fills whichever tab is active.
		/// </summary>
		public void SetContent()
		{
			CannonMultiple1000 currentConfig = Window_ForgePao.GetCurrentConfig();
			this.Pao.GetComponent<UISprite>().spriteName = "base_" + UserCannons.getMaxLevelForeverCannonId();
			this.PaoSite.GetComponent<UISprite>().spriteName = "bottom_" + UserCannons.getMaxLevelForeverCannonId();
			this.xiaoguo.SetActive(false);
			this.TwoShow.SetActive(true);
			this.OneShow.SetActive(false);
			this.JudgeShow(this.IsGoldShow);
			// Multiple 0 is shown as 10000, and submit is disabled after JudgeShow has run,
			// overriding whatever state it set.
			if (currentConfig.Multiple == 0)
			{
				this.BeiShu1.GetComponent<UILabel>().text = "10000";
				this.BeiShu2.GetComponent<UILabel>().text = "10000";
				this.submit.GetComponent<UISprite_shader>().SetEnabled(false);
			}
			else
			{
				this.BeiShu1.GetComponent<UILabel>().text = currentConfig.Multiple.ToString();
				this.BeiShu2.GetComponent<UILabel>().text = currentConfig.Multiple.ToString();
			}
		}

		/// <summary>
		/// Draws the pet tab. Cast starts enabled only while the max multiple is below 10000, and
		/// it is then disabled by any short material or by Multiple 0. Each material shows
		/// owned/needed and is highlighted when enough is owned; owning 3 of 5 shows a plain 3/5
		/// and disables cast.
		/// </summary>
		public void SetPetInfo()
		{
			CannonMultiple1000 currentConfig = Window_ForgePao.GetCurrentConfig();
			this.Btu_Cast.GetComponent<UISprite_shader>().SetEnabled(UserInfo.MyCurrentMaxPaoBeishu < 10000);
			List<CommonItemNum> itemList = ArrayUtil.GetItemList(currentConfig.NeedCaiLiao);
			for (int i = 0; i < itemList.Count; i++)
			{
				if (this.PetItems.Count > i)
				{
					if (Items.itemDict.ContainsKey(itemList[i].itemId))
					{
						ItemInfo itemById = Items.getItemById(itemList[i].itemId);
						this.PetItems[i].transform.Find("icon").GetComponent<UISprite>().spriteName = itemById.ImgID.ToString();
					}
					if (UserItems.GetCountById(itemList[i].itemId) < itemList[i].itemNum)
					{
						this.Btu_Cast.GetComponent<UISprite_shader>().SetEnabled(false);
						this.PetItems[i].transform.Find("num").GetComponent<UILabel>().text = UserItems.GetCountById(itemList[i].itemId).ToString() + "/" + itemList[i].itemNum.ToString();
					}
					else
					{
						this.PetItems[i].transform.Find("num").GetComponent<UILabel>().text = "[FFF272FF]" + UserItems.GetCountById(itemList[i].itemId).ToString() + "/" + itemList[i].itemNum.ToString() + "[-]";
						this.PetItems[i].transform.Find("num").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("A70.908FF");
					}
				}
			}
			this.mZhuanhuanlongjing.SetActive(false);
			this.MoJing.text = Singleton<MoJingModel>.Instance.MoJingNum.ToString();
			this.GuidedMissile.text = Singleton<MoJingModel>.Instance.GetBaiJinDaoDanNum().ToString();
			// In the Multiple 0 case only the first multiple label is written; the second keeps
			// its earlier text.
			if (currentConfig.Multiple == 0)
			{
				this.mLabel_PaoBei1.text = "10000";
				this.Btu_Cast.GetComponent<UISprite_shader>().SetEnabled(false);
			}
			else
			{
				this.mLabel_PaoBei1.text = currentConfig.Multiple.ToString();
				this.mLabel_PaoBei2.text = currentConfig.Multiple.ToString();
			}
		}

		/// <summary>
		/// Highlights the gold button and stores the tab choice. refresh already reaches JudgeShow
		/// through SetContent, so the following JudgeShow draws the same tab a second time.
		/// </summary>
		private void ClickCurrentGoldChoose(GameObject button)
		{
			Global.FindChild<UILabel>(this.BtnGold.transform, "Label").color = ColorUtil.GetColorByString("20519DFF");
			Global.FindChild<UILabel>(this.BtnGem.transform, "Label").color = ColorUtil.GetColorByString("70F8FDFF");
			this.sprite_Perpetual.SetActive(true);
			this.sprite_TimeLimit.SetActive(false);
			this.IsGoldShow = true;
			Window_ForgePao.refresh();
			this.JudgeShow(this.IsGoldShow);
		}

		private void ClickCurrentGemChoose(GameObject button)
		{
			Global.FindChild<UILabel>(this.BtnGold.transform, "Label").color = ColorUtil.GetColorByString("70F8FDFF");
			Global.FindChild<UILabel>(this.BtnGem.transform, "Label").color = ColorUtil.GetColorByString("20519DFF");
			this.sprite_Perpetual.SetActive(false);
			this.sprite_TimeLimit.SetActive(true);
			this.IsGoldShow = false;
			Window_ForgePao.refresh();
			this.JudgeShow(this.IsGoldShow);
		}

		/// <summary>
		/// Turns the button's collider off to block repeated clicks. With at least 1,000,000
		/// crystals, the conversion effect shows and the request is queued with a 1-second delay.
		/// Otherwise a message box opens, and both of its buttons turn the collider back on through
		/// SetBtuStart.
		/// </summary>
		private void OnBtuGuidedMissile(GameObject btu)
		{
			this.mBtu_GuidedMissile.GetComponent<BoxCollider>().enabled = false;
			if (Singleton<MoJingModel>.Instance.MoJingNum >= 1000000L)
			{
				this.mZhuanhuanlongjing.SetActive(true);
				GlobalTaskQueue.AddTask(delegate
				{
					PackSender.CMD_LONGJING_TO_DAODAN_REQ();
				}, 1f, string.Empty);
			}
			else
			{
				MessageBox.Show("提示", "您的龙晶不足100W，无法进行转换！", 3, "确定", new UIEventListener.VoidDelegate(this.SetBtuStart), null, "返回", new UIEventListener.VoidDelegate(this.SetBtuStart), null, string.Empty);
			}
		}

		private void SetBtuStart(GameObject btu)
		{
			this.mBtu_GuidedMissile.GetComponent<BoxCollider>().enabled = true;
		}

		/// <summary>
		/// Forge from the pet tab. The collider stays off until ForgePaoResult turns it back on,
		/// and the argument 0 is the catalyst flag, so no catalyst is used.
		/// </summary>
		private void OnBtuCast(GameObject btu)
		{
			this.Btu_Cast.GetComponent<BoxCollider>().enabled = false;
			this.xiaoguo.SetActive(true);
			PackSender.Send_CMD_MULTIPLE1000_CAILIAOBUY_REQ(0);
		}

		/// <summary>
		/// Shows exactly one of the coin and gem panels and fills it; each filler ends by calling
		/// SubmitShow.
		/// </summary>
		private void JudgeShow(bool isG)
		{
			if (isG)
			{
				this.CoinForge.SetActive(true);
				this.GemForge.SetActive(false);
				this.SetCoinData();
			}
			else
			{
				this.CoinForge.SetActive(false);
				this.GemForge.SetActive(true);
				this.SetGemData();
			}
		}

		/// <summary>
		/// With Multiple 0, submit is disabled and the first four material slots show --/--, so
		/// NeedCaiLiao must hold at least four entries.
		/// </summary>
		public void SetGemData()
		{
			CannonMultiple1000 currentConfig = Window_ForgePao.GetCurrentConfig();
			if (currentConfig.Multiple == 0)
			{
				this.submit.GetComponent<UISprite_shader>().SetEnabled(false);
				this.NeedZuanshiNum.GetComponent<UILabel>().text = "0";
				for (int i = 0; i < 4; i++)
				{
					this.NeedCaiLiao[i].transform.Find("num").GetComponent<UILabel>().text = "--/--";
				}
			}
			else
			{
				// flag stays true only when the diamonds (Role.shell) and every shown material are
				// sufficient; the catalyst does not affect it.
				bool flag = true;
				this.NeedZuanshiNum.GetComponent<UILabel>().text = currentConfig.NeedZuanshi.ToString();
				if (UserInfo.Role.shell < currentConfig.NeedZuanshi)
				{
					flag = false;
				}
				this.setChenggonglv(0);
				// DefiniteSucCost is read as "itemId:count", so "2001:3" gives id 2001 and count
				// 3. A string without ':' throws on the index.
				this.needDefiniteSucCost.itemId = Convert.ToInt32(currentConfig.DefiniteSucCost.Split(':')[0]);
				this.needDefiniteSucCost.itemNum = Convert.ToInt64(currentConfig.DefiniteSucCost.Split(':')[1]);
				if (Items.itemDict.ContainsKey(this.needDefiniteSucCost.itemId))
				{
					ItemInfo itemById = Items.getItemById(this.needDefiniteSucCost.itemId);
					this.Catalyst.transform.Find("icon").GetComponent<UISprite>().spriteName = itemById.ImgID.ToString();
					this.CatalystNumTips.GetComponent<UILabel>().text = "[70F8FDFF]使用[-][FFFABEFF]" + this.needDefiniteSucCost.itemNum.ToString() + "[-][70F8FDFF]个" + itemById.Name + "[-]";
				}
				if (UserItems.GetCountById(this.needDefiniteSucCost.itemId) < this.needDefiniteSucCost.itemNum)
				{
					this.Catalyst.transform.Find("num").GetComponent<UILabel>().text = UserItems.GetCountById(this.needDefiniteSucCost.itemId).ToString() + "/" + this.needDefiniteSucCost.itemNum.ToString();
				}
				else
				{
					this.Catalyst.transform.Find("num").GetComponent<UILabel>().text = "[FFF272FF]" + UserItems.GetCountById(this.needDefiniteSucCost.itemId).ToString() + "/" + this.needDefiniteSucCost.itemNum.ToString() + "[-]";
					this.Catalyst.transform.Find("num").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("A70908FF");
				}
				// Ticks the catalyst box when enough catalyst is owned, which writes the 100% rate
				// text, and clears the box otherwise.
				this.SetCatalystNumCheckBox((UserItems.GetCountById(this.needDefiniteSucCost.itemId) < this.needDefiniteSucCost.itemNum) ? 0 : 1);
				List<CommonItemNum> itemList = ArrayUtil.GetItemList(currentConfig.NeedCaiLiao);
				for (int j = 0; j < itemList.Count; j++)
				{
					if (this.NeedCaiLiao.Length > j)
					{
						if (Items.itemDict.ContainsKey(itemList[j].itemId))
						{
							ItemInfo itemById2 = Items.getItemById(itemList[j].itemId);
							this.NeedCaiLiao[j].transform.Find("icon").GetComponent<UISprite>().spriteName = itemById2.ImgID.ToString();
						}
						if (UserItems.GetCountById(itemList[j].itemId) < itemList[j].itemNum)
						{
							flag = false;
							this.NeedCaiLiao[j].transform.Find("num").GetComponent<UILabel>().text = UserItems.GetCountById(itemList[j].itemId).ToString() + "/" + itemList[j].itemNum.ToString();
						}
						else
						{
							this.NeedCaiLiao[j].transform.Find("num").GetComponent<UILabel>().text = "[FFF272FF]" + UserItems.GetCountById(itemList[j].itemId).ToString() + "/" + itemList[j].itemNum.ToString() + "[-]";
							this.NeedCaiLiao[j].transform.Find("num").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("A70.908FF");
						}
					}
				}
				// SubmitShow writes the SuccessRate label afterwards, replacing the text that the
				// checkbox step just set.
				this.SubmitShow(flag);
			}
		}

		/// <summary>
		/// Gold tab: shows CostGold formatted by NumberUtil.ToWan and allows submit only when
		/// Role.Gold covers it.
		/// </summary>
		public void SetCoinData()
		{
			bool al = true;
			CannonMultiple1000 currentConfig = Window_ForgePao.GetCurrentConfig();
			this.NeedCoinNum.GetComponent<UILabel>().text = NumberUtil.ToWan(currentConfig.CostGold);
			if (UserInfo.Role.Gold < currentConfig.CostGold)
			{
				al = false;
			}
			this.SubmitShow(al);
		}

		/// <summary>
		/// When affordable, submit is enabled unless Multiple is 0, and it gets the yellow sprite.
		/// The rate label is then blank on the gold tab or shows a possible-failure notice on the
		/// gem tab. When not affordable, a shortage message for gold or materials is shown in the
		/// warning colour and submit is disabled.
		/// </summary>
		public void SubmitShow(bool al)
		{
			if (al)
			{
				if (Window_ForgePao.GetCurrentConfig().Multiple != 0)
				{
					this.submit.GetComponent<UISprite_shader>().SetEnabled(true);
				}
				else
				{
					this.submit.GetComponent<UISprite_shader>().SetEnabled(false);
				}
				this.submit.GetComponent<UISprite_shader>().spriteName = "anniu-huang";
				this.submit.GetComponent<UIButton>().normalSprite = "anniu-huang";
				this.SuccessRate.GetComponent<UILabel>().color = ColorUtil.GetColorByString("FFF170FF");
				if (this.IsGoldShow)
				{
					this.SuccessRate.GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					this.SuccessRate.GetComponent<UILabel>().text = "有一定几率失败";
				}
			}
			else
			{
				if (this.IsGoldShow)
				{
					this.SuccessRate.GetComponent<UILabel>().text = "金币不足!";
				}
				else
				{
					this.SuccessRate.GetComponent<UILabel>().text = "材料不足!";
				}
				this.SuccessRate.GetComponent<UILabel>().color = ColorUtil.GetColorByString("EC6D3FFF");
				this.submit.GetComponent<UISprite_shader>().SetEnabled(false);
			}
		}

		private void ToggleCatalystNumCheckBox(GameObject button)
		{
			if (this.checkboxValue == 1)
			{
				this.SetCatalystNumCheckBox(0);
			}
			else
			{
				this.SetCatalystNumCheckBox(1);
			}
		}

		/// <summary>
		/// A tick is refused with a toast naming the catalyst, or a generic word when its id is
		/// unknown, if too few are owned. The early return leaves checkboxValue unchanged in that
		/// case.
		/// </summary>
		private void SetCatalystNumCheckBox(int Value)
		{
			if (Value == 1)
			{
				if (UserItems.GetCountById(this.needDefiniteSucCost.itemId) < this.needDefiniteSucCost.itemNum)
				{
					string str = "材料";
					if (Items.itemDict.ContainsKey(this.needDefiniteSucCost.itemId))
					{
						ItemInfo itemById = Items.getItemById(this.needDefiniteSucCost.itemId);
						str = itemById.Name;
					}
					MessageToast.Show(str + "不足", MessageToast.speed.normal, "[73BDEE]");
					return;
				}
				this.CatalystNumCheckBox.transform.Find("Sprite").gameObject.SetActive(true);
				this.setChenggonglv(100);
			}
			else
			{
				this.CatalystNumCheckBox.transform.Find("Sprite").gameObject.SetActive(false);
				this.setChenggonglv(0);
			}
			this.checkboxValue = Value;
		}

		/// <summary>
		/// Only 100 produces text, a "...100%" rate; any other value clears the label.
		/// </summary>
		private void setChenggonglv(int Chenggonglv)
		{
			if (Chenggonglv == 100)
			{
				this.SuccessRate.GetComponent<UILabel>().text = "锻造成功率" + Chenggonglv + "%";
			}
			else
			{
				this.SuccessRate.GetComponent<UILabel>().text = string.Empty;
			}
		}

		/// <summary>
		/// Clears instance before destroying the window, so static calls made afterwards treat the
		/// window as closed.
		/// </summary>
		private void OnClose(GameObject button)
		{
			HallController.HideMainPanel(false);
			Window_ForgePao.instance = null;
			UnityEngine.Object.Destroy(base.gameObject);
		}

		/// <summary>
		/// The submit collider stays off until ForgePaoResult turns it back on. The gem tab sends
		/// the current catalyst checkbox value with its request.
		/// </summary>
		private void OnSubmit(GameObject button)
		{
			this.submit.GetComponent<BoxCollider>().enabled = false;
			this.xiaoguo.SetActive(true);
			if (this.IsGoldShow)
			{
				PackSender.Send_CMD_MULTIPLE1000_GOLDBUY_REQ();
			}
			else
			{
				PackSender.Send_CMD_MULTIPLE1000_CAILIAOBUY_REQ(this.checkboxValue);
			}
		}

		private void OnButtonPet(GameObject btu)
		{
			this.isPet = true;
			this.ZhuPao.transform.Find("current").gameObject.SetActive(false);
			this.Pet.transform.Find("current").gameObject.SetActive(true);
			Global.FindChild(base.transform, "Pao").SetActive(false);
			Global.FindChild(base.transform, "Pet").SetActive(true);
			this.SetPetInfo();
		}

		/// <summary>
		/// Only switches visibility back to the cannon tab; unlike OnButtonPet, it does not redraw
		/// any content.
		/// </summary>
		private void OnButtonPao(GameObject btu)
		{
			this.isPet = false;
			this.ZhuPao.transform.Find("current").gameObject.SetActive(true);
			this.Pet.transform.Find("current").gameObject.SetActive(false);
			Global.FindChild(base.transform, "Pao").SetActive(true);
			Global.FindChild(base.transform, "Pet").SetActive(false);
		}

		/// <summary>
		/// Handles the server reply. Colliders are turned back on only if the window is still open,
		/// but the result window opens either way. A result of 0 means failure and passes
		/// failReward on as the rebate. Any other value is the new max multiple, which is stored in
		/// UserInfo before it is shown.
		/// </summary>
		public static void ForgePaoResult(BuyMultiple1000Rep result)
		{
			if (Window_ForgePao.instance != null)
			{
				Window_ForgePao.GetOne().submit.GetComponent<BoxCollider>().enabled = true;
				Window_ForgePao.GetOne().Btu_Cast.GetComponent<BoxCollider>().enabled = true;
			}
			if (result.result == 0)
			{
				Window_ForgePaoResult.show(false, UserInfo.MyCurrentMaxPaoBeishu, UserCannons.getMaxLevelForeverCannonId(), result.failReward);
			}
			else
			{
				UserInfo.MyCurrentMaxPaoBeishu = result.result;
				Window_ForgePaoResult.show(true, result.result, UserCannons.getMaxLevelForeverCannonId(), string.Empty);
			}
		}
	}
}
