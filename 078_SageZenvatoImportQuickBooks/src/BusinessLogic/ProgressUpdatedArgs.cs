/*
 * Carries one progress report for an event: the source, a description of the current activity and
 * a percentage, all set once in the constructor and then exposed read-only.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    using System;
    public class ProgressUpdatedArgs : EventArgs
    {
        private string m_source;
        private string m_activity;
        private int m_progressPercent;

        public string Source
        {
            get
            {
                return m_source;
            }
        }

        public string Activity
        {
            get
            {
                return m_activity;
            }

        }

        public int progressPercent
        {
            get
            {
                return m_progressPercent;
            }
        }

        /// <summary>
        /// Stores the three values exactly as given. There is no range check, so a percentage below
        /// 0 or above 100 passes through unchanged.
        /// </summary>
        public ProgressUpdatedArgs(string source, string activity, int progressPercent)
        {
            m_source = source;
            m_activity = activity;
            m_progressPercent = progressPercent;
        }

    }
}
