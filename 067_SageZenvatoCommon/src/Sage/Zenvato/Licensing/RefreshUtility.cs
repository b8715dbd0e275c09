using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Sage.Zenvato.Licensing
{
    public static class RefreshUtility
    {
        // maintain a reasonable min / max for the time between refresh calls
        private const int REFRESH_DELAY_MINIMUM = 5;
        private const int REFRESH_DELAY_MAXIMUM = 15 * 60; // 15 minutes
        
        // The amount of time to keep refresh history. ATS refresh calls have a data offset of 2 hours,
        // so do not track a window smaller than 2 hours which is equal to 7200 seconds.
        private const int REFRESH_OFFSET_DATA_WINDOW        = 2 * 3600;

        // We want to delay for a reasonable period of time when the number of refreshes per window
        // exceeds this allowance
        private const int REFRESH_ALLOWANCE = 2;
        
        /// <summary>
        /// Compute an earliest time that the next refresh attempt should occur.
        /// This time will delay the next refresh to prevent unnecessary ATS calls.  It tracks the number
        /// of refresh attempts in a time window and as that count increases, the time of the next refresh
        /// is delayed.
        /// </summary>
        /// <param name="mostRecentRefresh"></param>
        /// <param name="s_RefreshHistory"></param>
        /// <param name="customRefreshMaxDelayInSeconds"></param>
        /// <returns></returns>
        public static DateTime ComputeEarliestTimeOfNextRefresh(DateTime mostRecentRefresh, ref Queue<DateTime> s_RefreshHistory, int customRefreshMaxDelayInSeconds = 0)
        {
            int refreshDelayMaximum = REFRESH_DELAY_MAXIMUM; 
            int refreshOffsetDataWindow = REFRESH_OFFSET_DATA_WINDOW;
            if(customRefreshMaxDelayInSeconds != 0)
            {
                refreshDelayMaximum = customRefreshMaxDelayInSeconds;
                // A custom maximum also widens the history window to eight times that maximum. For
                // example, 60 seconds gives a 480 second window in place of the 2 hour default.
                refreshOffsetDataWindow = 8 * refreshDelayMaximum;
            }

			// add the refresh time to the history
            if (false == s_RefreshHistory.Contains(mostRecentRefresh))
			{
				// A refresh time already in the queue is not counted twice, so repeated calls with
				// the same time do not grow the back-off.
				s_RefreshHistory.Enqueue(mostRecentRefresh);
			}

			// compute the time window to review
			DateTime startOfReviewWindow = mostRecentRefresh.Subtract(new TimeSpan(0,0,refreshOffsetDataWindow ));

			// remove old values outside the window
			while (s_RefreshHistory.Peek() < startOfReviewWindow)
			{
				// Entries older than the review window are dropped from the front, which relies on
				// the queue being in time order. If every entry were older, the queue would empty
				// and Peek would throw.
				s_RefreshHistory.Dequeue();
			}

			// exponential backoff strategy
			double delay = Math.Exp(Math.Max(s_RefreshHistory.Count - REFRESH_ALLOWANCE, 0));

			// clamp the range
            delay = Math.Max(delay, (int) REFRESH_DELAY_MINIMUM);
            // The delay is e raised to the number of refreshes beyond the allowance of 2, then
            // clamped to 5 seconds through the maximum. For example, 3 refreshes give e^1 ≈ 2.7,
            // which is raised to 5; 5 refreshes give e^3 ≈ 20; 9 refreshes give e^7 ≈ 1097, which
            // is cut to 900.
            delay = Math.Min(delay, (int) refreshDelayMaximum);

			DateTime earliestNextRefresh = mostRecentRefresh.AddSeconds(delay);

			return earliestNextRefresh;
        }
    } // class RefreshUtility
} // namespace Sage.Zenvato.Licensing
