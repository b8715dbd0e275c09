/*
 * Describes a wizard button press: the button, current page and its index are fixed at
 * construction, while handlers can write back a NextIndex, a ReturnIndex and a NavigateManually
 * flag for the caller to read.
 */
using System;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
    /// <remarks />
    public class WizardButtonEventArgs : EventArgs
    {
        /// <remarks />
        private WizardButton m_Button;
        /// <remarks />
        private WizardPage m_CurrentPage;
        /// <remarks />
        private int m_CurrentIndex;
        /// <remarks />
        private int m_NextIndex;
        /// <remarks />
        private bool m_NavigateManually;
        /// <remarks />
        private int m_ReturnIndex = -1;

        /// <remarks />
        public WizardButtonEventArgs(WizardButton button, int currentIndex, WizardPage currentPage)
        {
            m_Button = button;
            m_CurrentIndex = currentIndex;
            m_CurrentPage = currentPage;
        }

        /// <remarks />
        public WizardButton Button
        {
            get { return m_Button; }
        }

        /// <remarks />
        public WizardPage CurrentPage
        {
            get { return m_CurrentPage; }
        }

        /// <remarks />
        public int CurrentIndex
        {
            get { return m_CurrentIndex; }
        }

        /// <remarks />
        public int NextIndex
        {
            // Not set by the constructor, so it reads 0 until a handler assigns it.
            get { return m_NextIndex; }
            set { m_NextIndex = value; }
        }

        /// <remarks />
        public int ReturnIndex
        {
            // Starts at -1 from its field initializer and stays there unless a handler sets it.
            get { return m_ReturnIndex; }
            set { m_ReturnIndex = value; }
        }

        /// <remarks />
        public bool NavigateManually
        {
            // False by default; only a setter call turns it on.
            get { return m_NavigateManually; }
            set { m_NavigateManually = value; }
        }
    }
}
