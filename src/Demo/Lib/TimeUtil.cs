using System;

namespace Demo.Lib
{
    /// <summary>
    /// Unix time stamps (seconds) and countdown texts.
    /// </summary>
    public class TimeUtil
    {
        /// <summary>
        /// Now as a Unix time stamp (Demo.Helper.GetTimeStamp).
        /// </summary>
        public static long GetTimeStamp()
        {
            return Demo.Helper.GetTimeStamp();
        }

        public static long GetTimeStampByDateTime(DateTime time)
        {
            return Convert.ToInt64((time.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds);
        }

        /// <summary>
        /// A Unix time stamp as local time (Demo.Helper.GetTimeByStamp).
        /// </summary>
        public static DateTime Timestamp2Datetime(long timeStamp)
        {
            return Demo.Helper.GetTimeByStamp(timeStamp);
        }

        /// <summary>
        /// "mm:ss", or "hh:mm:ss" from one hour on.
        /// </summary>
        public static string seconds2FormatStr(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            long h = seconds / 3600;
            long m = seconds % 3600 / 60;
            long s = seconds % 60;
            if (h > 0)
            {
                return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
            }
            return string.Format("{0:D2}:{1:D2}", m, s);
        }

        /// <summary>
        /// Always "hh:mm:ss".
        /// </summary>
        public static string seconds2FormatStr2(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }
    }
}
