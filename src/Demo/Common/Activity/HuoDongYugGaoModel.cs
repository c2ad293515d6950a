/*
 * Model for the huoDongYugGao preview type: SetData reads the detail config as a JSON array and
 * appends each element's name and date to two parallel lists, so index i in both lists is the same
 * entry.
 */
using System.Collections.Generic;
using Demo.Lib;
using Newtonsoft.Json.Linq;
using LitJson;
using UnityEngine;

namespace Demo.Common.Activity
{
	public class HuoDongYugGaoModel:ActivityBaseModel
	{
		const ActivitiesType  type = ActivitiesType.huoDongYugGao;
		// 游戏界面图片地址
		public  string  activitysTitle;
		public List<string> activitysName = new List<string>();
		public List<string> activitysTime = new List<string>();
		
		public static  HuoDongYugGaoModel GetOne(int id)
		{
			return (HuoDongYugGaoModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
		}
		public override void SetData()
		{
			detailConfig = GetDetailConfig();
			GetActivityForeshow (detailConfig);
			
		}
		public void GetActivityForeshow(string json)
		{
			// The lists are appended to and never cleared, so a second SetData adds duplicates;
			// each element is re-parsed from its JSON text before its fields are read.
			JsonData jsonData = JsonMapper.ToObject (json);
			for (int i = 0; i < jsonData.Count; i ++) {
				JsonData jsonData2 = JsonMapper.ToObject (jsonData[i].ToJson());
				activitysName.Add((jsonData2["name"]).ToString());
				activitysTime.Add((jsonData2["date"]).ToString());
			}
		}
		
		
		
	}
}
