/*
 * One activity's settings with start and end times and flags; config is kept as one string.
 */
using System;
using Demo.Common.Activity;

namespace Demo.Common.Activity
{
    public struct Activity_Daily_Config
    {
        public int id;
        public string festivalName;
        public string title;
        public string description;
        public DateTime startTime;
        public DateTime endTime;
        /// <summary>
        /// Plain int; values 0 through 19 match ActivitiesType members.
        /// </summary>
        public int activityType;
        public string config;
        public bool isEnabled;
        public bool dayReset;
        public int hotType;
        public int sort;
        public bool isEnableCps;
    }
}
