/*
 * Builds and drives two hall-screen popups: a profile editor and a VIP level browser. Each keeps a
 * static instance GameObject. show() creates it from a resource prefab under "UI Root/Resolution"
 * the first time, and close clears it before destroying the window, so the next show() builds a
 * new one. The profile window copies the role's nickname, sex and avatar into pending fields. Its
 * sex/VIP buttons switch which avatar group is visible, and avatar clicks change the pending id.
 * Submit sends all three values in one update request. The VIP window clones a hidden template
 * block per configured level, pages through the blocks three at a time, and shows charge progress
 * toward the next level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DevelopEngine;
using SdkConnect;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.Common.View
{
	public class Window_UserInfo:MonoBehaviour
	{
		/// <summary>
		/// Holds the window's root object while it is open; GetOne and the static onSubmitBack only
		/// work while this is non-null.
		/// </summary>
		public static GameObject instance = null;

		public GameObject ButtonClose;

		public GameObject Buttonzhezhao;

		public GameObject ButtonLevelDesc;

		public GameObject ButtonPhoneBind;

		public GameObject ButtonAvatarAdd;

		public GameObject ButtonSubmit;

		public GameObject ButtonChangeNick;

		public GameObject Avatar;

		public GameObject userName;

		public GameObject userNick;

		public GameObject Vip;

		public GameObject ButtonSexMan;

		public GameObject ButtonSexWoman;
		
		public GameObject ButtonVip;

		public GameObject WomenAvatar;

		public GameObject MenAvatar;

		public GameObject VipAvatar;

		public GameObject[] ManAvatar;

		public GameObject[] WomanAvatar;

		public GameObject[] VipsAvatar;

		/// <summary>
		/// 备份用户昵称
		/// </summary>
		private string my_nick;

		/// <summary>
		/// 备份用户性别
		/// </summary>
		private string my_sex;

		/// <summary>
		/// 备份用户头像
		/// </summary>
		private uint my_avatar;

		/// <summary>
		/// The platform checks run before the listeners are wired, so a hidden button never takes
		/// clicks. Channel id 23 also moves the submit button to (0, -225) to fill the gap left by
		/// the bind button.
		/// </summary>
		void Start ()
		{
			if (SdkOthers.getsdkSP () == "vivo" ||
				SdkOthers.getsdkSP () == "bydjs_self_huawei") {
				ButtonChangeNick.SetActive (false);
			}

			if (SdkOthers.getCpsID() == 23) {
				ButtonPhoneBind.SetActive (false);
				ButtonSubmit.transform.localPosition = new Vector3 (0, -225);
			}

			UIEventListener.Get (ButtonClose).onClick = OnClose;	

			UIEventListener.Get (ButtonVip).onClick = selectVip;

			UIEventListener.Get (ButtonLevelDesc).onClick = LevelDesc;

			UIEventListener.Get (ButtonPhoneBind).onClick = PhoneBind;

			UIEventListener.Get (ButtonAvatarAdd).onClick = AvatarAdd;

			UIEventListener.Get(ButtonSexMan).onClick = selectSexMan;

			UIEventListener.Get(ButtonSexWoman).onClick = selectSexWoman;

			UIEventListener.Get (ButtonSubmit).onClick = onSubmit;

			UIEventListener.Get (ButtonChangeNick).onClick = onChangeNick;

			UIEventListener.Get (Global.FindChild (transform, "buttonChangeTitle")).onClick = OnChangeTitle;

			// All three avatar groups share one handler, which clears every group's highlight
			// before marking the clicked one.
			foreach (GameObject go in ManAvatar) {
				
				UIEventListener.Get (go).onClick = selectAvatar;
			
			}

			foreach (GameObject go in WomanAvatar) {
				
				UIEventListener.Get (go).onClick = selectAvatar;
				
			}

			foreach (GameObject go in VipsAvatar) {
				
				UIEventListener.Get (go).onClick = selectAvatar;
				
			}

			SoundCommon.PlayUiCloseOpen();
		}

		public static  Window_UserInfo GetOne ()
		{

			return instance.GetComponent<Window_UserInfo> ();
		}

		/// <summary>
		/// The window is created and the main panel hidden only on first show. Every call raises
		/// the panel depth and reloads the role data, so the pending edits are reset each time.
		/// </summary>
		public static void show ()
		{
			if (instance == null) {
				HallController.HideMainPanel (true);
				GameObject obj = ResManager.getOne ().Load (ResKey.Common_Window_UserInfoPanel_Window, string.Empty) as GameObject;
				instance = GameObject.Instantiate (obj) as GameObject;
				instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution").transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localEulerAngles = Vector3.zero;
				instance.transform.localScale = Vector3.one;
			}
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			GetOne().showUserInfo ();
		}

		/// <summary>
		/// Shows the user info.
		/// </summary>
		public void showUserInfo ()
		{
			// These three fields start from the server-side role and are then changed by the
			// selectors; onSubmit sends them as they stand.
			my_nick = UserInfo.Role.NickName;
			
			my_avatar = UserInfo.Role.Avatar;

			my_sex = UserInfo.Role.Sex.ToString();

			// The avatar sprite name is the avatar id as text, the same mapping selectAvatar
			// parses back with uint.Parse.
			Avatar.transform.GetComponent<UISprite>().spriteName = UserInfo.Role.Avatar.ToString ();

			userName.transform.GetComponent<UILabel>().text = UserInfo.Role.NickName;

			userNick.transform.GetComponent<UIInput>().value = UserInfo.Role.NickName;

			// A role title greater than zero shows the current title sprite and hides the
			// "userChengHao" object; otherwise the reverse.
			ExpLevelConfig expLevel = UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp);

			if (UserInfo.Role.TitleId > 0)
			{
				Global.FindChild<UISprite>(transform, "Sprite_UserTitle").spriteName = 
					MonoSingleton<UserTitleData>.Instance.NowadayUserTitle;
				
				Global.FindChild(transform, "userChengHao").SetActive(false);
			}
			else
			{
				Global.FindChild<UISprite>(transform, "Sprite_UserTitle").gameObject.SetActive(false);
				
				Global.FindChild(transform, "userChengHao").SetActive(true);
			}

			gameObject.transform.Find ("Body/userLevelTitle/userLevel").GetComponent<UILabel> ().text = expLevel.lvl.ToString ();

			float jindutiao = 0;

			// The bar measures exp against the next level's threshold. For example, exp 150 with a
			// next threshold of 300 gives 0.5 and a width of 224 out of 448. At the top level,
			// where no next entry exists, the bar is full and the label uses the current level's
			// threshold.
			if (UserInfo.GetExpLevelConfig ().ContainsKey (expLevel.lvl + 1)) {
				
				jindutiao = UserInfo.Role.exp * 1.0f / UserInfo.GetExpLevelConfig () [expLevel.lvl + 1].exp;

				gameObject.transform.Find ("Body/userLevelTitle/jingyantiao/Label").GetComponent<UILabel> ().text = UserInfo.Role.exp + "/" + UserInfo.GetExpLevelConfig () [expLevel.lvl + 1].exp;

			} else {
				
				jindutiao = 1;

				gameObject.transform.Find ("Body/userLevelTitle/jingyantiao/Label").GetComponent<UILabel> ().text = UserInfo.Role.exp + "/" + UserInfo.GetExpLevelConfig () [(int)expLevel.lvl].exp;
			}

			gameObject.transform.Find ("Body/userLevelTitle/jingyantiao/Sprite").GetComponent<UISprite> ().width = Convert.ToInt32 (jindutiao * 448);

			// Any sex value other than "女" takes the man branch. Both branches also overwrite
			// my_sex, replacing the value copied above.
			if (UserInfo.Role.Sex.ToString () == "女") {

				selectSexWoman (null);
			} else {

				selectSexMan(null);
			}

			Vip.GetComponent<UISprite>().spriteName = "vip" + UserInfo.Role.viplv;

			// The bind button is hidden when the channel does not offer phone binding or the role
			// is already bound. Submit then moves to x = 0 while keeping its y.
			if (!Window_BindPhone.getCpsIsOpenBindPhone () || UserInfo.Role.isBindPhone) {
				ButtonPhoneBind.SetActive (false);
				ButtonSubmit.transform.localPosition = new Vector3(0, ButtonSubmit.transform.localPosition.y);
			}
		}

		/// <summary>
		/// instance is cleared first so show() builds a new window next time. The main panel's
		/// title sprite is then synced from UserTitleData: "userTitle_0" hides it, and any other
		/// value is shown as the sprite name.
		/// </summary>
		private void OnClose (GameObject button)
		{
			instance = null;
			Destroy (this.gameObject);
			if (MonoSingleton<UserTitleData>.Instance.NowadayUserTitle == "userTitle_0")
			{
				Window_MainPanel.sprite_UserTitle.gameObject.SetActive(false);
			}
			else
			{
				Window_MainPanel.sprite_UserTitle.gameObject.SetActive(true);
				
				Window_MainPanel.sprite_UserTitle.spriteName = MonoSingleton<UserTitleData>.Instance.NowadayUserTitle;
			}

			HallController.HideMainPanel(false);
			SoundCommon.PlayUiCloseOpen();
		}

		private void onSubmit (GameObject button)
		{

			// Non-VIP roles (viplv below 1) may not submit avatar ids above 12. They get a message
			// box whose recharge button opens the mall with argument 2, and nothing is sent.
			if (UserInfo.Role.viplv < 1 && my_avatar > 12) {

				MessageBox.Show ("贵族级别不足", "只有贵族用户才能使用这些头像", 4, "返回", null, null, "去充值", delegate(GameObject go) {
					Window_Mall.show (2);
				}, null, string.Empty, 0, 0);

				return;
			}
			// The nickname is read from the input only at submit time, so typing alone never
			// changes my_nick.
			my_nick = userNick.transform.GetComponent<UIInput>().value;

            PackSender.Send_CMD_UPDATE_HEAD_PIC_NICK_REQ(new ChangeUserInfo_REQ { picid = my_avatar, Sex = my_sex, nick = my_nick });
        }

		/// <summary>
		/// The window is closed before the change-nick window opens. Both the missing-key and
		/// zero-count cases show the same toast.
		/// </summary>
		private void onChangeNick(GameObject button)
		{
			int id = 31; //改名卡
			if (UserItems.itemMap.ContainsKey(id))
			{
				if (UserItems.itemMap[id].Count > 0)
				{
					OnClose (button);
					Window_ChangeNick.show (null);
				}
				else
				{
					MessageToast.Show("背包内没有改名卡，无法修改昵称", MessageToast.speed.normal, "[73BDEE]");
				}
			}	
			else 
			{
				MessageToast.Show ("背包内没有改名卡，无法修改昵称", MessageToast.speed.normal, "[73BDEE]");
			}
		}

		/// <summary>
		/// Static, so it runs even after the window is gone. On success it also requests fresh user
		/// info, so the role data is refreshed whether or not the window is open.
		/// </summary>
		public static void onSubmitBack (BindPhone_REP result)
		{

			if (result.isSuccessed == 1) {
			
				MessageToast.Show (result.reason, MessageToast.speed.normal, "[73BDEE]");

				// Runs as a static callback, so it goes through GetOne(); if the window was closed
				// before the reply arrives, instance is null and only the user info is refreshed.
				if (instance != null) {
					GetOne ().Avatar.transform.GetComponent<UISprite>().spriteName = GetOne ().my_avatar.ToString ();
				}

				PackSender.GetUserInfo (true);

			} else {
			
				MessageToast.Show (result.reason, MessageToast.speed.normal, "[73BDEE]");
			}
		}

		private void AvatarAdd (GameObject go)
		{
			OnClose (go);
		}

		/// <summary>
		/// Closes this window and opens the activities board on its bind-phone page.
		/// </summary>
		private void PhoneBind (GameObject go)
		{
			OnClose (go);

			Window_ActivitiesBoardPanel.Show (ActivityType.bindPhone);
		}

		private void LevelDesc (GameObject go)
		{
			OnClose (go);
		}

		private void selectSexMan (GameObject go)
		{
			my_sex = "男";

			ButtonSexMan.transform.Find ("Sprite").gameObject.SetActive (true);

			ButtonSexWoman.transform.Find ("Sprite").gameObject.SetActive (false);

			WomenAvatar.SetActive (false);

			MenAvatar.SetActive (true);

			VipAvatar.SetActive (false);

		}

		private void selectSexWoman (GameObject go)
		{
			my_sex = "女";

			ButtonSexMan.transform.Find ("Sprite").gameObject.SetActive (false);
			
			ButtonSexWoman.transform.Find ("Sprite").gameObject.SetActive (true);

			WomenAvatar.SetActive (true);
			
			MenAvatar.SetActive (false);

			VipAvatar.SetActive (false);
		}

		/// <summary>
		/// Stores "vip" as the pending sex and shows only the VIP avatar group. A submit after this
		/// sends that string as Sex.
		/// </summary>
		private void selectVip (GameObject go)
		{
			my_sex = "vip";
			
			ButtonSexMan.transform.Find ("Sprite").gameObject.SetActive (false);
			
			ButtonSexWoman.transform.Find ("Sprite").gameObject.SetActive (false);
			
			WomenAvatar.SetActive (false);
			
			MenAvatar.SetActive (false);
			
			VipAvatar.SetActive (true);
		}

		/// <summary>
		/// Selects the avatar.
		/// </summary>
		/// <param name="go">Go.</param>
		private void selectAvatar (GameObject go)
		{
			
			// 取消所有头像勾选
			foreach (GameObject goman in ManAvatar) {
				goman.transform.Find ("guangquan").gameObject.SetActive (false);
			}

			foreach (GameObject goman in WomanAvatar) {
				goman.transform.Find ("guangquan").gameObject.SetActive (false);
			}
			
			foreach (GameObject goman in VipsAvatar) {
				goman.transform.Find ("guangquan").gameObject.SetActive (false);
			}
			// 选中当前头像
			go.transform.Find ("guangquan").gameObject.SetActive (true);

			// The clicked avatar's child "Sprite" must have a purely numeric sprite name, or
			// uint.Parse throws and the pending avatar stays unchanged.
			my_avatar = uint.Parse (go.transform.Find ("Sprite").GetComponent<UISprite>().spriteName);
		}

		/// <summary>
		/// OnClose un-hides the main panel, so it is hidden again afterwards to keep it out from
		/// under the title panel.
		/// </summary>
		private void OnChangeTitle(GameObject btu)
		{
			Window_UserTitlePanel.Show();
			
			OnClose(null);
			
			HallController.HideMainPanel(true);
		}
	}

	public class Window_VipDescription:MonoBehaviour
	{
		public static GameObject instance = null;
		
		public GameObject ButtonClose;

		public GameObject Buttonzhezhao;

		public GameObject LeftButton;
		
		public GameObject RightButton;

		public GameObject VipBlock;

		public GameObject VipNow;

		public GameObject VipNext;

		public GameObject VipJindutiao;

		public GameObject levelupTips;

		public GameObject ChargeButton;

		/// <summary>
		/// The atlas pao.
		/// </summary>
		public UIAtlas AtlasPao;

		/// <summary>
		/// One-based page index; each page spans three blocks.
		/// </summary>
		private int current = 1;
		
		/// <summary>
		/// Horizontal spacing between cloned VIP blocks; setcurrent scrolls by three times this per
		/// page.
		/// </summary>
		private float VipJianju = 400;
		
		/// <summary>
		/// Blocks cloned by the last VipDescsSetToContent call, kept so the next call can destroy
		/// them before rebuilding.
		/// </summary>
		private List<GameObject> cloneGameObject = new List<GameObject> ();
		
		void Start ()
		{
			UIEventListener.Get (ButtonClose).onClick = OnClose;	
			
			UIEventListener.Get (LeftButton).onClick = TrunLeft;
			
			UIEventListener.Get (RightButton).onClick = TrunRight;

			UIEventListener.Get (ChargeButton).onClick = GoToCharge;
		}

		public static Window_VipDescription GetOne ()
		{
			
			return instance.GetComponent<Window_VipDescription>();
		}
		
		/// <summary>
		/// Unlike the profile window, this hides the main panel on every call. The ScrollView child
		/// panel gets its own depth and sorting order along with the root.
		/// </summary>
		public static void show ()
		{
			HallController.HideMainPanel (true);
			if (instance == null) {

				GameObject obj = ResManager.getOne ().Load (ResKey.Common_Window_VipDescriptionPanel) as GameObject;
				
				instance = GameObject.Instantiate (obj) as GameObject;
				
				instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution").transform;
				
				instance.transform.localPosition = Vector3.zero;
				
				instance.transform.localEulerAngles = Vector3.zero;
				
				instance.transform.localScale = Vector3.one;
			}
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			instance.transform.Find ("Body/ScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.transform.Find ("Body/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;

			GetOne().VipDescsSetToContent ();
		}
		
		/// <summary>
		/// Besides hiding the window, close also resets DragonBall_Old.isPushing.
		/// </summary>
		private void OnClose (GameObject button)
		{
			HallController.HideMainPanel (false);
			instance = null;
			Destroy (this.gameObject);
			DragonBall_Old.isPushing = false;
		}

		private void GoToCharge (GameObject button)
		{
			Window_Mall.AutoShow (2);
			OnClose(button);
		}

		/// <summary>
		/// Shows the privileges of a vip level.
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnShowTeQuan (GameObject go)
		{
			int vipLevel = (int)GameObjectData.Get (go).Data;

			Window_VipDescriptionInfo.show (vipLevel);
		}

		/// <summary>
		/// Rebuilds all level blocks from config each time, so repeated show() calls do not stack
		/// duplicates. The template block itself is hidden at the end even when the config is
		/// empty.
		/// </summary>
		private void VipDescsSetToContent ()
		{
			Dictionary<int,VipConfig> json = UserInfo.GetVipLevelConfig ();
			
			if (json.Count > 0) {

				for (int i =0; i< GetOne().cloneGameObject.Count; i++) {
				
					Destroy(GetOne().cloneGameObject[i]);
				}
				cloneGameObject.Clear ();

				int j = 0;
				
				foreach (VipConfig item in UserInfo.GetVipLevelConfig().Values) {
					
					// Level 0 gets no block, so block j shows the (j+1)-th non-zero level.
					if (item.vipLevel == 0) {
						continue;
					}
										
					// Blocks are laid out left to right from the template's position; with spacing
					// 400, block j = 2 sits 800 units to its right.
					Vector3 pos = new Vector3 (VipBlock.transform.localPosition.x + VipJianju * j, VipBlock.transform.localPosition.y, VipBlock.transform.localPosition.z);

					GameObject clone = (GameObject)GameObject.Instantiate(VipBlock);

					clone.transform.parent = VipBlock.transform.parent;
					
					clone.transform.localPosition = pos;
					
					clone.transform.localEulerAngles = Vector3.zero;
					
					clone.transform.localScale = Vector3.one;

					cloneGameObject.Add(clone);
					
					GameObjectData.Get (clone.transform.Find ("tequan").gameObject).SetValue (item.vipLevel);
					UIEventListener.Get (clone.transform.Find ("tequan").gameObject).onClick = this.OnShowTeQuan;

					clone.transform.Find ("vipLevel").GetComponent<UISprite>().spriteName =  ""+item.vipLevel;

					GameObject Grid_Sprite = clone.transform.Find("Grid/Sprite").gameObject;

					List<CommonItemNum> list = ArrayUtil.GetItemList(item.vipPresents);

					foreach (CommonItemNum comItems in list) {

						// Present items missing from Items.itemDict are skipped. UseType 10 fills
						// the block's single "paoSite" slot; other items get a cloned grid cell.
						if (Items.itemDict.ContainsKey(comItems.itemId))
						{
							ItemInfo itemInfo = Items.getItemById(comItems.itemId);

							if (itemInfo.UseType == 10)
							{
								clone.transform.Find ("paoSite/SpritePao").GetComponent<UISprite>().spriteName = "base_" + itemInfo.ImgID;

								clone.transform.Find ("paoSite/name").GetComponent<UILabel>().text = itemInfo.Name;
							}
							else
							{
					            GameObject comItemObj = UnityEngine.Object.Instantiate(Grid_Sprite) as GameObject;

					            comItemObj.transform.parent = Grid_Sprite.transform.parent;
					
					            // New cells start far off-screen; the UIGrid reposition below
					            // moves them into place.
					            comItemObj.transform.localPosition = new UnityEngine.Vector3(4000, 2000, 0);
					
					            comItemObj.transform.localEulerAngles = UnityEngine.Vector3.zero;
					
					            comItemObj.transform.localScale = UnityEngine.Vector3.one;

								if (itemInfo.UseType == 10)
								{
									comItemObj.GetComponent<UISprite>().atlas = AtlasPao;
									
									comItemObj.GetComponent<UISprite>().spriteName = "base_" + itemInfo.ImgID;

									comItemObj.transform.Find ("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-300";
									
									comItemObj.transform.Find ("Label").GetComponent<UILabel>().text = itemInfo.Name;
								}
								else
								{
									comItemObj.transform.GetComponent<UISprite>().spriteName = itemInfo.ImgID.ToString();
									
									comItemObj.transform.Find ("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-"+ itemInfo.FrameLevel;
									
									comItemObj.transform.Find("Label").GetComponent<UILabel>().text = "" + comItems.itemNum;
								}
							}
						}
					}

		            // The grid template is hidden only after all cells are cloned from it, so the
		            // clones stay visible.
		            Grid_Sprite.SetActive(false);

		            Grid_Sprite.transform.parent.GetComponent<UIGrid>().repositionNow = true;

					clone.SetActive(true);
					
					j++;
				}
			}
			
			VipBlock.SetActive (false);

			if (UserInfo.Role != null) {

				// The next level is viplv + 1 unless viplv equals config count minus one. With
				// levels 0 to 10 (count 11), viplv 10 stays 10 and viplv 3 gives 4.
				int next_Level = UserInfo.Role.viplv == UserInfo.GetVipLevelConfig().Count - 1 ? UserInfo.Role.viplv : UserInfo.Role.viplv + 1;
				
				if (UserInfo.GetVipLevelConfig ().ContainsKey (next_Level)) {
					
					setVipLv (VipNow, UserInfo.Role.viplv);
					setVipLv (VipNext, next_Level);
					
					VipJindutiao.transform.Find ("shuzhi").GetComponent<UILabel> ().text = Convert.ToInt32 (UserInfo.Role.DepTolMoney) + "/" + UserInfo.GetVipLevelConfig () [next_Level].needMoney;
					
					// If the charge total is below the next level's need, the bar is a fraction of
					// 603 and the tip shows the remaining amount. For example, 150 of 300 gives
					// about 302. Otherwise the bar is full and the tip is cleared.
					if(UserInfo.GetVipLevelConfig () [next_Level].needMoney > UserInfo.Role.DepTolMoney)
					{
						VipJindutiao.transform.Find ("JinDuTiao").GetComponent<UISprite> ().width = Convert.ToInt32 (UserInfo.Role.DepTolMoney / UserInfo.GetVipLevelConfig () [next_Level].needMoney * 603);
						
						levelupTips.GetComponent<UILabel> ().text = "[2D60AFFF]您只需要再充值 [-][EB6C41FF]" + (UserInfo.GetVipLevelConfig () [next_Level].needMoney - UserInfo.Role.DepTolMoney) + "[-] [2D60AFFF]元，即可升级到[-] [EB6C41FF]贵族" + next_Level + "[-]";
					}
					else
					{
						VipJindutiao.transform.Find ("JinDuTiao").GetComponent<UISprite> ().width = 603;
						
						levelupTips.GetComponent<UILabel> ().text = "";
					}
				}
			}			
		}

		/// <summary>
		/// Turns to left.
		/// </summary>
		/// <param name="button">Button.</param>
		private void TrunLeft (GameObject button)
		{
			if (current > 1) {
				current -= 1;
				setcurrent ();
			}
		}

		/// <summary>
		/// Turns to right.
		/// </summary>
		/// <param name="button">Button.</param>
		private void TrunRight (GameObject button)
		{
			// The page count is (config count + 1) / 3 in integer division. For 11 config entries,
			// 10 blocks after skipping level 0, that is 4 pages.
			if (current < (UserInfo.GetVipLevelConfig().Count + 1) / 3) {
				current += 1;
				setcurrent ();
			}
		}

		// 设置当前页
		private void setcurrent ()
		{
			VipBlock.transform.parent.GetComponent<SpringPanel>().target = new Vector3 (0 - VipJianju * 3 * (current - 1), VipBlock.transform.parent.localPosition.y, 0);
			
			VipBlock.transform.parent.GetComponent<SpringPanel>().enabled = true;
			
			if (current == 1) {
				
				LeftButton.GetComponent<BoxCollider>().enabled = false;
				
				LeftButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
			
			} 
			else {
				
				LeftButton.GetComponent<BoxCollider>().enabled = true;
				
				LeftButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
				
				LeftButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
			}

			if (current == (UserInfo.GetVipLevelConfig().Count + 1) / 3) {
				
				RightButton.GetComponent<BoxCollider>().enabled = false;
				
				RightButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
			}
			else {
				
				RightButton.GetComponent<BoxCollider>().enabled = true;
				
				RightButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
				
				RightButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
			}
		}

		
		/// <summary>
		/// Sprite names follow "vip" plus the level number, as in the profile window's VIP badge.
		/// </summary>
		public void setVipLv (GameObject go, int Lv)
		{
			
			go.GetComponent<UISprite>().spriteName = "vip" + (Lv);
		}
		
	}
}
