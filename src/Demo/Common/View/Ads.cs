/*
 * Shows one popup ad window whose image comes from the web service. The window closes directly or
 * by opening the activities board. Show builds the window only while the static instance is empty,
 * and closing clears it so a later Show can build it again. ShowOnce adds a guard, kept in local
 * storage, so the ad shows once per role per day.
 */
namespace Demo.Common.View
{
	using UnityEngine;
	using Lib;
	using Network;


	/// <summary>
	/// 图片广告公告类|Ads
	/// </summary>
	
	public class Ads : MonoBehaviour 
	{
		public static GameObject instance = null;

		public UITexture adImage;

		public GameObject back;

		public GameObject submit;

		public GameObject body;

		void Start()
		{    
			UIEventListener.Get(back).onClick += OnCancel;
			
			UIEventListener.Get(submit).onClick += OnSubmit;
			
			// Runs as a coroutine on this component, so it stops if the window is destroyed before
			// the image arrives.
			StartCoroutine(FileUtil.LoadImage(Define.WebService + Define.PopupAdUrl,adImage));
		}

		private void OnCancel(GameObject button)
		{
			instance = null;
			
			Destroy(gameObject);
		}

		private void OnSubmit(GameObject button)
		{
			//跳到活动公告界面
			OnCancel(null);
			Window_ActivitiesBoardPanel.Show (ActivityType.none);
		}
		/// <summary>
		/// 显示广告；
		/// </summary>
		public static void Show()
		{
			if (instance == null) 
			{
				GameObject prefab = (ResManager.getOne ().Load (ResKey.Common_Window_Ads)) as GameObject;
				
				instance = GameObject.Instantiate(prefab) as GameObject;
				
				instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution").transform;
				
				instance.transform.localPosition = Vector3.zero;
				
				instance.transform.localScale = Vector3.one;
				
				instance.transform.localEulerAngles = Vector3.zero;
				
				instance.GetComponent<Ads>().body.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
				
				instance.GetComponent<Ads>().body.GetComponent<UIPanel>().sortingOrder = 400;
			}
		}

		public static void ShowOnce()
		{
			// The stored value is the role id joined to today's date in yyyyMMdd form, so a new
			// day or another role makes it differ and the ad shows again.
			string showVersion = Model.UserInfo.Role.Id + "_" + System.DateTime.Now.ToString("yyyyMMdd");
			string ads_showVersion = "User_alertAds_Popup";
			
			if(LocalStorage.GetString(ads_showVersion) != showVersion)
			{
				LocalStorage.SetString(ads_showVersion,showVersion);
				
				Show();
			}
		}
	}
}
