using System;
using System.Data;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for DatabaseContextDLO.
	/// </summary>
    public class DatabaseContextDLO
    {
		//timeout value in seconds for the global clock cache
        #region Constants
        
        private const uint SERVER_CLOCK_CACHE_EXPIRATION = 600;

        #endregion
        
        #region Private Variables

		/// <summary>
		/// MinValue makes the first read always refresh the cache.
		/// </summary>
		static private DateTime     m_lastGlobalCacheRefresh     = DateTime.MinValue;        //time at which the global clock cache was last refreshed
		/// <summary>
		/// The server local time read at the last refresh is stored as a point in time, not as an
		/// offset.
		/// </summary>
		static private DateTime     m_lastGlobalServerLocalTime  = DateTime.MaxValue;        //server local time read from the global database at the last refresh

        #endregion

		/// <summary>
		/// c'tor
		/// </summary>
        public DatabaseContextDLO()
        {
		} // END CONSTRUCTOR

        #region Class Methods
        /// <summary>
        /// Get the server's local datetime from NOW()
        /// with the passed in connection object.
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <returns></returns>
        public static DateTime GetServerLocalDateTime(DbOperationContext dbOperation)
        {
            DateTime localDT = new DateTime();
			System.Data.IDbCommand command = dbOperation.CreateCommand();
			command.CommandType = CommandType.Text;
            command.CommandText = String.Format("SELECT NOW()");
            localDT = (DateTime)command.ExecuteScalar();
            return localDT;
        }


        /// <summary>
        /// Get the server's UTC datetime from CURRENT_TIMESTAMP() with
        /// the passed in connection object.
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <returns></returns>
        public static DateTime GetServerUTCDateTime(DbOperationContext dbOperation)
        {
            DateTime utcDT = new DateTime();
			System.Data.IDbCommand command = dbOperation.CreateCommand();
			command.CommandType = CommandType.Text;
            command.CommandText = String.Format("SELECT CURRENT_TIMESTAMP()");
            utcDT = (DateTime)command.ExecuteScalar();
            return utcDT;
        }

        /// <summary>
        /// Get both the server's Local and UTC datetimes
        /// with the passed in connection object.
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="UTC"></param>
        /// <param name="Local"></param>
        public static void GetServerDateTimes(DbOperationContext dbOperation,
            ref DateTime UTC, ref DateTime Local)
        {
            using (IDbCommand currentCmd = dbOperation.CreateCommand())
            {
                currentCmd.CommandType = CommandType.Text;
                currentCmd.CommandText = String.Format("SELECT CURRENT_TIMESTAMP() as UTC, NOW() as Local");

                using (IDataReader reader = currentCmd.ExecuteReader())
                {
                    // If no row comes back, UTC and Local keep the values the caller passed in.
                    if (reader.Read())
                    {
                        UTC     = reader.GetDateTime(0);
                        Local   = reader.GetDateTime(1);
                    }
                }
            }
        }

        /// <summary>
        /// Private helper, this gets the current time from the global database per
        /// the server, and caches the value. 
        /// 
        /// Note that multiple threads don't share time synchronization, so you can't assume that
        /// the times between threads are going to be the same.
        /// </summary>
        private static bool UpdateGlobalServerClockCache()
        {
            bool refreshed = false;

            //check to see if we should refresh:
            //  1) if the last refresh time is greater than the current time (could happen if the user changes their clock)
            //  2) if the last refresh time is older than our threshold (SERVER_CLOCK_CACHE_EXPIRATION)
            if( m_lastGlobalCacheRefresh > DateTime.Now ||
                m_lastGlobalCacheRefresh < DateTime.Now.AddSeconds( - SERVER_CLOCK_CACHE_EXPIRATION )
                )
            {
                // Always reads from the "GLOBAL" parameter set, whatever connection the caller is
                // using.
                using( DbOperationContext operationContext = DbManager.Instance.GetOperationContext(true, "GLOBAL") )
                {
                    m_lastGlobalServerLocalTime = DatabaseContextDLO.GetServerLocalDateTime(operationContext);
                    m_lastGlobalCacheRefresh    = DateTime.Now;
                }
                refreshed = true;
            }

            return refreshed;
        }

        /// <summary>
        /// This gets the global server time (per the global database), and extrapolates
        /// it based on the difference between the time it was cached, and the time it was read.
        /// This is good if the user can change their PC clock frequently, and you still need
        /// a reasonable estimate for the server's time.
        /// </summary>
        public static DateTime GlobalServerLocalDateTimeExtrapolated
        {
            get
            {
                DateTime rc;

                // Example: the cache held a server time of 10:00:00 and 120 local seconds have
                // passed since then, so 10:02:00 is returned. At most 600 seconds of local clock
                // drift builds up before the cache is read again.
                if( UpdateGlobalServerClockCache() )        //if we just cached (or recached) our global clock time
                {
                    rc = m_lastGlobalServerLocalTime;       //return it
                } 
                else
                {
                    // we cached it recently, so take the server local time at the time we cached, PLUS
                    // the difference between our cache time and the current time.
                    rc = m_lastGlobalServerLocalTime.Add( DateTime.Now - m_lastGlobalCacheRefresh );
                }

                return rc;
            } // END PROPERTY
        } // END STATIC PROPERTY

        /// <summary>
        /// shared synchronization function: this is the function that should be used
        /// for synchronizing timer services (from any source).
        /// usage notes: pass in the start time, and the number of seconds of your window
        /// e.g. seconds exploration/grooming windows are generally 10 sec long
        /// </summary>
        /// <param name="testTime"></param>
        /// <param name="windowStartTime"></param>
        /// <param name="windowSizeSeconds"></param>
        /// <returns></returns>
        public static bool TimeWindowHitTest(DateTime testTime, DateTime windowStartTime, uint windowSizeSeconds)
        {
            bool rc = false;

            // Guard against AddSeconds overflowing: a start time less than windowSizeSeconds
            // before DateTime.MaxValue returns false instead of throwing.
            TimeSpan maximumWindowSize = (DateTime.MaxValue - windowStartTime);

            if (maximumWindowSize.TotalSeconds >= windowSizeSeconds)
            {
                // Both ends are inclusive. Example: start 12:00:00 with 10 seconds hits for
                // 12:00:00 through 12:00:10.
                rc = (testTime >= windowStartTime) && (testTime <= (windowStartTime.AddSeconds(windowSizeSeconds)));
            }

            return rc;
        } // END FUNCTION
	} // END CLASS
    #endregion
} // END NAMESPACE DATAACCESS
