using Newtonsoft.Json;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Sage.Zenvato.UI.Controls
{
    public class ZenvatoWebViewBrowser :
        Sage.ConnectedServicesHub.Control.WinForm.IBrowser,
        Sage.BankingCloud.Common.UI.IBrowser,
        Sage.QUATATRA.Notifications.Client.Common.IBrowser
    {
        protected object m_responseCallback;
        private readonly string m_userDataFolder;
        private readonly bool m_shouldDeleteAllCookiesOnInitialization;

        /// <summary>
        /// Event triggered when a web page attempts to navigate to a new url.
        /// </summary>
        /// <param name="url">Url of the location the browser is attempting to navigate to.</param>
        /// <returns>True if navigation should be canceled.</returns>
        public event Func<Uri, bool> NavigationStarting;

        /// <summary>
        /// Event that fires when the Web Browser is ready.
        /// </summary>
        public event EventHandler WebBrowserReady;

        [XmlIgnore]
        public BasicActionStatus Initialized { get; protected set; }

        #region Character Traits

        public event EventHandler<EventArgs> NavigationCompleted;
        public event System.EventHandler<object> HistoryChanged;
        public event System.EventHandler<object> DocumentTitleChanged;
        public event EventHandler<EventArgs> DOMContentLoaded;

        public event Action<string> NavigationError;

        #endregion

        // Cached Diagnostic Mode value to prevent repeated registry checks
        private static bool? ms_cachedDiagMode = null;
        public const string DIAGMODE_REGVALUE_NAME = "HtmlModDiag";

        /// <summary>
        /// Constructor.
        /// </summary>
        public ZenvatoWebViewBrowser() : this(ZenvatoPaths.UserDataPath, true)
        {
        }

        // If the flavor's external browsers should open in a new window or be opened with default application (defaults to true) 
        public bool LaunchNewExternalBrowserWindow { get; set; } = true;

        private bool AllowNavigation { get; set; } = true;

        /// <summary>
        /// Constructor.
        /// Accepts a user data folder where browser instances should initialize files into.
        /// </summary>
        /// <param name="userDataFolder">The user data folder, or default if it doesn't exist.</param>
        /// <param name="shouldDeleteAllCookiesOnInitialization">Whether to delete all cookies on browser initialization.</param>
        public ZenvatoWebViewBrowser(string userDataFolder, bool shouldDeleteAllCookiesOnInitialization)
        {
            var userDataFolderIsValid = !string.IsNullOrWhiteSpace(userDataFolder);
            if (!userDataFolderIsValid)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.FatalError,
                    "ZenvatoWebViewBrowser received an invalid user data folder; the shared profile will be used.");
            }

            // A null, empty or whitespace-only folder is replaced by ZenvatoPaths.UserDataPath,
            // the same folder the parameterless constructor uses.
            m_userDataFolder = userDataFolderIsValid ? userDataFolder : ZenvatoPaths.UserDataPath;
            // An invalid folder falls back to the shared profile, and cookie deletion is then
            // forced on whatever the caller asked, so data left by other users of that profile is
            // cleared at start-up.
            m_shouldDeleteAllCookiesOnInitialization = userDataFolderIsValid ? shouldDeleteAllCookiesOnInitialization : true;
            // The WebView2 control is created at once but has no CoreWebView2 until
            // InitializeWebBrowser finishes, so members that reach CoreWebView2 must tolerate null
            // until WebBrowserReady fires.
            WebBrowserControl = new WebView2();
        }

        #region Public properties

        public bool DiagnosticsEnabled { get; set; } = false;

        /// <summary>
        /// Document title.
        /// </summary>
        public string DocumentTitle
        {
            get
            {
                string documentTitle = string.Empty;
                if (WebBrowserControl != null && WebBrowserControl.CoreWebView2 != null)
                    documentTitle = WebBrowserControl.CoreWebView2.DocumentTitle;

                return documentTitle;
            }
        }

        /// <summary>
        /// Get browser control.
        /// </summary>
        public Control BrowserControl
        {
            get
            {
                Control browserControl = null;
                if (WebBrowserControl != null)
                {
                    browserControl = this.WebBrowserControl;
                }
                else
                {
                    browserControl = this.FailureControl;
                }
                return browserControl;
            }
        }

        /// <summary>
        /// Web browser can navigate back.
        /// </summary>
        public bool CanGoBack
        {
            get { return WebBrowserControl?.CanGoBack ?? false; }
        }

        /// <summary>
        /// Web browser can navigate forward.
        /// </summary>
        public bool CanGoForward
        {
            get { return WebBrowserControl?.CanGoForward ?? false; }
        }

        /// <summary>
        /// Current Url.
        /// </summary>
        public Uri CurrentUrl
        {
            // This throws NullReferenceException after Shutdown or after a failed initialization
            // has replaced the control.
            get { return WebBrowserControl.Source; }
        }

        #endregion

        #region Implement IBrowser

        /// <summary>
        /// Initialize the browser to host the web page at the given location.
        /// This is an Async operation that enables the browser control. This
        /// will fire a WebBrowserReady event when the operation is complete.
        /// </summary>
        /// <param name="url">Location of the web page to host.</param>
        public void Initialize(Uri url)
        {
            InitializeWebBrowser();
        }

        /// <summary>
        /// Initialize the browser to host the web page at the given location.
        /// This is an Async operation that enables the browser control. This
        /// will fire a WebBrowserReady event when the operation is complete.
        /// </summary>
        /// <param name="url">Location of the web page to host.</param>
        public Task InitializeAsync(Uri url)
        {
            return this.InitializeWebBrowser();
        }

        /// <summary>
        /// Web Browser cleanup.
        /// </summary>
        public void Shutdown()
        {
            // remove the browser control
            WebBrowserControl?.Parent?.Controls?.Remove(WebBrowserControl);

            if (WebBrowserControl != null && !WebBrowserControl.IsDisposed)
            {
                try
                {
                    // Handlers are only detached while CoreWebView2 exists; an exception here is
                    // swallowed so Dispose still runs.
                    if (WebBrowserControl.CoreWebView2 != null)
                    {
                        WebBrowserControl.Stop();
                        if (m_responseCallback != null)
                        {
                            // The host object is only removed when a callback is set, matching the
                            // condition under which it was added.
                            WebBrowserControl.CoreWebView2.RemoveHostObjectFromScript(ScriptObjectName);
                        }

                        WebBrowserControl.PreviewKeyDown -= WebBrowserControl_PreviewKeyDown;
                        WebBrowserControl.NavigationStarting -= WebBrowserControl_Navigating;
                        WebBrowserControl.NavigationCompleted -= WebBrowserControl_NavigationCompleted;

                        WebBrowserControl.CoreWebView2.HistoryChanged -= WebBrowserControl_HistoryChanged;
                        WebBrowserControl.CoreWebView2.DocumentTitleChanged -= WebBrowserControl_DocumentTitleChanged;
                        WebBrowserControl.CoreWebView2.NewWindowRequested -= CoreWebView2_NewWindowRequested;
                    }
                }
                catch (Exception) { }

                this.WebBrowserControl.Dispose();
            }
            // After Shutdown the instance has no control; NavigateTo, GoBack and similar calls do
            // nothing, while CurrentUrl throws.
            this.WebBrowserControl = null;
        }

        /// <summary>
        /// Reset any data handlers which may be using HtmlMod pages.
        /// Use when switching companies within a single instance of PTW.
        /// </summary>
        public void ResetPageEvents()
        {
            // WebBrowserReady, DOMContentLoaded and NavigationError are not cleared here and keep
            // their subscribers.
            NavigationStarting = null;
            HistoryChanged = null;
            DocumentTitleChanged = null;
            NavigationCompleted = null;
        }

        /// <summary>
        /// Navigate to a page defined by the Url.
        /// </summary>
        /// <param name="url">Url of the page to navigate to.</param>
        public void NavigateTo(Uri url)
        {
            if (WebBrowserControl != null)
            {
                WebBrowserControl.Source = url;
            }
        }

        /// <summary>
        /// Navigates the browser to the specified url with the given data and headers, as a POST-type request.
        /// </summary>
        /// <param name="url">Url of the page to navigate to.</param>
        /// <param name="postData"></param>
        /// <param name="headers"></param>
        public void NavigateWithPost(string url, Stream postData, string headers)
        {
            if (WebBrowserControl?.CoreWebView2 != null)
            {
                var request = WebBrowserControl.CoreWebView2.Environment.CreateWebResourceRequest(url, "POST", postData, headers);
                WebBrowserControl.CoreWebView2.NavigateWithWebResourceRequest(request);
            }
        }

        /// <summary>
        /// Stop the pending navigation.
        /// </summary>
        public void Stop()
        {
            this.WebBrowserControl?.Stop();

            // Check if the control is not visible
            if (WebBrowserControl != null && !WebBrowserControl.Visible)
            {
                // Suspend the webview
                WebBrowserControl?.CoreWebView2?.TrySuspendAsync();
            }
        }

        /// <summary>
        /// Reload the current page.
        /// </summary>
        public void Reload()
        {
            //navigates to current page and reloads
            try
            {
                WebBrowserControl?.Reload();
            }
            catch(InvalidOperationException ex)
            {
                // WebView2 has a race condition on reload. It's asyncronous, so if the owning form is closed mid-reload the method will fail due to no form.
                // There's no way to check so we must catch the exception.
            }
        }

        /// <summary>
        /// Navigate back to the previous page.
        /// </summary>
        public void GoBack()
        {
            WebBrowserControl?.GoBack();
        }

        /// <summary>
        /// Navigate forward to the next page.
        /// </summary>
        public void GoForward()
        {
            WebBrowserControl?.GoForward();
        }

        /// <summary>
        /// Print the current page.
        /// </summary>
        public async void Print()
        {
            // When WebBrowserControl or its CoreWebView2 is null, nothing is printed.
            if (WebBrowserControl?.CoreWebView2 != null)
                await WebBrowserControl.CoreWebView2.ExecuteScriptAsync("window.print();");
        }

        public void SetupJScriptObject(object responseCallback)
        {
            m_responseCallback = responseCallback;
        }

        public void DeleteAllCookies()
        {
            try
            {
                WebBrowserControl?.CoreWebView2?.CookieManager?.DeleteAllCookies();
            }
            catch (Exception exc)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.FatalError,
                    nameof(ZenvatoWebViewBrowser) + " failed to delete all cookies: {0}", exc.ToString());
            }
        }

        public async Task DeleteAllCookiesExceptAsync(ISet<string> approvedCookieNames, ISet<string> approvedDomains)
        {
            var cookieManager = WebBrowserControl?.CoreWebView2?.CookieManager;
            if (!(cookieManager is null))
            {
                // CoreWebView doesn't support custom rule exceptions, so clear all cookies except approved ones.
                var allCookies = await cookieManager.GetCookiesAsync(null);
                // If either approved set is null, every cookie is deleted.
                foreach (var cookie in allCookies.Where(cookie => !ShouldRetainCookie(cookie, approvedCookieNames, approvedDomains)))
                {
                    cookieManager.DeleteCookie(cookie);
                }
            }
        }

        /// <summary>
        /// Runs the javascript in the context of the current loaded page's document, returning the innerText from that script.
        /// </summary>
        public async Task<string> DocumentInnerText()
        {
            string result = string.Empty;
            if (WebBrowserControl != null)
            {
                result = await this.WebBrowserControl.ExecuteScriptAsync("document.body.innerText");
            }
            return result;
        }

        /// <summary>
        /// Runs the javascript in the context of the current loaded page's document, returning the response.
        /// </summary>
        public async Task<string> ExecuteScriptAsync(string script, object[] parameters)
        {
            // Builds "name(arg1, arg2);". For script "f" with parameters {1, "a"} the result is
            // f(1, "a");. A null array gives f();.
            string javaScript = script + "(";

            if (parameters != null)
            {
                for (int i = 0; i < parameters.Length; ++i)
                {
                    // Serialize parameters so javascript receives them as literals.
                    javaScript += JsonConvert.SerializeObject(parameters[i]);

                    // If there is another argument, add a comma to seperate them
                    if (i < parameters.Length - 1)
                    {
                        javaScript += ", ";
                    }
                }
            }
            javaScript += ");";

            // When WebBrowserControl is null, awaiting the null task throws
            // NullReferenceException.
            return await this.WebBrowserControl?.ExecuteScriptAsync(javaScript);
        }

        /// <summary>
        /// Runs the javascript in the context of the current loaded page's document, responding with return value.
        /// </summary>
        public async void ExecuteAndHandleScript(string javaScript, Action<string> scriptCompletedHandler)
        {
            try
            {
                if (this.WebBrowserControl != null)
                {
                    string result = await this.WebBrowserControl.ExecuteScriptAsync(javaScript);

                    scriptCompletedHandler?.Invoke(result);
                }
            }
            catch (Exception e)
            {
                string errorString = "ZenvatoWebViewBrowser.ExecuteAndHandleScript: Unexpected ERROR executing javascript " +
                    javaScript + ":\n\n" + e.ToString();

                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.FatalError, errorString);
            }
        }

        /// <summary>
        /// Returns the status of the setting for displaying the default HTML "Webpage Not Available" error response when server errors occur.
        /// </summary>
        /// <returns></returns>
        public bool DefaultErrorPageEnabled()
        {
            // Reports true before initialization, which is the WebView2 default for the built-in
            // error page.
            return WebBrowserControl?.CoreWebView2?.Settings.IsBuiltInErrorPageEnabled ?? true;
        }

        /// <summary>
        /// Compares the given error string against an error sent when experiencing the given status.
        /// </summary>
        /// <param name="error">The error in question.</param>
        /// <param name="status">The status to find the related error.</param>
        public bool DoesErrorCorrespondToStatus(string error, HttpStatusCode status)
        {
            bool doErrorStringMatch = false;
            switch(status)
            {
                // A status of 0 stands for no HTTP response, matched to a cancelled or aborted
                // connection.
                case 0:
                    // The error string is compared with the WebErrorStatus enum name, which
                    // NavigationCompleted sends through NavigationError, ignoring case.
                    doErrorStringMatch = string.Equals(error, CoreWebView2WebErrorStatus.OperationCanceled.ToString(), StringComparison.OrdinalIgnoreCase) ||
                                         string.Equals(error, CoreWebView2WebErrorStatus.ConnectionAborted.ToString(), StringComparison.OrdinalIgnoreCase);
                    break;
                case HttpStatusCode.InternalServerError:
                    doErrorStringMatch = string.Equals(error, CoreWebView2WebErrorStatus.UnexpectedError.ToString(), StringComparison.OrdinalIgnoreCase);
                    break;
                case HttpStatusCode.NotFound:
                    doErrorStringMatch = string.Equals(error, CoreWebView2WebErrorStatus.ErrorHttpInvalidServerResponse.ToString(), StringComparison.OrdinalIgnoreCase);
                    break;
            }
            return doErrorStringMatch;
        }

        /// <summary>
        /// Returns whether the diagnostic mode reg key is set.
        /// </summary>
        public static bool IsDiagnosticMode
        {
            get
            {
                // The value is cached for the process lifetime on first read; registry changes
                // after that are not seen until restart.
                if (!ms_cachedDiagMode.HasValue)
                {
                    // Set to false before the read so any failure, including a missing key making
                    // sub null, leaves diagnostics off.
                    ms_cachedDiagMode = false;
                    // Read the registry only once
                    try
                    {
                        string base_key_str = FlavorManager.GetProductRegKey() + @"Options";
                        using (var sub = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(base_key_str))
                        {
                            int iDiagMode = 0;
                            // A value stored as a non-integer type makes the cast throw, which
                            // also leaves diagnostics off.
                            iDiagMode = (int)sub.GetValue(ZenvatoWebViewBrowser.DIAGMODE_REGVALUE_NAME, iDiagMode);
                            ms_cachedDiagMode = Convert.ToBoolean(iDiagMode);
                            sub.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failure to read the reg key just means no diagnostics are available, and there isn't
                        // much the user can do anyway.
                    }
                }
                return ms_cachedDiagMode.Value;
            }
        }

        #endregion

        /// <summary>
        /// The WebView2 control used for browsering throughout the app. Nullable because if the control cannot initialize we won't have a valid value and so will have to use the failure control instead.
        /// </summary>
        protected WebView2 WebBrowserControl { get; set; }
        protected Label FailureControl { get; set; }


        /// <summary>
        /// Initialize the browser to host the web page at the given location.
        /// </summary>
        protected async Task InitializeWebBrowser()
        {
            // Only the first call does any work; later calls while InProgress or Completed return
            // a finished task without waiting, so callers that need the control ready should use
            // WebBrowserReady.
            if (Initialized == BasicActionStatus.None)
            {
                Initialized = BasicActionStatus.InProgress;

                // Ascertain diagmode status
                DiagnosticsEnabled = IsDiagnosticMode;

                // The handler is attached before EnsureCoreWebView2Async so the completion event
                // cannot be missed; it applies settings, hooks events and fires WebBrowserReady.
                WebBrowserControl.CoreWebView2InitializationCompleted += m_webBrowser_CoreWebView2Ready;
                // CreationProperties has to be set before EnsureCoreWebView2Async, since the user
                // data folder is fixed when the core is created.
                WebBrowserControl.CreationProperties = new CoreWebView2CreationProperties()
                {
                    UserDataFolder = m_userDataFolder
                };

                try
                {
                    await WebBrowserControl.EnsureCoreWebView2Async(null);
                }
                catch (WebView2RuntimeNotFoundException ex)
                {
                    // The active window, when there is one, becomes the owner of the warning
                    // dialog; a zero handle means no owner.
                    IntPtr parentForm = Win32.GetActiveWindow();

                    NativeWindowWrapper parentFormWrapper = null;
                    if (parentForm != (IntPtr)0)
                    {
                        parentFormWrapper = new NativeWindowWrapper(parentForm);
                    }

                    using (ZenvatoMessageBoxWithLink messageBoxWithLink = new ZenvatoMessageBoxWithLink())
                    {
                        string linkURI = ResourceManager.Instance.GetString("ZenvatoWebViewBrowser.RuntimeMissing.Url");
                        string warningMessageString = ResourceManager.Instance.GetString("ZenvatoWebViewBrowser.RuntimeMissing.Text") + "\n\n";
                        string linkString = ResourceManager.Instance.GetString("ZenvatoWebViewBrowser.RuntimeMissing.Link");
                        var dialogResult = messageBoxWithLink.Show(parentFormWrapper, ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
                            warningMessageString, linkString, string.Empty, linkURI, MessageBoxIcon.Exclamation, MessageBoxButtons.OK, 0, false);

                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.FatalError, ex.ToString());

                        // The failure label shows the warning text, link text and raw link
                        // address, because a plain label cannot hold a clickable link.
                        this.SetupFailureControl(warningMessageString + linkString + "\n" + linkURI);
                        // Initialized stays InProgress if SetupFailureControl bails early, but
                        // SetupFailureControl itself sets it to Completed and still fires
                        // WebBrowserReady, so subscribers wake up on failure as well.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    string unknownErrorMessage = ResourceManager.Instance.GetString("ZenvatoWebViewBrowser.UnexpectedError");
                    ZenvatoMessageBox.Show(null, 0, unknownErrorMessage);
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.FatalError, ex.ToString());

                    this.SetupFailureControl(unknownErrorMessage);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs once CoreWebView2 is created; if creation failed CoreWebView2 is null and nothing
        /// is hooked, Initialized is not set here and WebBrowserReady does not fire from this path.
        /// </summary>
        private void m_webBrowser_CoreWebView2Ready(object sender, EventArgs e)
        {
            if (WebBrowserControl.CoreWebView2 != null)
            {
                // The host object is only exposed if SetupJScriptObject was called before
                // initialization completed; a callback set later is never added to script.
                if (m_responseCallback != null)
                {
                    WebBrowserControl.CoreWebView2.AddHostObjectToScript(this.ScriptObjectName, m_responseCallback);
                    // Pages written against window.external reach the callback through the
                    // synchronous host object proxy under the ScriptObjectName name.
                    WebBrowserControl.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync($"window.external = window.chrome.webview.hostObjects.sync.{this.ScriptObjectName};");
                }

                // Both of these booleans must be true for script errors to appear. Enabled context menus must be on for opening developer tools in the webview.
                WebBrowserControl.CoreWebView2.Settings.AreDefaultContextMenusEnabled = this.DiagnosticsEnabled;
                WebBrowserControl.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = this.DiagnosticsEnabled;

                // Disable browser keyboard shortcuts
                WebBrowserControl.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;

                // Hide the status bar that pops out in the bottom left
                WebBrowserControl.CoreWebView2.Settings.IsStatusBarEnabled = false;

                // Assign event handlers
                WebBrowserControl.PreviewKeyDown += WebBrowserControl_PreviewKeyDown;
                WebBrowserControl.NavigationStarting += WebBrowserControl_Navigating;
                WebBrowserControl.NavigationCompleted += WebBrowserControl_NavigationCompleted;

                WebBrowserControl.CoreWebView2.HistoryChanged += WebBrowserControl_HistoryChanged;
                WebBrowserControl.CoreWebView2.DocumentTitleChanged += WebBrowserControl_DocumentTitleChanged;
                WebBrowserControl.CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;
                WebBrowserControl.CoreWebView2.DOMContentLoaded += CoreWebView2_DOMContentLoaded;

                // Cookies are cleared after the handlers are hooked but before Initialized becomes
                // Completed and WebBrowserReady fires, so subscribers start with an empty cookie
                // store.
                if (m_shouldDeleteAllCookiesOnInitialization)
                {
                    DeleteAllCookies();
                }

                Initialized = BasicActionStatus.Completed;

                // Fire the event to let anybody who cares know
                EventArgs controlReady = new EventArgs();

                this.WebBrowserReady?.Invoke(this, controlReady);
            }
        }

        private void WebBrowserControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            //disable navigation when back-arrow key pressed, otherwise it will navigate backwards
            if (e.KeyCode == Keys.Back)
            {
                AllowNavigation = false;
            }
        }

        /// <summary>
        /// A Backspace press arms AllowNavigation = false; the next navigation resets the flag and
        /// is cancelled only when it goes back or forward, so Backspace does not navigate back.
        /// </summary>
        private void WebBrowserControl_Navigating(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            if (!AllowNavigation)
            {
                AllowNavigation = true;
                if (e.NavigationKind == CoreWebView2NavigationKind.BackOrForward)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // new Uri throws for a relative or malformed address in e.Uri, and that exception
            // escapes this event handler.
            Uri uri = new Uri(e.Uri);
            // Give subscriber a chance to cancel this navigation
            e.Cancel = NavigationStarting?.Invoke(uri) ?? false;
        }

        private void WebBrowserControl_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                this.NavigationError?.Invoke(e.WebErrorStatus.ToString());
            }
            else
            {
                // Re-fire the notification as our own event
                EventArgs navigationEventArgs = new EventArgs();
                NavigationCompleted?.Invoke(this, navigationEventArgs);
            }
        }

        private void WebBrowserControl_HistoryChanged(object sender, object e)
        {
            HistoryChanged?.Invoke(this, e);
        }

        private void WebBrowserControl_DocumentTitleChanged(object sender, object e)
        {
            DocumentTitleChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Opens the requested URI in the default browser when external browser windows are enabled.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // With LaunchNewExternalBrowserWindow on, the page never gets a popup window; the
            // address goes to the system default browser, and only while the control exists and is
            // visible.
            if (this.LaunchNewExternalBrowserWindow)
            {
                // Make sure the component is still here and visible.
                if (this.WebBrowserControl != null && this.WebBrowserControl.Visible)
                {
                    Sage.Zenvato.Common.WebUtility.LaunchURL(e.Uri.ToString());
                }

                // This event is over and should now be cancelled so a new window for this URL doesn't open.
                e.Handled = true;
            }
            else
            {
                // Leaving Handled false lets WebView2 open its own new window for the request.
                e.Handled = false;
            }
        }

        private void CoreWebView2_DOMContentLoaded(object sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
            this.DOMContentLoaded?.Invoke(this, e);
        }

        /// <summary>
        /// A cookie is kept only when both its name and its domain, with leading dots trimmed, are
        /// in the approved sets; a null set, null cookie, or empty name or domain means it is
        /// deleted. For example a ".example.com" cookie matches the domain "example.com".
        /// </summary>
        private static bool ShouldRetainCookie(CoreWebView2Cookie cookie, ISet<string> approvedCookieNames, ISet<string> approvedDomains)
        {
            // Remove any leading '.' character. These leading characters can convert this to a wildcard, or they can be semantic.
            // Either way, removing them simplifies the ISet's hash comparison.
            // Just in case the CoreWebView2 behavior of setting a null domain to the String.Empty is the observed behavior, an Empty string also removes this leading chacter.
            // See https://learn.microsoft.com/en-us/microsoft-edge/webview2/reference/win32/icorewebview2cookiemanager for various function details
            var domain = cookie?.Domain?.TrimStart('.');

            return
                !(cookie is null) &&
                !(approvedCookieNames is null) &&
                !(approvedDomains is null) &&
                !String.IsNullOrEmpty(cookie.Name) && !String.IsNullOrEmpty(domain) &&
                approvedCookieNames.Contains(cookie.Name) && approvedDomains.Contains(domain);
        }

        /// <summary>
        /// Swaps the label in place of the browser control in the same parent, copying size, dock
        /// and location so the layout does not shift.
        /// </summary>
        protected void SetupFailureControl(string errorString)
        {            
            var parent = this.WebBrowserControl?.Parent;

            // Runs only once and only while a browser control exists; a second call just re-fires
            // WebBrowserReady.
            if (this.FailureControl == null && this.WebBrowserControl != null)
            {
                this.FailureControl = new Label();
                // UseMnemonic is off so an '&' in the error text is shown as written rather than
                // taken as an access key.
                this.FailureControl.UseMnemonic = false;
                this.FailureControl.Text = errorString;
                this.FailureControl.Font = MetroResources.BOLD_FONT;

                if (parent != null)
                {
                    parent.SuspendLayout();

                    parent.Controls.Remove(this.WebBrowserControl);
                    parent.Controls.Add(this.FailureControl);

                    parent.ResumeLayout(false);
                    parent.PerformLayout();
                }

                this.FailureControl.Size = this.WebBrowserControl.Size;
                this.FailureControl.Dock = this.WebBrowserControl.Dock;
                this.FailureControl.Location = this.WebBrowserControl.Location;

                // Clearing the reference makes BrowserControl return the label from now on, and
                // the null-checking members become no-ops.
                this.WebBrowserControl = null;

            }

            this.Initialized = BasicActionStatus.Completed;

            EventArgs controlReady = new EventArgs();

            this.WebBrowserReady?.Invoke(this, controlReady);
        }

        protected virtual string ScriptObjectName
        {
            get { return "sageJSwv"; }
        }
    }
}
