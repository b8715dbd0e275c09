using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

#pragma warning disable 0169, 0067, 0108, 169, 67, 108

namespace MelmeNex.Old.InProductGuide.Ui
{
	/// <summary>
	/// This form/window is the in-product or any other learning guide window/box form which can show
	/// a layout message (as rendered by the browser), and can
	/// collapse and expand.
	/// 
	/// It has the concept of two mutually exclusive states (of showing) its views/windows... those 
	/// being "ShowAsMessage" and "ShowAsButton".
	/// 
	/// This implementation does rely on native windows and native windows browser for displaying.
	/// </summary>
	
	public class IpaWindow : System.Windows.Forms.Form, IIpaWindowUi
	{
		public class WindowOpeningArgs
		{
			public WindowOpeningArgs()
			{}
			public bool annimatate = false;
		}
        #region Some instance members

        LGWindowScript _lgMsgWindowScript = new LGWindowScript();
		LGButtonWindowScript _lgButtonScript = new LGButtonWindowScript();
		/// <summary>
		/// Guards every swap of the toolstrip browsers and their settings. Callers only wait for it
		/// with a timeout, so a call made while it is held for too long does nothing.
		/// </summary>
		object _browserAccessLock = new object();
		
		delegate bool VoidFnReturningBool();
		delegate void VoidFnReturningVoid();		
		delegate void BoolFnReturningVoid(bool val);
		delegate bool BoolPropertyDelegate(bool value, bool setIt);
        delegate void CloseFromThreadFn();
        delegate void ExpandToostripFromThreadFn(Size newSize);
        delegate void SetButtonStateThreadInvoke();
        delegate void SetMsgWindowStateThreadInvoke();
        delegate void WindowResizeThreadInvoke(int newHeight);
        delegate void ShowMessageThreadFn(string pathfname, 
                                          int width, 
                                          int lowScreenResolutionThreshold, 
                                          int lowResWidth
                                          );
        /// <summary>
        /// passOn lets a handler say whether the message should reach the default window procedure.
        /// </summary>
        public delegate void SubClassWindowHandler(object src, ref Message m, ref bool passOn);

        /*Members used for specifying the border regions at the top and at the bottom of the message window.*/
        internal class IpaMessageBorderSettings
        {
            public string UrlPath
            {
                get;
                set;
            }
            public string LowResUrlPath
            {
                get;
                set;
            }
            public int 
                Height
            {
                get;
                set;
            }
        }
        /*These are the 2 border height settings for the top and bottom message windows that serve as borders
         * to the main "message-body" browser window.*/
        IpaMessageBorderSettings TopBorderSettings = new IpaMessageBorderSettings();
        IpaMessageBorderSettings BottomBorderSettings = new IpaMessageBorderSettings();

        /*These settings are set at the time that we change to displaying the show as message window... this way
         * if the settings change for the next page we show to the user, 
         * we can still adjust the top/bottom layout relative to the current window sizing we happen to
         * be displaying as.*/
        IpaMessageBorderSettings CurrentTopBorderSettings = new IpaMessageBorderSettings();
        IpaMessageBorderSettings CurrentBottomBorderSettings = new IpaMessageBorderSettings();

        /// <summary>
        /// Timeouts in milliseconds for acquiring _browserAccessLock. Closing waits longer than
        /// showing.
        /// </summary>
        const int
            SHOW_BROWSER_WAIT_LOCK = 3000,
            CLOSE_BROWSER_WAIT_LOCK = 5000;

        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

        #endregion

        #region win32 api imports

		[DllImport("user32.dll", EntryPoint = "AnimateWindow")]
		extern static bool AnimateWindow(IntPtr hWnd, uint playingTime, uint flags);
		#endregion
        #region Events

        public event LearningGuideChangedToMessageHandler ChangedToMessageEvent;
        public event LearningGuideChangedToButtonHandler ChangedToButtonEvent;
		
		#endregion EVENTS

        #region Properties
        LearningGuideShowingAsState _currentShowingAsState;
        ToolStrip toolStrip;
        private BrowserToolStripItem MsgTopToolStripItem
        {
            get;
            set;
        }
        private BrowserToolStripItem MsgBottomToolStripItem
        {
            get;
            set;
        }
        private BrowserToolStripItem MsgToolStripItem
        {
            get;
            set;
        }
        private BrowserToolStripItem ButtonToolStripItem
        {
            get;
            set;
        }
        /*When we show the message window we first have to adjust our width to the 
         * width that can display the window "as a message" instead of displaing it as a 
         * button. And if we happen to be displaying for a user on a low-resolution screen (a screen too small
         * to be wider than the "as a message" width) then we will shrink the size a little bit at the time of the 
         * show.*/
        int WidthWhenMsg
        {
            get;
            set;
        }
        int LowResWidthWhenMsg
        {
            get;
            set;
        }
        int WidthWhenButton
        {
            get;
            set;
        }
        int LowScreenResolutionThreshold
        {
            get;
            set;
        }
        string WindowMsgPath
        {
            get;
            set;
        }

        string WindowButtonPath
        {
            get;
            set;
        }

        string DefaultMsgPath
        {
            get;
            set;
        }

        bool WeAreClosed
        {
            get;
            set;
        }
        #endregion Properties
        /// <summary>
        /// To be used by abstract factory class which is not going to be in this assembly but elsewhere.
        /// </summary>
        /// <returns></returns>
        public static IIpaWindowUi GetIpaWindow()
        {
            return new IpaWindow();
        }

        public IpaWindow()
        {
 
            InitializeComponent();
            InitializeControls();
            InitializeLGWindow();
        }

        public Form TheWindow
        {
            get
            {
                return this;
            }
        }

        private void SetShowingAsState(LearningGuideShowingAsState state)
        {
            _currentShowingAsState = state;
        }
        public LearningGuideShowingAsState IsShowingAs()
        {
            return _currentShowingAsState;
        }
        
        /// <summary>
        /// The path is made absolute here because the button view later builds an absolute Uri from
        /// it.
        /// </summary>
        public void SetToShowAsButton(string pathFilename, int width)
        {
            WindowButtonPath = Path.GetFullPath(pathFilename);
            WidthWhenButton = width;
        }
        /// <summary>
        /// Stores the settings for the next message view without changing what is shown. A null or
        /// empty pathFilename keeps the previous message path. If the lock is not acquired within
        /// SHOW_BROWSER_WAIT_LOCK, every argument is silently dropped.
        /// </summary>
        public void SetToShowAsMessage(string pathFilename, 
                                       int width, 
                                       string topBorderPath, 
                                       int topBorderHeight, 
                                       string bottomBorderPath, 
                                       int bottomBorderHeight, 
                                       int lowScreenResolutionThreshold, 
                                       int lowResolutionWidth,
                                       string lowResTopBorderPath,
                                       string lowResbottomBorderPath
                                       )
        {

            if (Monitor.TryEnter(_browserAccessLock, SHOW_BROWSER_WAIT_LOCK))
            {
                try
                {
                    this.TopBorderSettings.UrlPath = topBorderPath;
                    this.TopBorderSettings.LowResUrlPath = lowResTopBorderPath;
                    this.TopBorderSettings.Height = topBorderHeight;

                    this.BottomBorderSettings.UrlPath = bottomBorderPath;
                    this.BottomBorderSettings.LowResUrlPath = lowResbottomBorderPath;
                    this.BottomBorderSettings.Height = bottomBorderHeight;

                    if (!string.IsNullOrEmpty(pathFilename))
                    {
                        WindowMsgPath = Path.GetFullPath(pathFilename);
                    }
                    
                    WidthWhenMsg = width;
                    LowScreenResolutionThreshold = lowScreenResolutionThreshold;
                    LowResWidthWhenMsg = lowResolutionWidth;
                }
                finally
                {
                    Monitor.Exit(_browserAccessLock);
                }

            }

        }
        /// <summary>
        /// Queues the switch onto the UI thread and returns at once. It does nothing before the
        /// handle exists or after the form has closed, because BeginInvoke needs a live handle.
        /// </summary>
        public void ShowWindowAsAButtonAsync()
        {
            if (!IsHandleCreated || WeAreClosed)
                return;
            BeginInvoke(new SetButtonStateThreadInvoke(ShowWindowAsAButtonExecptionWrapper));
        }
        /// <summary>
        /// Runs on the UI thread, where an exception escaping a BeginInvoke callback would reach
        /// the message loop, so all exceptions are swallowed.
        /// </summary>
        void ShowWindowAsAButtonExecptionWrapper()
        {
            try
            {
                 ShowWindowAsAButton();
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Switches to the button view, or refreshes its page if already shown. It does nothing
        /// when the button file is missing. ChangedToButtonEvent is raised only on a real change of
        /// view, and after the lock is released so handlers can call back in.
        /// </summary>
        public void ShowWindowAsAButton()
        {
            if (Monitor.TryEnter(_browserAccessLock, SHOW_BROWSER_WAIT_LOCK))
            {
                bool firstEntry = false;
                try
                {
                    // Checked again under the lock because the window may have closed between
                    // queuing and running.
                    if (!IsHandleCreated || WeAreClosed)
                        return;
                    
                    bool newPath;
                    string pathToUse = GetBrowserUrlForButton(out newPath);
                    bool currentlyAsButton = (IsShowingAs() == LearningGuideShowingAsState.Button);

                    if (!string.IsNullOrEmpty(pathToUse))
                    {
                        if(!currentlyAsButton)
                        {
                            // Remove tolerates items that are absent, so this works whatever
                            // subset of the message items is present.
                            if(toolStrip.Items.Count > 0)
                            {
                                toolStrip.Items.Remove(MsgTopToolStripItem);
                                toolStrip.Items.Remove(MsgToolStripItem);
                                toolStrip.Items.Remove(MsgBottomToolStripItem);
                            }
                        }

                        /*Set the window URL before we add it ... so the browser is getting set to this URL
                          *before the browser is added.*/
                        if(newPath)
                        {
                            ButtonToolStripItem.Browser.Url = new Uri(pathToUse, UriKind.Absolute);
                        }
                        if (!currentlyAsButton)
                        {
                            toolStrip.Items.Add(ButtonToolStripItem);
                        }

                        SetShowingAsState(LearningGuideShowingAsState.Button);
                        if(newPath || !currentlyAsButton)
                        {
                            // Width changes when the page or the view changes. Height is left for
                            // ResizeWindow.
                            Size = new Size(WidthWhenButton, this.Size.Height);
                        }
                        if(!currentlyAsButton)
                        {
                            firstEntry = true;
                        }

                    }
                }
                finally
                {
                    Monitor.Exit(_browserAccessLock);
                }

                // Raised outside the lock so handlers that switch views again do not block on it.
                if (firstEntry)
                {
                    OnChangedToButtonWindow();
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(Utilities.LogFile.RecordType.Error, string.Format("LG Window> ShowWindowAsAButton()> Failed to get lock on browser."));
            }
 
        }
        public void ShowWindowAsAMessageAsync()
        {
            if (!IsHandleCreated || WeAreClosed)
                return;
            BeginInvoke(new SetMsgWindowStateThreadInvoke(ShowWindowAsAMessageExecptionWrapper));
        }
        void ShowWindowAsAMessageExecptionWrapper()
        {
            try
            {
                ShowWindowAsAMessage();
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Message counterpart of ShowWindowAsAButton. Width 0 or no usable page leaves the current
        /// view as it is. Exceptions are logged here rather than swallowed.
        /// </summary>
        void ShowWindowAsAMessage()
        {
            if (Monitor.TryEnter(_browserAccessLock, SHOW_BROWSER_WAIT_LOCK))
            {
                bool firstEntry = false;
                try
                {
                    try
                    {
                        if (!IsHandleCreated || WeAreClosed)
                            return;
                    
                        // Computed before any item is removed, so a zero width returns without
                        // tearing down the button view.
                        int width = DetermineWidthFromScreenResolution(this.WidthWhenMsg, this.LowResWidthWhenMsg);
                        bool newPath;
                        string pathToUse = GetBrowserUrlForMsg(out newPath);

                        bool currentlyAsMsg = (IsShowingAs() == LearningGuideShowingAsState.Message);

                        if (width == 0 || string.IsNullOrEmpty(pathToUse))
                            return;

                        
                        if(!currentlyAsMsg)
                        {
                            //if currently as a button convert back to message *before* we change what we are showing
                            if (toolStrip.Items.Count > 0)
                            {
                                toolStrip.Items.Remove(ButtonToolStripItem);
                            }
                        }
                        /*Set the window URL before we add it ... so the browser is getting set to this URL
                         *before the browser is added.*/
                        if (newPath)
                        {
                            MsgToolStripItem.Browser.Url = new Uri(pathToUse, UriKind.Absolute);
                            // The border paths must be absolute URIs. A null or relative path
                            // throws here, after the button item has already been removed, and the
                            // exception is then logged by the catch below.
                            MsgTopToolStripItem.Browser.Url = new Uri(this.TopBorderSettings.UrlPath, UriKind.Absolute);
                            MsgBottomToolStripItem.Browser.Url = new Uri(this.BottomBorderSettings.UrlPath, UriKind.Absolute);
                        }

                        if (!currentlyAsMsg)
                        {
                            /*Do our best to prevent flashing effect when we change from displaying as button to  displaying as message 
                             *showing* by waiting until after we change the URL to add the browser (message) control to our 
                             *visible state.*/
                            toolStrip.Items.Add(MsgTopToolStripItem);
                            toolStrip.Items.Add(MsgToolStripItem);
                            toolStrip.Items.Add(MsgBottomToolStripItem);
                        }
                        SetShowingAsState(LearningGuideShowingAsState.Message);

                        /*If we are not showing as a message already OR if the URL's really changed ... 
                         * we want at that point to save the borders that were used for the layout, so that
                         * we know how to re-layout the borders (spacing) of the top and bottom 
                         * of the message window.*/
                        if (!currentlyAsMsg || newPath)
                        {
                            // Size is set after the state becomes Message, so the toolstrip
                            // SizeChanged relayout already uses these current border heights.
                            this.CurrentTopBorderSettings = new IpaMessageBorderSettings { UrlPath = this.TopBorderSettings.UrlPath, LowResUrlPath = this.TopBorderSettings.LowResUrlPath, Height = this.TopBorderSettings.Height };
                            this.CurrentBottomBorderSettings = new IpaMessageBorderSettings { UrlPath = this.BottomBorderSettings.UrlPath, LowResUrlPath = this.BottomBorderSettings.LowResUrlPath, Height = this.BottomBorderSettings.Height };
                            
                             Size = new Size(width, this.Size.Height);
                        }
                        if (!currentlyAsMsg)
                        {
                            firstEntry = true;
                        }
                    }
                    catch(Exception ex)
                    {
                        IPALogger.Instance.WriteEvent(Utilities.LogFile.RecordType.Error, string.Format("LG Window> ShowWindowAsAMessage()> Exception: " + ex.Message));
                    }
                }
                finally
                {
                    Monitor.Exit(_browserAccessLock);
                }

                if (firstEntry)
                {
                    OnChangedToMsgWindow();
                }
            }
            else
            {
                IPALogger.Instance.WriteEvent(Utilities.LogFile.RecordType.Error, string.Format("LG Window> ShowWindowAsAMessage()> Failed to get lock on browser."));
            }
        }

        /// <summary>
        /// Stacks the message view as top border, body, bottom border. The body gets the toolstrip
        /// height minus both border heights. Example: a 400px strip with 40px and 30px borders
        /// gives a 330px body starting at y=40. Button view uses the whole strip.
        /// </summary>
        private void AdjustToolstripControls()
        {
            if (IsShowingAs() == LearningGuideShowingAsState.Message)
            {
                // set the top border browser's size.
                int top = 0;
                Size budgetSize = toolStrip.Size;

                this.MsgTopToolStripItem.Size = new Size(toolStrip.Width, CurrentTopBorderSettings.Height);


                top = this.MsgTopToolStripItem.Browser.Bottom;
                budgetSize.Height = budgetSize.Height - this.MsgTopToolStripItem.Height;

                this.MsgBottomToolStripItem.Size = new Size(toolStrip.Width, CurrentBottomBorderSettings.Height);

                budgetSize.Height = budgetSize.Height - this.MsgBottomToolStripItem.Height;

                // message browser dynamically set size to "total minus the pixel size of the border windows."
                this.MsgBottomToolStripItem.Browser.Top = toolStrip.Height - this.MsgBottomToolStripItem.Height;
                MsgToolStripItem.Browser.Top = top;
                MsgToolStripItem.Browser.Size = budgetSize;        
            }
            else if (IsShowingAs() == LearningGuideShowingAsState.Button)
            {
                ButtonToolStripItem.Browser.Size = toolStrip.Size;
            }
        }

        /// <summary>
        /// Marshals to the UI thread synchronously. If the lock cannot be taken within
        /// CLOSE_BROWSER_WAIT_LOCK, the window stays open.
        /// </summary>
        public void CloseWindow()
        {
            if (InvokeRequired)
            {
                CloseFromThreadFn invoker = CloseWindow;
                Invoke(invoker);
                return;
            }
            if (Monitor.TryEnter(_browserAccessLock, CLOSE_BROWSER_WAIT_LOCK))
            {
                try
                {
                    if (!IsDisposed && IsHandleCreated)
                    {
                        Close();
                    }
                }
                finally
                {
                    Monitor.Exit(_browserAccessLock);
                }  
            }
   
        }

        /// <summary>
        /// The message width follows the current screen's low-resolution rule, so it can differ
        /// from the stored WidthWhenMsg.
        /// </summary>
        public int GetWidth()
        {
            int width = 0;
            if (IsShowingAs() == LearningGuideShowingAsState.Button)
            {
                width = WidthWhenButton;
            }
            else
            {
                width = DetermineWidthFromScreenResolution(this.WidthWhenMsg, this.LowResWidthWhenMsg);
            }

            return width;
        }


        /// <summary>
        /// Creates the window with the tool window extended style.
        /// </summary>
        /// <returns></returns>
        protected override CreateParams CreateParams
        {
            get
            {
                // A tool window stays out of the taskbar and the Alt+Tab list.
                const int WS_EX_TOOLWINDOW = 0x80;
                CreateParams p = base.CreateParams;
                p.ExStyle |= WS_EX_TOOLWINDOW;
                return p;
            }
        }


        protected override void WndProc(ref Message m)
        {
            const int WM_GETMINMAXINFO = 0x0024;

            switch (m.Msg)
            {               
                // Lowers the minimum track size to 1x1 so the borderless form can be sized below
                // the system minimum, for example in the button view.
                case WM_GETMINMAXINFO:
                    var mmi = (Common.Win32.MINMAXINFO)m.GetLParam(typeof(Common.Win32.MINMAXINFO));
                    mmi.ptMinTrackSize.x = 1;  // The minimum width.
                    mmi.ptMinTrackSize.y = 1;  // The minimum height.
                    Marshal.StructureToPtr(mmi, m.LParam, true);
                    break;                
                default:
                    break;
            }
            
            base.WndProc(ref m);
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This is a bitmask test, so any key combination whose bits include 0x73 is swallowed,
            // not only Alt+F4.
            int DISALLOW_F4_ALT = 0x73;
            if ((DISALLOW_F4_ALT & (int)keyData) == DISALLOW_F4_ALT)
                return true;
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }


        public bool IsVisible() 
        {
            return this.Visible;
        }

        public void SetVisible(bool visible)
        {
            if (InvokeRequired)
            {
                var invoker = new BoolFnReturningVoid(SetVisible);
                Invoke(invoker, visible);
                return;
            }
            this.Visible = visible;
        }

        protected void InitializeControls()
        {
            // toolStrip is added to components so it is disposed together with the form.
            this.components.Add(this.toolStrip);

            /*INSTANTIATE THE TOOLSTRIP BROWSER ITEM THAT IS THE MESSAGE WINDOW.*/
            this.MsgToolStripItem = new BrowserToolStripItem();
            this.MsgToolStripItem.Margin = new Padding(0,0,0,0);

            /*NO  Scrollbars*/
            this.MsgToolStripItem.Browser.ScrollBarsEnabled = false;
            this.MsgToolStripItem.Name = "MsgToolStripItem";
            this.MsgToolStripItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            /*TOP BORDER WINDOW*/
            this.MsgTopToolStripItem = new BrowserToolStripItem();
            this.MsgTopToolStripItem.Margin = new Padding(0, 0, 0, 0);

            /*NO  Scrollbars*/
            this.MsgTopToolStripItem.Browser.ScrollBarsEnabled = false;
            this.MsgTopToolStripItem.Name = "MsgTopToolStripItem";
            this.MsgTopToolStripItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;


            /*BOTTOM BORDER WINDOW*/
            this.MsgBottomToolStripItem = new BrowserToolStripItem();
            this.MsgBottomToolStripItem.Margin = new Padding(0, 0, 0, 0);

            /*NO  Scrollbars*/
            this.MsgBottomToolStripItem.Browser.ScrollBarsEnabled = false;
            this.MsgBottomToolStripItem.Name = "MsgBottomToolStripItem";
            this.MsgBottomToolStripItem.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            
            /*INSANTIATE THE TOOLSTRIP BROWSER ITEM THAT IS THE BUTTON WINDOW*/
            this.ButtonToolStripItem = new BrowserToolStripItem();
            this.ButtonToolStripItem.Margin = new Padding(0,0,0,0);

            /*NO  Scrollbars*/
            this.ButtonToolStripItem.Browser.ScrollBarsEnabled = false;
            this.ButtonToolStripItem.Name = "ButtonToolStripItem";

            /*SPECIFIC HANDLERS AND SCRIPTS THAT CAN EXTRACT INFO FROM THE WINDOW: 
                each of the two browsers gets its own "scripting interface" by which 
                the page that it is currently showing can give us information.*/
            MsgToolStripItem.Browser.ObjectForScripting = _lgMsgWindowScript;
            ButtonToolStripItem.Browser.ObjectForScripting = _lgButtonScript;

            /*SPECIFIC EVENT HANDLERS FOR THESE SPECIFIC METHODS.
                Also register for these two events separately ... we are the communication 
                hub for both page's javascript interface, so a click on either page
                converts the window between button and message.*/
            _lgMsgWindowScript.OnWindowObjectClicked += new LGWindowScript.ObjectClickedHandler(_lgMsgWindowScript_OnWindowObjectClicked);
            _lgButtonScript.OnWindowObjectClicked += new LGButtonWindowScript.ObjectClickedHandler(_lgButtonScript_OnWindowObjectClicked);

            /*REGISTER FOR SYSTEM DISPLAY SETTINGS EVENTS
                Just the one event, today ... when the display changes resolution
                we want to be notified so that we can decide whether
                to take on a lower resolution width of the message window.*/
            SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);

            /*SET THE BACKGROUND COLOR OF THE TOOLSTRIP TO THE TRANSPARENCY OF THE FORM*/
            this.toolStrip.BackColor = this.TransparencyKey;

        }

        protected void InitializeLGWindow()
        {
            // Creating the handle now lets the Async methods pass their IsHandleCreated check and
            // lets BeginInvoke work before the form is first shown.
            if(!IsHandleCreated)
            {
                // forces creating the window Handle in the current thread
                CreateControl();
            }

            this.Visible = false;
        }
 
        protected void AnnimateToVisible()
        {   
            if(this.Visible == false)
            {
                this.Visible = true;
            }
        }                   
 
        #region BROWSER

        protected string GetBrowserUrlForButton(out bool newPath)
        {
            newPath = false;
            string strPath = string.Empty;

            // Returns an empty string when the file does not exist. newPath is true only when the
            // browser has no URL yet or its URL path differs, ignoring case, so reloading the same
            // page is skipped.
            if (!string.IsNullOrEmpty(WindowButtonPath) && File.Exists(WindowButtonPath))
            {
                strPath = WindowButtonPath;
            }
            if (!string.IsNullOrEmpty(strPath))
            {
                if (this.ButtonToolStripItem.Browser.Url != null)
                {
                    Uri pathToExitstingUrl = new Uri(strPath);
                    if (Uri.Compare(this.ButtonToolStripItem.Browser.Url, pathToExitstingUrl, UriComponents.Path, UriFormat.UriEscaped, StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        newPath = true;
                    }
                }
                else
                {
                    newPath = true;
                }
            }
            return strPath;
        }

        protected string GetBrowserUrlForMsg(out bool newPath)
        {
            newPath = false;
            string strPath = string.Empty;

            // Falls back to DefaultMsgPath when the configured page is unset or missing. The
            // result is empty when neither file exists.
            if(string.IsNullOrEmpty(WindowMsgPath) || !File.Exists(WindowMsgPath))
            {
                if(!string.IsNullOrEmpty(DefaultMsgPath) && File.Exists(DefaultMsgPath))
                {
                    strPath = DefaultMsgPath;
                }
            }
            else if(File.Exists(WindowMsgPath))
            {
                strPath = WindowMsgPath;
            }

            if(!string.IsNullOrEmpty(strPath))
            {
                if (this.MsgToolStripItem.Browser.Url != null)
                {
                    Uri pathToExitstingUrl = new Uri(strPath, UriKind.Absolute);
                    if(Uri.Compare(this.MsgToolStripItem.Browser.Url, pathToExitstingUrl, UriComponents.Path, UriFormat.UriEscaped, StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        newPath = true;
                    }
                }
                else
                {
                    newPath = true;
                }
            }
            return strPath;
        }   

        #endregion

        /// <summary>
        /// Forces the width for the current view. Unlike GetWidth, the message branch uses
        /// WidthWhenMsg without the low-resolution adjustment.
        /// </summary>
        public void ResizeWindow(int newHeight)
        {
            if (InvokeRequired)
            {
                var invoker = new WindowResizeThreadInvoke(ResizeWindow);
                Invoke(invoker, newHeight);
                return;
            }

            if (IsShowingAs() == LearningGuideShowingAsState.Button)
            {
                Size = new Size(this.WidthWhenButton, newHeight);
            }
            else if (IsShowingAs() == LearningGuideShowingAsState.Message)
            {
                Size = new Size(this.WidthWhenMsg, newHeight);
            }
            else
            {
                Size = new System.Drawing.Size(this.Size.Width, newHeight);
            }
        }

        void DisplaySettingsChanged()
        {
            // if we are a message window we want to make sure we are still the correct width
            if (IsShowingAs() == LearningGuideShowingAsState.Message)
            {
                int newWidth = DetermineWidthFromScreenResolution(this.WidthWhenMsg, this.LowResWidthWhenMsg);

                if (newWidth != Size.Width)
                {
                    Size = new Size(newWidth, Size.Height);
                }
            }
        }

        /// <summary>
        /// Example: with a threshold of 1024 and a 1000px working area, lowResWidth 300 is used
        /// instead of stdWidth. A lowResWidth of 0 or less always falls back to stdWidth.
        /// </summary>
        int DetermineWidthFromScreenResolution(int stdWidth, int lowResWidth)
        {
            if (Screen.GetWorkingArea(this).Width < LowScreenResolutionThreshold)
            {
                if (lowResWidth > 0)
                {
                    return lowResWidth;
                }
            }

            return stdWidth;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            WeAreClosed = true;
            // The static SystemEvents event would otherwise keep this form reachable and keep
            // calling it after it has closed.
            SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
            base.OnFormClosed(e);
        }

        private void OnChangedToMsgWindow()
        {
            LearningGuideChangedToMessageHandler handler = ChangedToMessageEvent;
            if (handler != null)
            {
                handler(this);
            }
        }

        private void OnChangedToButtonWindow()
        {
            LearningGuideChangedToButtonHandler handler = ChangedToButtonEvent;
            if (handler != null)
            {
                handler(this);
            }
        }

        /// <summary>
        /// When the handle is destroyed without a close, Close runs first. base is only reached
        /// when WeAreClosed was already set, so the first teardown path skips it.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (!WeAreClosed)
            {
                WeAreClosed = true;
                Close();
            }
            else
            {
                base.OnHandleDestroyed(e);
            }
        }

        /// <summary>
        /// A click on the message page collapses the window to the button view. This runs
        /// synchronously on the browser's script callback thread.
        /// </summary>
        void _lgMsgWindowScript_OnWindowObjectClicked(object caller, string windowObjectName, string param)
        {
            ShowWindowAsAButton();
        }

        void _lgButtonScript_OnWindowObjectClicked(object caller, string windowObjectName, string param)
        {
            ShowWindowAsAMessage();
        }

        void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            DisplaySettingsChanged();
        }

        private void toolStrip_SizeChanged(object sender, EventArgs e)
        {
            AdjustToolstripControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.CanOverflow = false;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip.Size = new System.Drawing.Size(1, 1);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip";
            this.toolStrip.SizeChanged += new System.EventHandler(this.toolStrip_SizeChanged);
            // 
            // IpaWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.ClientSize = new System.Drawing.Size(1, 1);
            this.ControlBox = false;
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IpaWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TransparencyKey = System.Drawing.Color.Lime;
            this.ResumeLayout(false);
        }

        #endregion

	}
}
