namespace Demo.Lib
{
    /// <summary>
    /// The web-service pages the client opens or fetches by number (WebViewConfig.getUrl(int)).
    /// </summary>
    public static class MyWebView
    {
        public enum Type
        {
            getCode = 1,        // bind phone: send the code, replies {ret,msg}
            submitCode = 2,     // bind phone: submit the code, replies {ret,msg}
            activityBoard = 3,  // activity notice list, replies {ret,list:[{title,content,picUrl}]}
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
