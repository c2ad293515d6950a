/// <summary>
/// Forwards login and payment success to the native calls "umengLogin" and "umengPay", but only
/// when getCpsID returns 146; each call logs regardless.
/// </summary>
public class UmengAndroidSDK
{
    public static bool isLoginSuccess = false;
    public static void NotifyLoginSucc()
    {
        UnityEngine.Debug.LogError("NotifyLoginSucc");
        if (SdkConnect.SdkOthers.getCpsID() == 146)
        {
            Demo.Lib.AndroidCallUtil.Call("umengLogin", Demo.Common.Model.UserInfo.Role.Id.ToString());
        }
    }

    public static void NotifyPaySucc(string totalPrice, string goodsName, string amount)
    {
        UnityEngine.Debug.LogError("NotifyPaySucc");
        if (SdkConnect.SdkOthers.getCpsID() == 146)
        {
            Demo.Lib.AndroidCallUtil.Call("umengPay", totalPrice, goodsName, amount);
        }
    }
}
