/*
 * Model for duiHuanMa whose SetData only copies its detail string; the factory switch in
 * SetCommonData leaves this type as a base model.
 */
using Demo.Common.Network;
using Demo.Lib;
using Newtonsoft.Json.Linq;
using UnityEngine;
using LitJson;

namespace Demo.Common.Activity
{
	public class DuiHuanMaModel:ActivityBaseModel
	{
		const ActivitiesType  type = ActivitiesType.duiHuanMa;

		public static  DuiHuanMaModel GetOne(int id)
		{
			return (DuiHuanMaModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
		}
		public override void SetData()
		{
			detailConfig = GetDetailConfig();
		}
	
		
		
		
	}
}
