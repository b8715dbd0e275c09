/*
 * Carries the source and target page indexes of a wizard page change; both are plain settable ints
 * with no range check, so any value is stored as given.
 */
using System;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
    /// <remarks />
    public class PageChangeEventArgs : EventArgs
    {
        /// <remarks />
        private int m_FromPage;
        /// <remarks />
        private int m_ToPage;

        /// <remarks />
        public int FromPage
        {
            get { return m_FromPage; }
            set { m_FromPage = value; }
        }

        /// <remarks />
        public int ToPage
        {
            get { return m_ToPage; }
            set { m_ToPage = value; }
        }
    }
}
