using Demo.Common.Model;
using Demo.Common.Controller;

namespace Demo.Lib
{
    /// <summary>
    /// Builds the addresses of the web-service pages (pay pages, SMS code for phone binding,
    /// activity board) on Define.WebService. Every address carries the user id, the channel and
    /// the session so the page can tell who asks; callers append further "&amp;key=value" pairs.
    /// </summary>
    public class WebViewConfig
    {
        /// <summary>
        /// path is relative to the web service, for example "api/alipay/url/123/".
        /// </summary>
        public static string getUrl(string path)
        {
            string url = Define.WebService.TrimEnd('/') + "/" + path.TrimStart('/');
            return url + (url.Contains("?") ? "&" : "?") + commonQuery();
        }

        /// <summary>
        /// type is a MyWebView.Type value.
        /// </summary>
        public static string getUrl(int type)
        {
            return getUrl(MyWebView.GetPath((MyWebView.Type)type));
        }

        static string commonQuery()
        {
            uint userId = UserInfo.Role != null ? UserInfo.Role.Id : 0;
            return "userId=" + userId
                + "&cpsId=" + SdkConnect.SdkOthers.getCpsID()
                + "&session=" + Handle_CMD_USER_SESSION_REP.UserSession.session;
        }
    }
}
