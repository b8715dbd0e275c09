using System;

namespace Sage.Zenvato.Common
{
    public class TimeUtility
    {
        /// <summary>
        /// Analog of the native function use to convert time_t value into date value
        /// </summary>
        /// <param name="time_t"></param>
        /// <returns></returns>
        static public DateTime time32_t2DateTime(UInt32 time_t)
        {
            // Seconds since 1970-01-01 UTC, returned with Kind Utc; for example, 86400 gives
            // 1970-01-02.
            return ms_time_t_InitVal.AddSeconds(time_t);
        }
        /// <summary>
        /// Reverse to the previos function - returns time_t value based on DateTime value 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        static public UInt32 DateTime2time32_t(DateTime dt)
        {
            // dt is subtracted as given, without converting its Kind, so pass a UTC value.
            return (UInt32)(dt - ms_time_t_InitVal).TotalSeconds;
        }
        static readonly DateTime ms_time_t_InitVal = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        readonly static DateTime s_minimum_utc = DateTime.MinValue;
        readonly static ulong s_septa_seconds_per_second = 10000000;

        public static ulong DateTimeToTimeStamp(DateTime dt)
        {
            // Whole seconds are taken before scaling to 100 ns units, so 1.9 s after MinValue
            // gives 10000000.
            return (ulong)(dt - s_minimum_utc).TotalSeconds * s_septa_seconds_per_second;
        }

        public static DateTime TimeStampToDateTime(ulong timestamp)
        {
            // Integer division drops any sub-second part; a round trip keeps whole seconds only.
            ulong seconds = timestamp / s_septa_seconds_per_second;
            return s_minimum_utc.AddSeconds(seconds);
        }
    }
}
