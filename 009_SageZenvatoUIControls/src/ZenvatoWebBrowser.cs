/*
 * A web browser that disables its container control while its first document loads. A 150 ms timer
 * re-enables the container after loading completes, then clears the first-document flag. After
 * each completed document it hooks document clicks and raises OnLinkClicked when the active
 * element is a link. Reload sets the flag again, so the next load locks the container once more.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System;
    using System.Windows.Forms;

    public class ZenvatoWebBrowser : WebBrowser
    {
        #region Members

        private Timer m_timerToDelayTheCalling;
        private Control m_browserContainer;

        #endregion

        #region Properties

        /// <summary>
        /// Falls back to Parent on first read and caches the result, so moving the control to
        /// another parent later does not update it. If Parent is null, nothing is cached and the
        /// next read tries again.
        /// </summary>
        public Control BrowserContainer
        {
            get
            {
                if (m_browserContainer == null)
                {
                    m_browserContainer = Parent;
                }
                return m_browserContainer;
            }
            set
            {
                m_browserContainer = value;
            }
        }

        // When set, the control ignores focus messages (WM_SETFOCUS).
        public bool IsFocusDisabled
        {
            get;
            set;
        }
        #endregion

        #region Constructor

        public ZenvatoWebBrowser()
        {
            InitializeComponent();
        }
        
        #endregion

        /// <summary>
        /// Stays true from construction, or from Reload, until the timer fires.
        /// </summary>
        private bool m_firstDocument = true;

        private void InitializeComponent()
        {
            m_timerToDelayTheCalling = new Timer();
            m_timerToDelayTheCalling.Interval = 150;
            m_timerToDelayTheCalling.Tick += new EventHandler(TimerToDelay_Tick);
        }

        /// <summary>
        /// Every navigation during the first-document phase disables the container again.
        /// </summary>
        protected override void OnNavigated(WebBrowserNavigatedEventArgs e)
        {
            base.OnNavigated(e);
            if (m_firstDocument)
            {
                BrowserContainerEnabled(false);
            }
        }

        /// <summary>
        /// Stop followed by Start restarts the countdown. If several DocumentCompleted events
        /// arrive, the container is re-enabled only 150 ms after the last one.
        /// </summary>
        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            base.OnDocumentCompleted(e);
            if (m_firstDocument) 
            {
                m_timerToDelayTheCalling.Stop();
                m_timerToDelayTheCalling.Start();
            }
            SetupClickHandler();
        }

        /// <summary>
        /// Returning without calling base drops the message entirely, so the browser never takes
        /// focus.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if(IsFocusDisabled && m.Msg == 0x0007)
            {
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Stopping the timer makes this run once per loading phase.
        /// </summary>
        private void TimerToDelay_Tick(object sender, EventArgs e)
        {
            BrowserContainerEnabled(true);
            m_timerToDelayTheCalling.Stop();
            m_firstDocument = false;
        }

        /// <summary>
        /// Throws if there is neither an assigned container nor a parent. Any failure when setting
        /// Enabled is replaced by a NotSupportedException, and the original exception is discarded.
        /// </summary>
        private void BrowserContainerEnabled(bool bEnabled)
        {
            if (BrowserContainer == null)
            {
                throw new ArgumentNullException("m_browserContainer", "The WebBrowser container control must not be null.");
            }
            try
            {
                BrowserContainer.Enabled = bEnabled;
            }
            catch
            {
                throw new NotSupportedException("The Enabled invoked property, is not supported on the WebBrowser control container");
            }
        }

        /// <summary>
        /// Removing the handler before adding it keeps repeated completions from attaching it
        /// twice. Removing a handler that is not attached does nothing.
        /// </summary>
        private void SetupClickHandler()
        {
            Document.Click -= new HtmlElementEventHandler(iEvent_onclick);
            Document.Click += new HtmlElementEventHandler(iEvent_onclick);
        }

        public event HtmlElementEventHandler OnLinkClicked;

        /// <summary>
        /// Does not navigate by itself. The caller's next navigation disables the container and
        /// starts the delay again.
        /// </summary>
        public void Reload()
        {
            this.m_firstDocument = true;
            AllowNavigation = true;
        }

        /// <summary>
        /// Checks the document's active element rather than the element in the event args, and
        /// compares tag names without regard to case. The original sender and args are passed on
        /// unchanged.
        /// </summary>
        private void iEvent_onclick(object sender, HtmlElementEventArgs e)
        {

            HtmlElement linkElement = (sender as HtmlDocument).ActiveElement;
            if (null != linkElement)
            {
                if ((0 == String.Compare(linkElement.TagName, "a", true)) ||
                     (0 == String.Compare(linkElement.TagName, "area", true)))
                {
                    if (null != OnLinkClicked)
                    {
                        OnLinkClicked(sender, e);
                    }
                }
            }

        }
    }
}
