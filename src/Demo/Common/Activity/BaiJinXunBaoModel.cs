/*
 * Model for the baiJinXunBao type: after SetCommonData stores its config and id, SetData fetches
 * the detail config string and LitJson reads one picUrl from it.
 */
using Demo.Lib;
using LitJson;
using UnityEngine;

namespace Demo.Common.Activity
{
	public class BaiJinXunBaoModel:ActivityBaseModel
	{
		const ActivitiesType  type = ActivitiesType.baiJinXunBao;
		// 游戏界面图片地址
		public  string  picUrl;


		public static  BaiJinXunBaoModel GetOne(int id)
		{
			return (BaiJinXunBaoModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
		}
		public override void SetData()
		{
		    detailConfig = GetDetailConfig();
			SetBaiJinXunBaoData(detailConfig);

		}
		public void SetBaiJinXunBaoData(string json)
		{

			JsonData jsonData = JsonMapper.ToObject (json);
			picUrl = (jsonData["picUrl"]).ToString ();

		}

}
}
