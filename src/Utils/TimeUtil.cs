/*
 * Converts between the current time and Unix seconds. GetNowTimeStamp reads the UTC clock, and
 * TimeStamp2DateTime turns the seconds back into the device's local time.
 */
using System;

namespace Utils
{
    public static class TimeUtil
    {
        // Unix seconds.
        public static long GetNowTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static DateTime TimeStamp2DateTime(long timeStamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timeStamp).LocalDateTime;
        }
    }
}
