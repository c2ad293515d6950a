/*
 * Shows the title list window, with one tab for permanent titles and one for timed titles. Awake
 * caches the tab buttons and copies the configured and owned title ids into arrays. Show creates
 * the window once, hides the main panel, and always calls SetInfo, which destroys the old rows and
 * builds one row per title in the selected tab. Tab clicks set flag and call Show again, a row
 * click sends a change request, and closing restores the main panel and its title sprite.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using Demo.Common.Model;

public class Window_UserTitlePanel : MonoBehaviour
{
	//常驻称号
	private GameObject button_Perpetual;
	//限时称号
	private GameObject button_TimeLimit;
	//常驻称号背景
	private GameObject sprite_Perpetual;
	//限时称号背景
	private GameObject sprite_TimeLimit;
	
	private int[] titleID;
	
	/// <summary>
	/// Owned title ids, read once in Awake; SetInfo checks rows against it with Array.IndexOf, so
	/// the owned state shown changes only when a new window runs Awake.
	/// </summary>
	private int[] nowTitleID;
	
	public static GameObject instance = null;
	
	public GameObject userTiyleFab;//称号预设
	
	//所有称号
	private List<Demo.Common.Model.TitleConfig> titleInfo = new List<Demo.Common.Model.TitleConfig>();
	
	//当前用户拥有称号
	private List<UserTitleInfo> nowUserTitle = new List<UserTitleInfo>();
	
	
	/// <summary>
	/// userTitle, titleIcon, condition, validTime and change are parallel lists: index i in each
	/// refers to the same row, and SetInfo clears them together.
	/// </summary>
	List<GameObject> userTitle = new List<GameObject>();
	
	List<UISprite> titleIcon = new List<UISprite>();
		
	List<UILabel> condition = new List<UILabel>();	
	
	List<UILabel> validTime = new List<UILabel>();	
	
	List<UISprite> change = new List<UISprite>();	
	
	//切换永久或限时		默认显示永久
	bool flag = true;
	
	#region 界面初始化信息	
	void Awake()
	{
		// regist events
		UIEventListener.Get(Global.FindChild(transform, "ButtonClose")).onClick = OnButtonClose;
		button_Perpetual = Global.FindChild(transform, "Perpetual");
		button_TimeLimit = Global.FindChild(transform, "TimeLimit");
						
		sprite_Perpetual = Global.FindChild(button_Perpetual.transform, "PerpetualSprite");
		sprite_TimeLimit = Global.FindChild(button_TimeLimit.transform, "TimeLimitSprite");
			
		UIEventListener.Get(button_Perpetual).onClick = OnPerpetualBtu;
		UIEventListener.Get(button_TimeLimit).onClick = OnTimeLimitBtu;
			
		//获取当前用户拥有称号		
		nowUserTitle = UserTitleData.Instance.userTitleInfo;
		
		//获取称号
		titleInfo = UserTitleData.Instance.TitleInfo;
		titleID = new int[titleInfo.Count];
		nowTitleID = new int[titleInfo.Count];
			
		for(int i = 0; i < titleInfo.Count; i++)
		{
			titleID[i] = titleInfo[i].titleId;
		}
			
		for(int i = 0; i < nowUserTitle.Count; i++)
		{
			nowTitleID[i] = nowUserTitle[i].titleId; 
		}
	}
	
	public static Window_UserTitlePanel GetOne()
	{
		if (instance == null)
		{
			return null;
		}
		return instance.GetComponent<Window_UserTitlePanel>();
	}
	
	public static void Show()
	{
		if (instance == null)
		{
			Demo.Common.View.HallController.HideMainPanel();		//隐藏主界面
			GameObject prefab = Resources.Load("UserTitlePanel") as GameObject;
			instance = GameObject.Instantiate(prefab) as GameObject;
			instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution").transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale    = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
								
			instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
					
			// The Scroll View panel takes a second depth value, requested after the window's own.
			Global.FindChild<UIPanel>(instance.transform, "Scroll View").depth = Demo.Common.View.PanelDepth.getDepth();
		}	
						
		// Runs on every Show, including when the window already exists, which is how tab clicks
		// rebuild the list.
		GetOne().SetInfo();
	}
	
	/// <summary>
	/// 设置界面信成；
	/// </summary>
	void SetInfo()
	{
		List<TitleConfig> titname = new List<TitleConfig>();
		
		GameObject obj;
		UIGrid grid = Global.FindChild<UIGrid>(transform, "Grid"); 
		
		// Old rows are destroyed and every list cleared first, so the rows from the previous build
		// go away and indexes restart at 0.
		for(int i = 0; i < userTitle.Count; i++)
		{
			Destroy(userTitle[i]);
		}
		
		userTitle.Clear();
		
		titleIcon.Clear();
		condition.Clear();
		validTime.Clear();
		change.Clear();
		titname.Clear();
		
		//显示限时称号
		if(!flag)
		{
			titname.Clear();
			for(int i = 0; i < titleInfo.Count; i++)
			{
				// Timed titles have limitHours above 0, and the permanent branch takes exactly 0,
				// so a negative value appears in neither tab.
				if(titleInfo[i].limitHours > 0)
				{
					// Rows are cloned from the userTiyleFab template and activated, since the
					// template itself is deactivated at the end of SetInfo.
					obj = Instantiate(userTiyleFab) as GameObject;
					obj.transform.parent = grid.transform;
					obj.transform.localScale = Vector3.one;
					obj.transform.localEulerAngles = Vector3.zero;
					obj.transform.localPosition = Vector3.zero;
							
					obj.SetActive(true);
							
					titleIcon.Add(Global.FindChild<UISprite>(obj.transform, "TitleIcon"));
					condition.Add(Global.FindChild<UILabel>(obj.transform, "Label_Condition"));
					validTime.Add(Global.FindChild<UILabel>(obj.transform, "Label_ValidTime"));
					change.Add(Global.FindChild<UISprite>(obj.transform, "Button_Change"));
							
					userTitle.Add(obj);
					titname.Add(titleInfo[i]);	
				}
			}
			
			for(int i = 0; i < userTitle.Count; i++)
			{
				titleIcon[i].spriteName = Demo.Common.Model.UserTitleData.Instance.GetTitleImageById(titname[i].titleId);
				condition[i].text = titname[i].titleRequir;
					
				// Integer division gives whole days: 72 hours shows 3, and 36 hours shows 1.
				validTime[i].text = (titname[i].limitHours/24).ToString() + "天";
			
				//判断是否已拥有
				if(System.Array.IndexOf(nowTitleID, titname[i].titleId) == -1)
				{
					// Titles missing from nowTitleID get SetEnabled(false) on the button's
					// UISprite_shader; the click handler below is attached either way.
					change[i].GetComponent<UISprite_shader>().SetEnabled(false);
				}
			
				UIEventListener.Get(change[i].gameObject).onClick = OnChange;
					
					
				//检查当前是否正在使用称号Id，处于灰色状态
				if(titname[i].titleId == Demo.Common.Model.UserInfo.Role.TitleId)
				{
					change[i].GetComponentInChildren<UILabel>().text = "使用中";
					// Disabling the collider makes the button of the title in use unclickable, so
					// no change request is sent for it.
					change[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		else
		{
			//永久称号
			titname.Clear();
			for(int i = 0; i < titleInfo.Count; i++)
			{
				if(titleInfo[i].limitHours == 0)
				{
					
					obj = Instantiate(userTiyleFab) as GameObject;
					obj.transform.parent = grid.transform;
					obj.transform.localScale = Vector3.one;
					obj.transform.localEulerAngles = Vector3.zero;
					obj.transform.localPosition = Vector3.zero;
							
					obj.SetActive(true);
							
					titleIcon.Add(Global.FindChild<UISprite>(obj.transform, "TitleIcon"));
					condition.Add(Global.FindChild<UILabel>(obj.transform, "Label_Condition"));
					validTime.Add(Global.FindChild<UILabel>(obj.transform, "Label_ValidTime"));
					change.Add(Global.FindChild<UISprite>(obj.transform, "Button_Change"));
							
					userTitle.Add(obj);
					titname.Add(titleInfo[i]);
				}
			}
			
			for(int i = 0; i < userTitle.Count; i++)
			{
				titleIcon[i].spriteName = Demo.Common.Model.UserTitleData.Instance.GetTitleImageById(titname[i].titleId);
				condition[i].text = titname[i].titleRequir;
				validTime[i].text = "永久";
				// Permanent rows set the button text to 更换 before the in-use check may overwrite
				// it.
				change[i].GetComponentInChildren<UILabel>().text = "更换";
					
				//判断是否已拥有
				if(System.Array.IndexOf(nowTitleID, titname[i].titleId) == -1)
				{
					change[i].GetComponent<UISprite_shader>().SetEnabled(false);
				}
			
				UIEventListener.Get(change[i].gameObject).onClick = OnChange;
					
					
				//检查当前是否正在使用称号Id，处于灰色状态
				if(titname[i].titleId == Demo.Common.Model.UserInfo.Role.TitleId)
				{
					change[i].GetComponentInChildren<UILabel>().text = "使用中";
					change[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
				
		// Deactivates the template after cloning; each clone was activated explicitly above.
		userTiyleFab.SetActive(false);
		
		// Asks the grid to lay out the new rows on its next update.
		grid.repositionNow = true;
	}
	
	/// <summary>
	/// 点击永久称号；
	/// </summary>
	/// <param name="btu">GameObkect类</param>
	void OnPerpetualBtu(GameObject btu)
	{
		//改变背景状态
		Global.FindChild<UILabel>(button_Perpetual.transform,"Label").color = Demo.Lib.ColorUtil.GetColorByString("20519DFF");
		Global.FindChild<UILabel>(button_TimeLimit.transform,"Label").color = Demo.Lib.ColorUtil.GetColorByString("70F8FDFF");
		sprite_Perpetual.SetActive(true);
		sprite_TimeLimit.SetActive(false);
		
		// Setting the spring target to zero and enabling it moves the scroll view back to local
		// position zero before the other tab is built.
		SpringPanel springPanel = Global.FindChild<UIScrollView>(transform, "Scroll View").GetComponent<SpringPanel>();
		if(springPanel)
		{
			springPanel.target = Vector3.zero;
			springPanel.enabled = true;
			
		}
		
		flag = true;
		
		// Show finds the existing window, so this only rebuilds the rows through SetInfo.
		Show();	
		
	}
	
	/// <summary>
	/// 点击限时称号；
	/// </summary>
	/// <param name="btu">GameObkect类</param>
	void OnTimeLimitBtu(GameObject btu)
	{
		Global.FindChild<UILabel>(button_Perpetual.transform,"Label").color = Demo.Lib.ColorUtil.GetColorByString("70F8FDFF");
		Global.FindChild<UILabel>(button_TimeLimit.transform,"Label").color = Demo.Lib.ColorUtil.GetColorByString("20519DFF");
		sprite_Perpetual.SetActive(false);
		sprite_TimeLimit.SetActive(true);
		
		SpringPanel springPanel = Global.FindChild<UIScrollView>(transform, "Scroll View").GetComponent<SpringPanel>();
		if(springPanel)
		{
			springPanel.target = Vector3.zero;
			springPanel.enabled = true;
			
		}
		
		flag = false;
		
		Show();	
	}
	
	void OnChange(GameObject go)
	{
		// The title id is parsed from the row's icon sprite name: the second underscore-separated
		// part must be an integer, or int.Parse throws.
		string titleIcon = Global.FindChild<UISprite>(go.transform.parent, "TitleIcon").spriteName;
		
		string[] gotTitle = titleIcon.Split('_');
		
		//更换称号请求
		Demo.Common.Network.PackSender.Send_CMD_TITLE_USER_CHANGE_REQ(int.Parse(gotTitle[1]));
	}
	
	//点击退出
	void OnButtonClose(GameObject btu)
	{
		// Clearing instance first lets the next Show build a fresh window.
		instance = null;
		Destroy(gameObject);
		Demo.Common.View.HallController.HideMainPanel(false);		//显示主界面
		// The main panel's title sprite is hidden for userTitle_0 and otherwise set to the current
		// title's sprite name.
		if(Demo.Common.Model.UserTitleData.Instance.NowadayUserTitle == "userTitle_0")
		{
			Demo.Common.View.Window_MainPanel.sprite_UserTitle.gameObject.SetActive(false);
		}else{
			Demo.Common.View.Window_MainPanel.sprite_UserTitle.gameObject.SetActive(true);
			Demo.Common.View.Window_MainPanel.sprite_UserTitle.spriteName = Demo.Common.Model.UserTitleData.Instance.NowadayUserTitle;
		}
	}
	#endregion
}
