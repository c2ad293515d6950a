using System.Collections.Generic;

namespace Demo.Common.Model
{
    /// <summary>
    /// Every player profile met so far, by user id (UserInfo.GetInstance).
    /// </summary>
    public static class UserInfoData
    {
        public static Dictionary<uint, UserInfo> UserMap = new Dictionary<uint, UserInfo>();
    }
}
