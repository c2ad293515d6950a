namespace SdkConnect
{
    /// <summary>
    /// What SdkLogin.needSdkLogin answers: whether the channel signs in through its SDK.
    /// Constants, as the guest window switches on the int.
    /// </summary>
    public static class LoginType
    {
        public const int noNeedSdkLogin = 0;    // the game's own account / guest login
        public const int needSdkLogin = 1;      // the channel SDK's login
    }
}
