namespace Demo.Lib
{
    /// <summary>
    /// The web-service pages the client opens or fetches by number (WebViewConfig.getUrl(int)).
    /// </summary>
    public static class MyWebView
    {
        public enum Type
        {
            getCode = 1,        // 绑定手机: 发送验证码, 回 {ret,msg}
            submitCode = 2,     // 绑定手机: 提交验证码, 回 {ret,msg}
            activityBoard = 3,  // 活动公告列表, 回 {ret,list:[{title,content,picUrl}]}
        }

        public static string GetPath(Type type)
        {
            switch (type)
            {
                case Type.getCode:
                    return "home/bindphone/getcode";
                case Type.submitCode:
                    return "home/bindphone/submitcode";
                case Type.activityBoard:
                    return "home/news/activities";
            }
            return string.Empty;
        }
    }
}
