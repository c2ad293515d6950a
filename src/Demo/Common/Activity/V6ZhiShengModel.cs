/*
 * Activity model whose only data is a picture URL, read with LitJson from the detail config.
 */
using Demo.Common.View;

using LitJson;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Activity
{
    /// <summary>
    /// V6 直升机活动
    /// </summary>
    public class V6ZhiShengModel : ActivityBaseModel
    {
        const ActivitiesType type = ActivitiesType.v6ZhiSheng;

        public string picUrl;

        public V6ZhiShengModel()
        {

        }

        public static V6ZhiShengModel GetOne(int id)
        {
            return (V6ZhiShengModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            this.SetV6ZhiShengData(detailConfig);
        }

        public void SetV6ZhiShengData(string json)
        {
            JsonData jd = JsonMapper.ToObject(json);
            // The config must be a JSON object carrying a picUrl entry. Its value is kept as text
            // for the view to load.
            picUrl = jd["picUrl"].ToString();
        }
    }
}
