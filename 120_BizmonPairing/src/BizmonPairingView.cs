using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;

using Sage.BusinessMonitor.Shared;
using Sage.BusinessMonitor.Shared.Logging;
using Sage.BusinessMonitor.UI.Properties;
using System.Drawing;

namespace Sage.Zenvato.UI.AccountantsBusinessMonitor.BizmonPairing
{
    public partial class BizmonPairingView : Form
    {
        string pageToLoad;
        Timer m_pageHasntChangedTimer;
        IBusinessMonitorPairing m_pairingController;
        private CompanyUniquenessValidator UniquenessValidator { get; set; }

        /// <summary>
        /// Sets the pairing controller to be used by the UI.  The UI uses this controller
        /// to handle all pairing and token management tasks.
        /// </summary>
        public IBusinessMonitorPairing PairingController
        {
            get
            {
                return m_pairingController;
            }
            set
            {
                m_pairingController = value;
                //We also use the pairing controller to access our database.
                UniquenessValidator = new CompanyUniquenessValidator(PairingController);
            }
        }

        #region Constructors, Dispose
        public BizmonPairingView()
        {
            InitializeComponent();

            // The window icon is built from a bitmap resource through GetHicon.
            Bitmap img = Resources.BIZ_MON_ICONS_16;
            this.Icon = Icon.FromHandle(img.GetHicon());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialization
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            BusinessMonitorTraceSource.Instance.TraceDebug("BizmonPairingView Opened");

            // Check for copy/moved companies and delete token if is a moved company.
            if (!UniquenessValidator.validateCompanyUniqueness())
            {
                BusinessMonitorTraceSource.Instance.TraceInfo("Company was moved/copied, enforcing uniqueness by deleting token.");
                // This assumes a stored token exists whenever the uniqueness check fails.
                string tokenValue = TokenHelper.GetToken(PairingController).Token;
                Token token = new Token();
                token.Initialize(tokenValue);
                Token.UnpairClientToken(token);

            }

            if (PairingController.IsAdmin)
            {
                //if admin, check pairing status and load appropriate page.
                if (PairingController.IsPaired)
                {
                    pageToLoad = PairingController.GetPage(PageID.Admin_Paired);
                    System.Diagnostics.Debug.WriteLine("Admin is Paired ");
                }
                else
                {
                    pageToLoad = PairingController.GetPage(PageID.Admin_NotPaired);
                    System.Diagnostics.Debug.WriteLine("Admin is Not Paired ");
                }
            }
            else
            {
                //If not admin, just disply didn't have permission page.
                pageToLoad = PairingController.GetPage(PageID.NotAdmin);
            }

            //display page
            LoadPage(pageToLoad);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("BizmonPairingView Closing");
            base.OnClosing(e);
            if (!e.Cancel)
                BeginInvoke(new MethodInvoker(Dispose));

        }
        #endregion

        #region Page Load Events


        /// <summary>
        /// Restarting a single shared timer on every completion event debounces them: ConnectEvents
        /// runs only after 200 ms with no further event and the document Complete. If a new event
        /// arrives within 200 ms, the old timer is disposed and the wait starts over.
        /// </summary>
        private void webBrowserControl_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Some pages fire the completed event more than once, especially when
            // iframes are used.  This resolves it by checking if the page has
            // finished loading.
            if (m_pageHasntChangedTimer != null)
                m_pageHasntChangedTimer.Dispose();
            m_pageHasntChangedTimer = new Timer();
            m_pageHasntChangedTimer.Tick += delegate
                {
                    //ReadyState will be complete is the page has finished loading completely
                    // and no events have been fired in 200ms.
                    if (webBrowserControl.ReadyState == WebBrowserReadyState.Complete)
                    {
                        // The timer is disposed before wiring events so Tick cannot fire again and
                        // attach duplicate onclick handlers to the same page.
                        m_pageHasntChangedTimer.Dispose();
                        ConnectEvents();
                    }
                };
            m_pageHasntChangedTimer.Interval = 200;
            m_pageHasntChangedTimer.Start();
        }

        private void LoadPage(string pageToLoad)
        {
            BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Loading Page: {0}", pageToLoad));
            this.webBrowserControl.Navigate(pageToLoad);
            // Each call adds another handler to DocumentCompleted, so after N page loads one
            // completion runs the handler N times. The timer reset in the handler absorbs this,
            // but ConnectEvents may still run more than once per page.
            this.webBrowserControl.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowserControl_DocumentCompleted);
        }
        #endregion

        #region Connect UI To Event Handlers
        /// <summary>
        /// Searches the current page for elements ids and attaches event handlers
        /// that call the corresponding methods.
        /// </summary>
        protected void ConnectEvents()
        {
            // Only elements with the ids below get handlers. Renaming an id in the HTML pages
            // silently disconnects its button.
            HtmlElementCollection elements = this.webBrowserControl.Document.All;
            foreach (HtmlElement el in elements)
            {
                string id = el.GetAttribute("id");
                if (id != System.String.Empty)
                {
                    switch (id)
                    {
                        case "submitToken":
                            el.AttachEventHandler("onclick", delegate { OnSubmitTokenClicked(el, EventArgs.Empty); });
                            break;
                        case "cancelButton":
                            el.AttachEventHandler("onclick", delegate { OnCancelClicked(el, EventArgs.Empty); });
                            break;
                        case "closeButton":
                            el.AttachEventHandler("onclick", delegate { OnCancelClicked(el, EventArgs.Empty); });
                            break;
                        case "disconnectButton":
                            el.AttachEventHandler("onclick", delegate { OnDisconnectClicked(el, EventArgs.Empty); });
                            break;
                        case "stayConnected":
                            el.AttachEventHandler("onclick", delegate { OnStayClicked(el, EventArgs.Empty); });
                            break;
                        case "termsConditions":
                            el.AttachEventHandler("onclick", delegate { OnTermsClicked(el, EventArgs.Empty); });
                            break;
                        case "backHome":
                            el.AttachEventHandler("onclick", delegate { OnHomeClicked(el, EventArgs.Empty); });
                            break;
                    }
                }

                
            }
        }
        #endregion

        #region Event Handlers

        protected void OnSubmitTokenClicked(object sender, EventArgs e)
        {
            //Retrieve token value from HTML page
            string tokenValue = this.webBrowserControl.Document.GetElementById("invite_token").GetAttribute("value").Trim();

            //Check admin pairing status to determine what to do next.
            if (PairingController.IsPaired)
            {
                //if already paired, go to the "already paired" page and don't do anything.  Basically just tell the user to use the menu item to
                //re-paired.
                LoadPage(PairingController.GetPage(PageID.SubmitToken_Admin_Paired));
            }
            else
            {
                //There are a couple options here,
                //If the user enters an empty token, treat it like a typing mistake and ask them to re-enter a token.
                if (tokenValue.Length > Token.MaxTokenLength || tokenValue.Length < 1)
                {
                    LoadPage(PairingController.GetPage(PageID.SubmitToken_Admin_NotPaired));
                }
                else
                {
                    LoadPage(PairingController.GetPage(PageID.SubmitToken_Working));

                    //We submit the token to webservice here.
                    try
                    {
                        // Exceptions from this call are mostly handled inside it; this catch only
                        // covers failures from its own error handling, such as LoadPage or unpair
                        // throwing.
                        AsynchronousInviteCodeHandling(tokenValue);
                    }
                    catch (Exception ex)
                    {
                        BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Asynchronous call exception: {0}", ex.Message));
                        LoadPage(PairingController.GetPage(PageID.SubmitToken_Admin_NotPaired));
                    }
                }
            }
        }

        /// <summary>
        /// Despite the name, this runs synchronously on the UI thread, so the Working page only
        /// shows if navigation paints before the web call blocks. Every path ends in LoadPage, so
        /// the window never stays on the Working page after this returns.
        /// </summary>
        protected void AsynchronousInviteCodeHandling(string tokenValue)
        {
            Token token = null;
            // The token stays null if the request itself throws, so UnpairClientToken below may
            // receive null.
            try
            {
                //login using token (or invite code, the UI does not need to know the difference)
                token = BizMonAPI.RequestTokenForInviteCode(tokenValue);

                //token successfully obtained, save it, then load success page
                if (SaveToken(token))
                    LoadPage(PairingController.GetPage(PageID.SubmitToken_Admin_Paired));
                else
                    LoadPage(PairingController.GetPage(PageID.SubmitToken_Admin_NotPaired));
            }
            catch (WebException ex)
            {
                // There has been an error, we need to remove this client from the device/database before error. Prevents orphan tokens.
                Token.UnpairClientToken(token);
                
                // A WebException may carry no response (DNS failure, timeout), so the status check
                // is null-guarded and the message text is checked as a fallback.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // Forbidden means the invite code was rejected, so the user goes back to the entry
                // page to retype it instead of seeing the generic error page.
                if ((response != null && response.StatusCode == HttpStatusCode.Forbidden) || ex.Message.Contains("Forbidden"))
                {
                    LoadPage(PairingController.GetPage(PageID.SubmitToken_Admin_NotPaired));
                }
                else
                {
                    BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Web Exception: {0}", ex.Message));
                    LoadPage(PairingController.GetPage(PageID.SubmitToken_Error));
                }
            }
            catch (Exception ex)
            {
                BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Exception: {0}", ex.Message));

                // There has been an error, we need to remove this client from the device/database before error. Prevents orphan tokens.
                Token.UnpairClientToken(token);
                LoadPage(PairingController.GetPage(PageID.SubmitToken_Error));
            }
        }

        protected void AsynchronousServerDisconnectHandling()
        {
            //Ok we should be paired,  try to unpair and delete the stored token.
            //We have to call Unpair before deleting, because the token needs to be passed in the web request header

            //Get token
            string tokenValue = TokenHelper.GetToken(PairingController).Token;
            // The token is deleted locally before the unpair call, so even if the web request
            // fails the stored token is already gone and the next open shows the not-paired state.
            Token token = new Token();
            token.Initialize(tokenValue);
            DeleteToken(token);

            try
            {
                // Unpair still receives the in-memory token even though the stored copy was
                // deleted above, since the token is sent in the request header.
                BizMonAPI.unpair(token);
                //Webservice connection successful, show success page.
                LoadPage(PairingController.GetPage(PageID.DisconnectServer_Success));
            }
            catch (WebException ex)
            {
                // This case occurs if the user's client is already unpaired, but still has
                // the token in the database. Prevents user from being permanently stuck.
                Token.UnpairClientToken(token);
                
                // Forbidden here is treated as success: the server no longer knows this client, so
                // the local disconnect already completed is the desired end state.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if ((response != null && response.StatusCode == HttpStatusCode.Forbidden) || ex.Message.Contains("Forbidden"))
                {
                    LoadPage(PairingController.GetPage(PageID.DisconnectServer_Success));
                }
                else
                {
                    LoadPage(PairingController.GetPage(PageID.DisconnectServer_Error));
                    BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Web Exception: {0}", ex.Message));
                }


            }
            catch (Exception ex)
            {
                BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Exception: {0}", ex.Message));

                // There has been an error, we need to remove this client from the device/database before error.. 
                Token.UnpairClientToken(token);
                //Not able to sucessfully make web call, display error page.
                LoadPage(PairingController.GetPage(PageID.DisconnectServer_Error));
            }
        }

        protected void OnCancelClicked(object sender, EventArgs e)
        {
            //Close pairing window
            this.Close();
        }

        protected void OnDisconnectClicked(object sender, EventArgs e)
        {
            //Load Working Page
            LoadPage(PairingController.GetPage(PageID.SubmitToken_Working));

            //XML Web Service Call  - The LoadPage command will display success/error page based on XMLWebService return.
            try
            {
                // The disconnect handler catches its own exceptions, so this catch returns the
                // user to the not-paired page only when that handling itself throws.
                AsynchronousServerDisconnectHandling();
            }
            catch (Exception ex)
            {
                BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Asynchronous call exception: {0}", ex.Message));
                LoadPage(PairingController.GetPage(PageID.SubmitToken_Admin_NotPaired));
            }
        }

        protected void OnStayClicked(object sender, EventArgs e)
        {
            //they've decided to stay connected, just close window.
            this.Close();
        }

        protected void OnTermsClicked(object sender, EventArgs e)
        {
            //move to terms page
            LoadPage(PairingController.GetPage(PageID.TermsConditions));
        }

        protected void OnHomeClicked(object sender, EventArgs e)
        {
            //return to home page.
            LoadPage(PairingController.GetPage(PageID.Admin_NotPaired));
        }
        #endregion


        #region Token Management
        /// <summary>
        /// Uniqueness data is written before the token. If token saving fails, the uniqueness data
        /// stays stored and the method returns false.
        /// </summary>
        private bool SaveToken(Token token)
        {
            //Save before paring so clients with data-redirection don't call offline.
            BusinessMonitorTraceSource.Instance.TraceDebug("Saving uniqueness data to database.");
            PairingController.SaveUniquenessData(UniquenessValidator.getUniquenessSerialization());

            bool retVal = PairingController.SaveToken(token);
            BusinessMonitorTraceSource.Instance.TraceDebug(String.Format("Saved token: {0}", retVal.ToString()));
            return retVal;
        }

        private bool DeleteToken(Token token)
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Deleting token.");
            return PairingController.DeleteToken(token);
        }
        #endregion

    }
}
