using System;
using System.Collections.Generic;

namespace Sage.BusinessMonitor.Shared
{

    
    /// <summary>
    /// This is filled from the service's JSON date query; asof stays a raw string and is not
    /// parsed.
    /// </summary>
    public class DateQueryResult
    {
        public DateTime last_upload { get; set; }
        public String asof { get; set; }
        public String upload_started_via { get; set; }
        public Boolean using_sched_dates { get; set; }
        public List<DateRange> dates { get; set; }

        /// <summary>
        /// Only the first range is read, so this throws when dates is null or empty.
        /// </summary>
        public DateTime start_date
        {
            get { return dates[0].start; }
        }

        public DateTime end_date
        {
            get { return dates[0].end; }
        }

        public static DateQueryResult fromJson(string json)
        {
            return JsonSerialization.Deserialize<DateQueryResult>(json);
        }

        /// <summary>
        /// Converts a list of DateRange objects to an equivalent
        /// List of KeyValuePairs which is the format used to customize
        /// an Analysis Request as a parameter of RequestAnalysis.
        /// </summary>
        /// <returns>List&lt;KeyValuePair[]<string, DateTime>>Returns a List of KeyValuePair arrays to match the API for RequestAnalysis</returns>
        public List<KeyValuePair<string, DateTime>[]> ConvertToList()
        {
            var returnValue = new List<KeyValuePair<string, DateTime>[]>();

            foreach (var date_range in dates)
            {
                returnValue.Add(date_range.ConvertToKeyValuePair());
            }

            return returnValue;
        }
    }

    public class DateRange
    {
        public DateTime start { get; set; }
        public DateTime end { get; set; }

        /// <summary>
        /// Simple conversion from a DateRange to a KeyValuePair List
        /// with specific "start" and "end" key names
        /// </summary>
        /// <returns>Simple KeyValuePair array with keys "start" \ "end" and the respective date values</returns>
        public KeyValuePair<string, DateTime>[] ConvertToKeyValuePair()
        {
            return new KeyValuePair<string, DateTime>[]{new KeyValuePair<string, DateTime>("start", this.start),
                                                    new KeyValuePair<string, DateTime>("end", this.end)};
        }
    }    
}
