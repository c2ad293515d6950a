using DevelopEngine;

namespace Demo.Common.Network
{
    /// <summary>
    /// Seven-day first-recharge offer data, filled by Handle_CMD_FIRSTCHARGE_7DAYS_USERINFO_REP;
    /// the hall shows the button while isShowIcon and counts remainSecTime down (-1 or 0 = over).
    /// </summary>
    public class FirstCharge7DayData : MonoSingleton<FirstCharge7DayData>
    {
        public bool isShowIcon;
        public long remainSecTime;
        public string reward = string.Empty;
    }
}
