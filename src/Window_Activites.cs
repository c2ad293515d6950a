/*
 * Shows the activities window as a single instance. Show instantiates the panel prefab once,
 * builds a left-hand button for each activity config whose model reports CanShow, and opens the
 * content for the requested activity or the first one. Selecting a button moves the "current"
 * highlight and rebuilds the content area: it clears ContentBg and calls the Show of the window
 * matching the activity's type, which attaches itself under GetParent(). Update refreshes every
 * button's red dot each frame from the model map. The static instance holds the panel, and GetOne
 * returns null before Show and after OnClose.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Activity;
using Demo.Common.Network;
using Demo.Buyu.Logic;
public class Window_Activites : MonoBehaviour {

	public GameObject LeftListScrollView;
	GameObject ContentBg;
	UIGrid Grid;
	GameObject activityItem;
	/// <summary>
	/// Activity configs keyed by id, read once in Awake; each config's id is also used to index
	/// activityModelMap.
	/// </summary>
	private Dictionary<int, Activity_Daily_Config> dic;
	private BoxCollider mButtonClick;
	private List<GameObject> activityList = new List<GameObject>();
	/// <summary>
	/// Maps an activity id to its button; it is cleared on each SetActivityButton, so red dots
	/// track only the latest build.
	/// </summary>
	private Dictionary<int,GameObject> leftButtonMap = new Dictionary<int, GameObject>();
	/// <summary>
	/// Depth given to the left list panel, taken from a separate PanelDepth.getDepth call right
	/// after the main panel's.
	/// </summary>
	public static int leftScoreViewDepth;
	void Awake(){
		ContentBg = Global.FindChild(transform,"ContentBg");
		Grid = Global.FindChild<UIGrid>(transform,"Grid");
		activityItem = Global.FindChild(Grid.transform,"activityItem");
		dic = Demo.Lib.Singleton<ActivityBaseModel>.Instance.GetDicConfig();
		UIEventListener.Get (Global.FindChild (transform, "ButtonClose")).onClick = OnClose;
		mButtonClick = Global.FindChild<BoxCollider>(transform,"ButtonClick");
		// The ButtonClick collider starts disabled; SetButtonClick toggles it.
		SetButtonClick(false);
	}

	public static GameObject instance = null;

	void Update()
	{
		foreach (KeyValuePair<int, ActivityBaseModel> pair in Demo.Lib.Singleton<ActivityBaseModel>.Instance.activityModelMap)
		{
			// Ids with no button in leftButtonMap are ignored by SetButtonRedDotShow.
			this.SetButtonRedDotShow(pair.Key, pair.Value.canShowRedDot);
		}
	}

	public void SetButtonClick(bool isClick)
	{
		mButtonClick.enabled = isClick;
	}

	public void SetButtonRedDotShow(int acId,bool isShow)
	{
		if(leftButtonMap.ContainsKey(acId)){
			leftButtonMap[acId].transform.Find("RedDot").gameObject.SetActive(isShow);
		}
	}




	public void ClearActivites()
	{
		Transform[] ts = ContentBg.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes ContentBg's own Transform at index 0, so starting at 1
		// destroys every descendant but keeps the container.
		for (int i = 1; i < ts.Length; i++)
		{
			GameObject.Destroy(ts[i].gameObject);
		}
	}

	public static Transform GetParent()
	{
		if(GetOne()==null)
			return null ;
		return GetOne().ContentBg.transform;
	}

	public static Window_Activites GetOne()
	{
		if (instance == null)return null;
		return instance.GetComponent<Window_Activites>();
	}

	public static void Show(int activityId = 0)
	{
		// The prefab is created only on the first call; later calls skip creation but still run
		// SetActivityButton.
		if(instance == null)
		{
			Demo.Common.View.HallController.HideMainPanel(true);
			instance = Instantiate(Resources.Load<GameObject>("Activity/ActivitiesPanel")) as GameObject;
			// Parented under UI Root/Resolution with an identity local transform, so it takes the
			// root's placement and scale.
			instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution").transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			leftScoreViewDepth = Demo.Common.View.PanelDepth.getDepth();
			instance.GetComponent<Window_Activites>().LeftListScrollView.GetComponent<UIPanel>().depth = leftScoreViewDepth;
			instance.GetComponent<Window_Activites>().LeftListScrollView.GetComponent<UIPanel>().sortingOrder = 400;
		}
		GetOne().SetActivityButton();
		// A non-zero id shows that activity's content first, then looks for the matching button to
		// highlight; if no button carries that id, no button is selected.
		if(activityId != 0)
		{
			GetOne().SetActivityInfo(activityId);
			for(int i = 0; i<GetOne().activityList.Count; i ++)
			{
				if(activityId == (int)Demo.Lib.GameObjectData.Get(GetOne().activityList[i]).GetValue())
				{
					// tempBtu is set to the target first so that OnActivityButton, which switches
					// off the highlight on tempBtu, never touches a null previous button.
					GetOne().tempBtu = GetOne().activityList[i];
					GetOne().OnActivityButton(GetOne().activityList[i]);
					return;
				}
			}

		}
		else if(GetOne().activityList.Count > 0)
		{
			// With no showable activity, activityList is empty and nothing is selected.
			activityId = (int)Demo.Lib.GameObjectData.Get(GetOne().activityList[0]).GetValue();
			GetOne().SetActivityInfo(activityId);
			GetOne().tempBtu = GetOne().activityList[0];
			GetOne().OnActivityButton(GetOne().activityList[0]);
		}
	}

	private void SetActivityButton()
	{
		if(activityItem !=null)
		{
			leftButtonMap.Clear();
			foreach (Activity_Daily_Config ac in dic.Values)
			{
				// activityModelMap is indexed directly, so every config id must have a model
				// entry, or the lookup throws KeyNotFoundException and stops the build.
				if(!Demo.Lib.Singleton<ActivityBaseModel>.Instance.activityModelMap[ac.id].CanShow())
				{
					continue;
				}

				GameObject activityButton = Instantiate(activityItem) as GameObject;
				activityButton.transform.parent = Grid.transform;
				activityButton.transform.localScale = Vector3.one;
				activityButton.transform.localEulerAngles = Vector3.zero;
				activityButton.transform.localPosition = Vector3.zero;
				// The activity id is stored on the button; Show and OnActivityButton read it back
				// to map a button to its activity.
				Demo.Lib.GameObjectData.Get(activityButton).SetValue(ac.id);
				Global.FindChild<UILabel>(activityButton.transform,"Label").text = ac.title;
				Global.FindChild(activityButton.transform,"current").GetComponentInChildren<UILabel>().text = ac.title;
				UIEventListener.Get(activityButton).onClick = OnActivityButton;
			
				GameObject tagType = activityButton.transform.Find("TagType").gameObject;
				// The festival tag is shown only for a non-null, non-empty festivalName.
				if(ac.festivalName != null&&ac.festivalName != string.Empty)
				{
					tagType.transform.Find("Label").GetComponent<UILabel>().text = ac.festivalName;
					tagType.SetActive(true);
				}else{
					tagType.SetActive(false);
				}

				// The template item is hidden on each pass, while each clone is activated and the
				// grid is told to reposition.
				activityItem.SetActive(false);
				activityButton.SetActive(true);
				Grid.repositionNow = true;
				activityList.Add(activityButton);
				leftButtonMap[ac.id] = activityButton;
			}
		}
	
	}

	GameObject tempBtu;
	/// <summary>
	/// Moves the "current" marker from tempBtu to the clicked button and rebuilds the content;
	/// tempBtu must be non-null before the first call, which Show ensures.
	/// </summary>
	public void OnActivityButton(GameObject btu)
	{
		int id = (int)Demo.Lib.GameObjectData.Get(btu).Data;
		Global.FindChild(tempBtu.transform,"current").SetActive(false);
		Global.FindChild(btu.transform,"current").SetActive(true);
		tempBtu = btu;
		// An id that is not a key of dic throws here.
		SetActivityInfo(dic[id].id);
	}

	/// <summary>
	/// Restores the main hall panel, then clears the static instance so the next Show builds a
	/// fresh window, then destroys this object; Close does the same without a button.
	/// </summary>
	public void OnClose(GameObject button)
	{
		Demo.Common.View.HallController.HideMainPanel(false);
	
		instance = null;
		GameObject.Destroy(gameObject);
	}

	public void Close()
	{
		OnClose(null);
	}

	private void SetActivityInfo(int activityId)
	{
		ClearActivites();
		
		// The model's type for the id picks the content window; ActivitiesType.None, types with an
		// empty case, and types with no case leave ContentBg empty.
		switch ((ActivitiesType)Demo.Lib.Singleton<ActivityBaseModel>.Instance.GetTypeById(activityId))
		{
		    case ActivitiesType.None:
		        break;
		    case ActivitiesType.KillFish:
		        KillFishWindow.Show(activityId);
		        break;
		    case ActivitiesType.TotalRecharge:
		        TotalRechargeWindow.Show(activityId);
		        break;
		    case ActivitiesType.SuperLotto7DayPanel:
		        Window_SuperLotto7Day.Show(activityId);
		        break;
		    case ActivitiesType.MagicStore:
		        MagicStore.Show(activityId);
		        break;
		    case ActivitiesType.UseSKill:
		        TreasureGiftWindow.Show(activityId);
		        break;
		    case ActivitiesType.LoginReward:
		        LoginRewardWindow.Show(activityId);
		        break;
		    case ActivitiesType.XiuXiu:
		        break;
		    case ActivitiesType.SmallGame:
		        break;
		    case ActivitiesType.VipLogin:
		        break;
		    case ActivitiesType.Lottery:
		        Lottery.Show(activityId);
		        break;
		    case ActivitiesType.RushDaJiang:
		        RushWindow.Show(activityId);
		        break;
		    case ActivitiesType.GrowthCapital:
		        GrowthCapitalWindow.Show(activityId);
		        break;
		    case ActivitiesType.TimeLimitedGiftBag:
		        TimeLimitedGiftBagWindow.Show(activityId);
		        break;
			case ActivitiesType.duiHuanMa:
					Window_DuiHuanMa.Show(activityId);
					break;
			case ActivitiesType.v6ZhiSheng:
					Window_V6ZhiSheng.Show(activityId);
					break;
			case ActivitiesType.baiJinXunBao:
					Window_BaiJinXunBao.Show(activityId);
					break;
			case ActivitiesType.huoDongYugGao:
					Window_ActivitesForeshow.Show(activityId);
					break;
		}
	}

}
