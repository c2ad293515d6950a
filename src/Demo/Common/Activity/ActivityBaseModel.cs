/*
 * Keeps the list of running daily activities. The singleton instance parses each listing entry
 * into a config, stores it in configMap by id, asks the server for the player's data on it, and
 * builds a model subclass for its type in activityModelMap. Subclass instances are not the
 * singleton, so their getters reach their config through Singleton<ActivityBaseModel>.Instance
 * using their own id. SetCommonData must therefore run on the singleton and store the config and
 * id before the model's SetData reads them. A lookup by an id that was never stored throws.
 */
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Lib;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Demo.Common.Activity
{
	public class ActivityBaseModel:Singleton<ActivityBaseModel>
	{
		/// <summary>
		/// Only the singleton's maps are read; each subclass instance also gets its own empty
		/// dictionaries from these initializers.
		/// </summary>
		protected  Dictionary<int,Activity_Daily_Config> configMap = new Dictionary<int, Activity_Daily_Config>();
		public  Dictionary<int,ActivityBaseModel> activityModelMap = new Dictionary<int, ActivityBaseModel>();
		/// <summary>
		/// Key into the singleton's configMap; 0 until SetCommonData assigns it right after the
		/// model is built.
		/// </summary>
		protected int id;
		/// <summary>
		/// The close handler sets this on subclass models; CanShow reads the model's own flag,
		/// while SetCommonData reads the singleton's.
		/// </summary>
		public  bool isForceClosed;
		/// <summary>
		/// Computed by a subclass's CheckRedDot; GanShowRedDotOutside ORs it across all models.
		/// </summary>
		public  bool canShowRedDot;

		protected  string detailConfig = string.Empty;

		/// <summary>
		/// Takes one listing entry as JSON; every key read below must be present and parse, or the
		/// indexer or Parse throws before anything is stored.
		/// </summary>
		public void SetCommonData(string jsonData)
		{
			JObject jo = JObject.Parse(jsonData);
			Activity_Daily_Config config;
			config = new Activity_Daily_Config();
			config.id = int.Parse((jo["id"]).ToString());
			config.festivalName = (jo["festivalName"]).ToString();
			config.title = (jo["title"]).ToString();
			config.description = (jo["description"]).ToString();
			config.startTime = System.Convert.ToDateTime((jo["startTime"]).ToString());
			config.endTime = System.Convert.ToDateTime((jo["endTime"]).ToString());
			config.activityType = int.Parse((jo["activityType"]).ToString());
			config.config = (jo["config"]).ToString();
			config.isEnabled = bool.Parse((jo["isEnabled"]).ToString());
			config.dayReset = bool.Parse((jo["dayReset"]).ToString());
			config.hotType = int.Parse((jo["hotType"]).ToString());
			config.sort = int.Parse ((jo["sort"]).ToString());
			config.isEnableCps = bool.Parse((jo["isEnableCps"]).ToString());
			
			// Entries not yet started or already ended by the local clock are dropped unstored;
			// e.g. endTime yesterday returns here, so GetTypeById later gives None and the
			// handlers ignore that id.
			if(config.startTime.Ticks > System.DateTime.Now.Ticks
			   || config.endTime.Ticks < System.DateTime.Now.Ticks
			   || this.isForceClosed)
			{
				return;
			}			

			// A repeated id replaces its earlier config instead of throwing.
			configMap[config.id] = config;
			// Sent after the config is stored, so the user-info reply can resolve the type from
			// this id.
			RequestSender.Send_CMD_ACTIVITY_USERINFO_REQ(config.id);

			// Types with no case below, duiHuanMa among them, keep this base instance, whose
			// SetData only logs an error.
			ActivityBaseModel model = new ActivityBaseModel();
			switch ((ActivitiesType)config.activityType) {
			case ActivitiesType.MagicStore:
				{
				model = new MagicStoreModel ();
				break;
				}
			case ActivitiesType.KillFish:
				{
				model = new KillFishModel ();
				break;
				}
			case ActivitiesType.TotalRecharge:
				{
				model = new TotalRechargeModel ();
				break;
				}
			case ActivitiesType.SuperLotto7DayPanel:
				{
				model = new SuperLotto7DayModel ();
				break;
				}
			case ActivitiesType.RushDaJiang:
				{
				model = new RushDaJiangModel ();
				break;
				}
			case ActivitiesType.LoginReward:
				{
				model = new LoginRewardModel ();
				break;
				}
			case ActivitiesType.UseSKill:
				{
				model = new TreasureGiftModel ();
				break;
				}
			case ActivitiesType.Lottery:
				{
				model = new LotteryModel ();
				break;
				}
			case ActivitiesType.GrowthCapital:
				{
				model = new GrowthCapitalModel ();
				break;
				}
			case ActivitiesType.TimeLimitedGiftBag:
				{
				model = new TimeLimitedGiftBagModel ();
				break;
				}
			case ActivitiesType.duiHuanMa:
				{ //暂时没有
				break;
				}
			case ActivitiesType.baiJinXunBao:
				{
				model = new BaiJinXunBaoModel ();
				break;
				}
			case ActivitiesType.v6ZhiSheng:
				{
				model = new V6ZhiShengModel ();
				break;
				}
				//预告
			case ActivitiesType.huoDongYugGao:
				{
				model = new HuoDongYugGaoModel ();
				break;
				}
			}
			// The id must be set before SetData, because the subclass reads its config through it.
			model.id = config.id;
			activityModelMap [config.id] = model;
			model.SetData ();
		}

		public virtual void SetData()
		{
			Debug.LogError(" this is parent class, you need to override this method ");
		}
		public virtual void CheckRedDot()
		{}

		/// <summary>
		/// Returns None for ids with no stored config, which matches no case in the handler
		/// switches.
		/// </summary>
		public ActivitiesType GetTypeById(int id)
		{
			if(!Singleton<ActivityBaseModel>.Instance.configMap.ContainsKey(id))
			{
				return ActivitiesType.None;
			}
			return (ActivitiesType)Singleton<ActivityBaseModel>.Instance.configMap[id].activityType;
		}
		public  void ClearAll()
		{
			// Clears the models and their configs together: the hub (Window_Activites) reads a model
			// for every config, and the next listing may no longer hold an activity.
			activityModelMap.Clear ();
			configMap.Clear ();
		}
		//打开活动界面前必须先获取一次大菜单的列表数据
		public Dictionary<int,Activity_Daily_Config> GetDicConfig()
		{
			// Builds a new map in descending sort order: e.g. sorts 1, 3, 2 are inserted as 3, 2,
			// 1. A fresh Dictionary with no removals enumerates in that insertion order, though
			// Dictionary does not promise it.
			List<Activity_Daily_Config> configList = new List<Activity_Daily_Config>();
			Dictionary<int,Activity_Daily_Config> newConfigMap = new Dictionary<int, Activity_Daily_Config>();
			configList.Clear ();
			newConfigMap.Clear ();
			foreach(Activity_Daily_Config  config in Singleton<ActivityBaseModel>.Instance.configMap.Values)
			{
				configList.Add(config        );
			}
			// List.Sort is unstable, so configs with equal sort values may come out in either
			// order.
			configList.Sort (new Activity_Daily_ConfigCompear());
			for(int i=configList.Count-1;i>=0;i--)
			{
				newConfigMap[configList[i].id] = configList[i];
			}
			return newConfigMap;
		}
		/// <summary>
		/// These getters index the singleton's configMap with this model's id and throw
		/// KeyNotFoundException after ClearAll or for an id that was never stored.
		/// </summary>
		public Activity_Daily_Config GetConfig()
		{
			return Singleton<ActivityBaseModel>.Instance.configMap[id];
		}
		/// <summary>
		/// True as soon as any model reports a red dot; false when there are no models.
		/// </summary>
		public static bool GanShowRedDotOutside()
		{
			foreach(var one in Singleton<ActivityBaseModel>.Instance.activityModelMap)
			{
				if(one.Value.canShowRedDot)
				{
					return true;
				}
			}
			return false;
		}

        public string GetDetailConfig()
        {
			return Singleton<ActivityBaseModel>.Instance.configMap[id].config;
        }




		public System.DateTime GetStartTime()
		{
			return Singleton<ActivityBaseModel>.Instance.configMap[id].startTime;
		}
		public System.DateTime GetEndTime()
		{
			return Singleton<ActivityBaseModel>.Instance.configMap[id].endTime;
		}

		/// <summary>
		/// Formats both dates as month and day with no year, e.g. March 5 becomes 3月5日, and joins
		/// them after a fixed label.
		/// </summary>
		public string GetTimeString()
		{
			string start = GetStartTime().ToString ("M月d日");
			string end = GetEndTime().ToString ("M月d日");
			return "活动日期:" + start + " ~ " + end;
		}

		/// <summary>
		/// Same dates as GetTimeString, joined by a plain dash with no label.
		/// </summary>
		public string GetTimeLottery()
		{
			string start = GetStartTime().ToString ("M月d日");
			string end = GetEndTime().ToString ("M月d日");
			return start + "-" + end;
		}
		public string GetTagName()
		{
			return Singleton<ActivityBaseModel>.Instance.configMap[id].festivalName;
		}

		public string GetDescription()
		{
			return Singleton<ActivityBaseModel>.Instance.configMap[id].description;
		}
		public string GetTitle()
		{
			return Singleton<ActivityBaseModel>.Instance.configMap[id].title;
		}
		public bool GetIsEnabled()
		{	
			return Singleton<ActivityBaseModel>.Instance.configMap[id].isEnabled;
		}
		public int GetHotType()
		{
			return Singleton<ActivityBaseModel>.Instance.configMap[id].hotType;
		}
		/// <summary>
		/// Strict comparisons: a moment exactly equal to start or end counts as not showable.
		/// </summary>
		public bool CanShow()
		{
			if(System.DateTime.Now.Ticks > Singleton<ActivityBaseModel>.Instance.configMap[id].startTime.Ticks
			   && System.DateTime.Now.Ticks < Singleton<ActivityBaseModel>.Instance.configMap[id].endTime.Ticks
			   && !isForceClosed)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Sorts ascending by sort; a null config would throw on the property access.
		/// </summary>
		public class Activity_Daily_ConfigCompear : IComparer<Activity_Daily_Config>
		{
			public int Compare(Activity_Daily_Config p1, Activity_Daily_Config p2)
			{
				return p1.sort.CompareTo(p2.sort); 
			}
		}
    }
}
