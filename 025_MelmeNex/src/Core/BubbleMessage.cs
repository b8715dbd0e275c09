/*
 * Shows an HTML message in a borderless, non-activating WinForms window shaped as a rounded
 * bubble, with an optional arrow at one corner, placed beside a control tracked in another
 * top-level window. The constructor sizes the window and browser from the BubbleActionData payload
 * and attaches the bubble to the target's top window; Init then loads the message file into the
 * embedded browser, and RequestTargetControl asks the message monitor for a tracker whose
 * callback, SetTargetControl, decides whether to show or close. The first tracking pass places the
 * window and shrinks it to 1x1, and DocumentCompleted restores the saved size, builds the window,
 * browser and halo regions and wires clicks. Clicks raise element and bookmark events and may
 * close the bubble, and DestroyProperly raises MessageDestroyed once. Calls from other threads are
 * marshalled to the UI thread with Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using MelmeNex.Core.MsgMonitorTypes;
using MelmeNex.Services;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    /// <summary>
    /// The bubble window containing a message.
    /// </summary>
    internal class BubbleMessage : AdvisorMessageBase
    {
        // delegates for invoking on the foreground thread.
        delegate void SetLocationFn(System.Drawing.Point location);
        delegate void SetSizeFn(System.Drawing.Size size);
        delegate void ShowNoActivateFn(IntPtr handle);
        /// <summary>
        /// SetTargetControlFn has the same shape as the tracker callback passed to the message
        /// monitor, so SetTargetControl can re-post itself to the UI thread with its arguments
        /// unchanged.
        /// </summary>
        delegate void SetTargetControlFn(string key, IWindowTracker tracker);
        delegate void TrackFn();
        #region Events

        /// <summary>
        /// Notification that the view has been closed as a result of some "close" message construct.
        /// </summary>
        public event AdvisorMessageClosedHandler MessageClosed;

        /// <summary>
        /// General notification that the view has been closed.
        /// </summary>
        public event AdvisorMessageClosedHandler MessageDestroyed;

        #endregion

        #region Constants
        /// <summary>
        /// The radius in pixels of the "corners" of the bubble.
        /// </summary>
        private const int RADIUS = 25;
        /// <summary>
        /// The amount of pixels that the arrow sticks "out" from the main view.
        /// </summary>
        public const int ARROW_LENGTH = 35;
        /// <summary>
        /// Gap in pixels between the bubble outline and the browser on every side; the constructor
        /// adds it twice to each of the payload's width and height.
        /// </summary>
        public const int BORDER_WIDTH = 2;
        /// <summary>
        /// Names for the forShadow flag of the path builders: false builds the window outline, true
        /// the larger halo outline.
        /// </summary>
        private const bool FOR_FORM = false;
        private const bool FOR_SHADOW = true;
        #endregion

        /// <summary>
        /// Object that implements IDispose.
        /// </summary>
        private IContainer components;
        
        // components
        private AdvisorWebBrowser m_browserBubbleText;

        #region Private vars
        /// <summary>
        /// Real window size, saved by the first TrackInternal pass while the window is held at 1x1
        /// and restored by DocumentCompleted once the message has rendered.
        /// </summary>
        private System.Drawing.Size initSize;
        /// <summary>
        /// Document of the loaded message, cached by SetupBrowserClickEvent so the click handler
        /// and GetHtmlAttribute can hit-test against it.
        /// </summary>
        private HtmlDocument m_doc;
        private string m_bubbleMessageFilePath;
        /// <summary>
        /// Static, so one pair is shared by every BubbleMessage: each constructor overwrites them
        /// with its own SetLocation and SetSize, and disposing any instance sets both to null.
        /// </summary>
        private static SetLocationFn m_delegSetLocation;
        private static SetSizeFn m_delegSetSize;
        /// <summary>
        /// Outline of the window itself, built by SetRegionData and turned into the form's Region.
        /// </summary>
        private GraphicsPath m_formPath;
        #endregion
        #region Public Properties
        /// <summary>
        /// The current BubbleActionData (the XML/data payload that launched this bubble message)
        /// </summary>
        public BubbleActionData ActionData
        {
            // The as cast yields null when the container holds another payload type; the
            // constructor reads this property straight away, so a bubble needs a BubbleActionData
            // payload.
            get
            {
                return this.m_actionDataContainer.ActionData as BubbleActionData;
            }
        }
        /// <summary>
        /// Replacing the container changes what ActionData returns, where SetActionResult writes,
        /// and what the click and close events carry.
        /// </summary>
        public ActionDataContainer ActionDataContainer
        {
            get { return this.m_actionDataContainer; }
            set { this.m_actionDataContainer = value; }
        }
        /// <summary>
        /// For testing and other bubble types.
        /// </summary>
        public bool AllowShowMessage { get; set; }
        /// <summary>
        /// Absolute path of the HTML message; the constructor copies it from the payload and Init
        /// navigates to it unless it is null or empty.
        /// </summary>
        public string MessagePath
        {
            get
            {
                return this.m_bubbleMessageFilePath;
            }
            set
            {
                m_bubbleMessageFilePath = value;
            }
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Extra pixel offsets from the payload, added to the position TrackInternal computes
        /// before the window is moved.
        /// </summary>
        private int XParentOffset { get; set; }
        private int YParentOffset { get; set; }
        /// <summary>
        /// Full window height: the bubble body plus ARROW_LENGTH when an arrow is drawn. A body of
        /// 104 with an arrow gives 104 + 35 = 139; with no arrow it stays 104.
        /// </summary>
        private int TotalHeight
        {
            get
            {
                if (ArrowCorner == BubbleActionData.ArrowLocation.None)
                {
                    return BubbleHeight;
                }
                else
                {
                    return BubbleHeight + ARROW_LENGTH;
                }
                
            }
        }
        /// <summary>
        /// Same rule as TotalHeight for the width, since a corner arrow sticks out both sideways
        /// and up or down.
        /// </summary>
        private int TotalWidth
        {
            get
            {
                if (ArrowCorner == BubbleActionData.ArrowLocation.None)
                {
                    return BubbleWidth;
                }
                else
                {
                    return BubbleWidth + ARROW_LENGTH;
                }
            }
        }
        /// <summary>
        /// Body size in pixels including the border on both sides, without the arrow.
        /// </summary>
        public int BubbleHeight { get; protected set;}
        public int BubbleWidth { get; protected set;}
        /// <summary>
        /// Corner the arrow leaves from; it picks the body offset, the browser position, the
        /// outline shape and the placement rule in TrackInternal.
        /// </summary>
        internal BubbleActionData.ArrowLocation ArrowCorner { get; set; }

        /// <summary>
        /// Halo outline, built by SetRegionData with HaloMargin added and handed to the halo window
        /// through GetHaloPath.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath HaloPath { get; private set; }
        /// <summary>
        /// Arrow triangle for the halo; it stays null until an arrow helper runs its forShadow
        /// pass, and HandleCustomHaloDelagate draws nothing while it is null.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath ArrowPath { get; protected set; }
        /// <summary>
        /// Rectangle of the bubble body inside the window, shifted by ARROW_LENGTH on the side the
        /// arrow occupies. For TopLeft with a 204x104 body it is (35, 35, 204, 104); BottomRight
        /// and None start at (0, 0). Any other value falls to the default case and returns an empty
        /// rectangle.
        /// </summary>
        public System.Drawing.Rectangle BubbleBounds
        {
            get
            {
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle();
                switch( this.ArrowCorner)
                {
                    case BubbleActionData.ArrowLocation.TopRight:
                        rect = new Rectangle(0, ARROW_LENGTH, BubbleWidth, BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.BottomRight:
                        rect = new Rectangle(0, 0, BubbleWidth, BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.BottomLeft:
                        rect = new Rectangle(ARROW_LENGTH, 0, BubbleWidth, BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.TopLeft:
                        rect = new Rectangle(ARROW_LENGTH, ARROW_LENGTH, BubbleWidth, BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.None:
                        rect = new Rectangle(0, 0, BubbleWidth, BubbleHeight);
                        break;
					default:
						break;
				}

                return rect;
            }
        }
        /// <summary>
        /// Reports the body without the arrow, so halo sizing, halo placement and the bookmark
        /// capture work on the body rectangle.
        /// </summary>
        public override System.Drawing.Rectangle ParentBounds
        {
            get { return this.BubbleBounds; }
        }
        #endregion

        #region Construction
        /// <summary>
        /// True until the first TrackInternal pass with a non-empty target rectangle, which saves
        /// the real size and shrinks the window.
        /// </summary>
        bool firstShow = true;
        /// <summary>
        /// Constructs a new instance of the BubbleMessage class.
        /// </summary>
        /// <param name="action">The action data that launched this bubble.</param>
        public BubbleMessage(ActionDataContainer action)
        {            
            // InitializeComponent must run first because the rest of the constructor resizes and
            // positions the browser it creates.
            InitializeComponent();
            this.m_browserBubbleText.ScriptErrorsSuppressed = true;
            this.ActionDataContainer = action;
            // Manual placement lets SetLocation decide where the window goes instead of Windows
            // Forms.
            this.StartPosition = FormStartPosition.Manual;
            base.ShowInTaskbar = false;
            this.Text = string.Empty;
            ControlBox = false;
            // Window events carry the top window and field ids this bubble attaches to; a null
            // description or any other type ends construction with an exception.
            WindowActionEventDescription windowEvent = action.EventDescription as WindowActionEventDescription;
            if (null == windowEvent)
            {
                throw new ArgumentNullException(this.GetType().Name  + ": No Event Description in BubbleMessage ctor.");
            }

            // The bubble should be showing again, other module cannot close it.
            ActionData.ShowAgain = true;
            // Body size is the payload content size plus a border on both sides: a 200x100 payload
            // gives 204x104, while the browser itself stays 200x100.
            this.BubbleHeight = ActionData.Height + (BORDER_WIDTH * 2);
            this.BubbleWidth = ActionData.Width + (BORDER_WIDTH * 2);
            this.XParentOffset = ActionData.XParentOffset;
            this.YParentOffset = ActionData.YParentOffset;
            this.ArrowCorner = ActionData.ArrowCorner;
            this.m_browserBubbleText.Size = new Size(ActionData.Width, ActionData.Height);
            // ArrowCorner has to be set before PositionBrowserControl and the Size assignment,
            // since both read it.
            PositionBrowserControl();
            // With an arrow, the 204x104 body becomes a 239x139 window.
            this.Size = new System.Drawing.Size(this.TotalWidth, this.TotalHeight);

            // Get bubble's parent handle and send out a message to determine if the parent is still visible.
            string topwindowId = windowEvent.TopWindowId;
            // Zero means the monitor has no handle for this top window id; the ids and owner then
            // stay unset and OnShown skips tracking.
            IntPtr topWindowHandle = windowEvent.WinMsgMonitor.GetHwndForTopWindowViaId(topwindowId);
            // Cleared here and set by the Navigating handler when the message file is missing;
            // Init and DisplayBubbleNoActivate read it.
            CancelShow = false;
            if (topWindowHandle != IntPtr.Zero)
            {
                this.m_topWindowId = topwindowId;
                this.m_windowId = windowEvent.WindowId;
                this.m_isTopWindow = windowEvent.IsTopwindow;
                this.TopWindowHandle = topWindowHandle;
                // Setting GWLP_HWNDPARENT makes the target top window the Win32 owner of this
                // window; reading Handle here forces the window handle to be created.
                Win32Internal.SetWindowLongPtr(this.Handle, (int) GetWindowPos.GWLP_HWNDPARENT, this.TopWindowHandle);
                // Control.FromHandle yields a Form only when the handle belongs to a form of this
                // application, so the managed Owner is set only in that case.
                Form form = Control.FromHandle(TopWindowHandle) as Form;
                if (null != form)
                {
                    this.Owner = form;
                }
            }

            // Kept for RequestTargetControl, which asks this monitor for the window tracker.
            this.m_msgMonitor = windowEvent.WinMsgMonitor;
            SetFadeVisual(false);
            this.MessagePath = this.ActionData.AbsoluteMessagePath;
            // Reassigning the static delegates here makes them point at this instance's methods.
            m_delegSetLocation = SetLocation;       // cache delegates
            m_delegSetSize = SetSize;
        }

        /// <summary>
        /// Designer-style setup: the browser's 50x50 size and (50, 50) location are placeholders
        /// that the constructor replaces from the payload. Context menu, shortcuts, drop and
        /// navigation are turned off on the browser, and DocumentCompleted and Navigating are
        /// hooked here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_browserBubbleText = new AdvisorWebBrowser();
            this.SuspendLayout();
			// 
			// m_browserBubbleText
			// 
            this.m_browserBubbleText.Location = new System.Drawing.Point(50, 50);
            this.m_browserBubbleText.Name = "m_browserBubbleText";
            this.m_browserBubbleText.ScrollBarsEnabled = false;
            this.m_browserBubbleText.Size = new System.Drawing.Size(50, 50);
            this.m_browserBubbleText.TabIndex = 8;
            this.m_browserBubbleText.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(m_browserBubbleText_DocumentCompleted);
            this.m_browserBubbleText.Navigating += new WebBrowserNavigatingEventHandler(m_browserBubbleText_Navigating);
            this.m_browserBubbleText.IsWebBrowserContextMenuEnabled = false;
            this.m_browserBubbleText.ScriptErrorsSuppressed = true;
            this.m_browserBubbleText.WebBrowserShortcutsEnabled = false;
            this.m_browserBubbleText.AllowWebBrowserDrop = false;
            this.m_browserBubbleText.AllowNavigation = false;
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ControlBox = false;
            this.Controls.Add(this.m_browserBubbleText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BubbleView";
            this.ShowIcon = false;
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Only the disposing path clears the shared delegates; a call with disposing false goes
        /// straight to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                m_delegSetLocation = null;
                m_delegSetSize = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Base abstract overrides
        /// </summary>
        protected override void SetRegionData()
        {
            // m_formPath is the form path.
            if (this.ArrowCorner == BubbleActionData.ArrowLocation.None)
            {
                // Without an arrow the window and halo are plain rounded rectangles of the full
                // window size; the halo call also sets HaloBounds to that size grown by
                // HaloMargin.
                m_formPath = CreateRoundRectanglePath(this.TotalWidth, this.TotalHeight, false);
                HaloPath = CreateRoundRectanglePath(this.TotalWidth, this.TotalHeight, true);
            }
            else
            {
                // The outline pass runs before the halo pass, so ArrowPath is the triangle built
                // by the halo pass.
                m_formPath = CreateRoundRectanglePathWithArrow(false);
                HaloPath = CreateRoundRectanglePathWithArrow(true);
            }

            Region formRegion = new Region(m_formPath);
            // The previous region, if any, is emptied before the new one is assigned.
            if (base.Region != null)
                base.Region.MakeEmpty();
            base.Region = formRegion;

            // Clips the browser's corners with the same rounding as the window, at the browser's
            // own size, so its rectangle does not poke out of the bubble.
            GraphicsPath browserPath = CreateRoundRectanglePath(this.m_browserBubbleText.Width, this.m_browserBubbleText.Height, false);
            Region browserRegion = new Region(browserPath);
            if (this.m_browserBubbleText.Region != null)
                this.m_browserBubbleText.Region.MakeEmpty();
            this.m_browserBubbleText.Region = browserRegion;
        }

        /// <summary>
        /// base.Init runs first; then the browser loads the message file.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            if (!this.IsDisposed && !string.IsNullOrEmpty(this.MessagePath))
            {
                this.m_browserBubbleText.Navigate(this.MessagePath);
                // If the Navigating handler has already flagged a missing file when Navigate
                // returns, the bubble closes here; otherwise DisplayBubbleNoActivate checks
                // CancelShow later.
                if (CancelShow)
                {
                    AdvisorTraceSource.Instance.TraceWarning("Init() - Bubble will close because CancelShow was set.");
                    this.Close();
                }
            }

        }

        /// <summary>
        /// Positions the window against its target as soon as it is shown, but only when the
        /// constructor found a top window handle.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (this.TopWindowHandle != IntPtr.Zero)
            {
                Track();
            }
            base.OnShown(e);
        }

        /// <summary>
        /// MessageShown becomes true in DocumentCompleted just before this is called, so the base
        /// event fires only after the message content has loaded.
        /// </summary>
        protected override void OnWindowShownAndContentLoaded(AdvisorEventArgs args)
        {
            if (this.MessageShown)
            {
                base.OnWindowShownAndContentLoaded(args);
            }
        }

        /// <summary>
        /// Records Defined on the current ActionDataContainer when the message content was loaded
        /// and displayed, Undefined otherwise.
        /// </summary>
        public void SetActionResult()
        {
            if (!this.MessageShown)
            {
                this.SetActionResult(ActionResult.Undefined);
            }
            else
            {
                this.SetActionResult(ActionResult.Defined);
            }
        }

        internal void SetActionResult(ActionResult result)
        {
            this.ActionDataContainer.Result = result;
        }

        /// <summary>
        /// Show, but without activating focus, given a parent window handle.
        /// </summary>
        /// <param name="handle"></param>
        public override void ShowNoActivate(IntPtr handle)
        {
            // From a worker thread the call is re-posted synchronously to the UI thread, and this
            // invocation returns without showing.
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowNoActivateFn(this.ShowNoActivate), new object[] { handle });
                return;
            }
            base.ShowNoActivate(handle);
        }

        /// <summary>
        /// Tracks and updates the position of this window to be tops of the target tracker field within
        /// its top window.  If the target control is scrolled off the edge of the parent window the bubble
        /// will be closed.  If the target control (or parent window) is closed the bubble will be closed.
        /// </summary>
        public override void Track()
        {
            // Invoke blocks until the UI-thread call of Track finishes.
            if (this.InvokeRequired)
            {
                this.Invoke(new TrackFn(this.Track)); // background thread
            }
            else // foreground thread
            {
                // Without a tracker there is nothing to follow, so the window does not move.
                if( null != this.TargetTracking)
                {
                    // Only InvalidOperationException is caught; any other exception from the
                    // tracker leaves Track.
                    try
                    {
                        TrackInternal(this.TargetTracking.GetCurrentCoordinates());
                    }
                    catch (InvalidOperationException)
                    {
                        //ignore the error, this happens when the parent disposes after the null check.
                    }
                }
            }
        }

        /// <summary>
        /// Places the window against the target rectangle: the arrow's horizontal anchor is the
        /// target's centre, and vertically it is the target's bottom for top arrows and its top for
        /// bottom arrows. A zero-height or zero-width rectangle moves nothing.
        /// </summary>
        private void TrackInternal(Rectangle wRect)
        {
            RectangleF absoluteRect = new RectangleF(new PointF(wRect.Location.X, wRect.Location.Y), new SizeF(wRect.Size.Width, wRect.Size.Height));
            if ((absoluteRect.Height != 0) && (absoluteRect.Width != 0))
            {
                // Store the original target control position (does not contain arrow/margins)
                Point topCtrlPos = new Point();
                // Horizontal centre of the target: X=100 with width 80 gives 180 - 40 = 140.
                topCtrlPos.X = (int)(absoluteRect.Right - (absoluteRect.Width / 2));                
                // Note, each corner case might not need a point computed.
                int x = 0;
                int y = 0;
                switch (this.ArrowCorner)
                {
                    // TopRight: the window sits below the target with its right edge on the
                    // centre. With the target at (100, 200, 80, 20) and a 239-wide window, x = 140
                    // - 239 = -99 and y = 220.
                    case BubbleActionData.ArrowLocation.TopRight:
                        topCtrlPos.Y = (int)absoluteRect.Bottom;
                        x = topCtrlPos.X - this.TotalWidth;
                        y = topCtrlPos.Y;
                        break;
                    // BottomRight: the window sits above the target's top with its right edge on
                    // the centre, so both total sizes are subtracted.
                    case BubbleActionData.ArrowLocation.BottomRight:
                        topCtrlPos.Y = (int)absoluteRect.Top;
                        x = topCtrlPos.X - this.TotalWidth;
                        y = topCtrlPos.Y - this.TotalHeight;
                        break;
                    // BottomLeft: above the target, left edge on the centre.
                    case BubbleActionData.ArrowLocation.BottomLeft:
                        topCtrlPos.Y = (int)absoluteRect.Top;
                        x = topCtrlPos.X;
                        y = topCtrlPos.Y - this.TotalHeight;
                        break;
                    // TopLeft: below the target, left edge on the centre.
                    case BubbleActionData.ArrowLocation.TopLeft:
                        topCtrlPos.Y = (int)absoluteRect.Bottom;
                        x = topCtrlPos.X;
                        y = topCtrlPos.Y;
                        break;
                    // No arrow: the window's top-left corner goes to the target's centre point,
                    // truncated to whole pixels.
                    case BubbleActionData.ArrowLocation.None:
                        topCtrlPos.Y = (int)((absoluteRect.Top + absoluteRect.Bottom) / 2);
                        x = topCtrlPos.X;
                        y = topCtrlPos.Y;
                        break;
                }

                // On the first placement the real size is saved in initSize and the window is
                // reduced to 1x1, leaving a single pixel until DocumentCompleted restores
                // initSize.
                if (firstShow)
                {
                    Size tmpSize = new Size(1,1);
                    initSize = this.Size;
                    SetSize(tmpSize);
                    firstShow = false;
                }
                // Payload offsets are applied after the corner rule; with offsets (5, -3) the
                // TopRight example lands at (-94, 217).
                SetLocation(new System.Drawing.Point(x + this.XParentOffset, y + this.YParentOffset));
            }
        }

        /// <param name="location"></param>
        public void SetLocation(System.Drawing.Point location)
        {
            // From another thread the call goes through the static cached delegate; any exception
            // from Invoke, such as after the window has closed, is swallowed and the move is
            // dropped.
            if (this.InvokeRequired)
            {
                // background thread handling
                try
                {
                    object[] Args = new object[] { location };
                    this.Invoke(m_delegSetLocation, Args);
                }
                catch (Exception)
                {
                    // ignore exception generated when executing  Invoke after a window is closed.
                }
            }
            else
            {
                // foreground thread
                this.Location = location; // foreground so update
            }
        }

        /// <param name="size"></param>
        public void SetSize(System.Drawing.Size size)
        {
            // Same threading rule as SetLocation, using the static cached SetSize delegate.
            if (this.InvokeRequired)
            {
                try
                {
                    object[] Args = new object[] { size };
                    this.Invoke(m_delegSetSize, Args);
                }
                catch (Exception)
                {
                    // ignore exception generated when executing  Invoke after a window is closed.
                }
            }
            else
            {
                this.Size = size; // foreground so update
            }
        }

        /// <summary>
        /// Asks the monitor for a tracker on the top window itself or on a field inside it; the
        /// answer arrives through SetTargetControl, which handles it on either thread.
        /// </summary>
        public void RequestTargetControl()
        {
            if (m_isTopWindow)
                m_msgMonitor.GetWindowTrackerForTopWindowViaId(m_topWindowId, SetTargetControl);
            else
                m_msgMonitor.GetWindowTrackerForFieldViaId(m_topWindowId, m_windowId, SetTargetControl);
        }

        /// <summary>
        /// The key parameter is not read; the tracker alone decides whether the bubble goes on to
        /// display or closes.
        /// </summary>
        internal void SetTargetControl(string key, IWindowTracker tracker)
        {
            if (this.InvokeRequired)
            {
                // Re-invoked synchronously on the UI thread with the same arguments.
                SetTargetControlFn del = new SetTargetControlFn(this.SetTargetControl);
                object[] Args = new object[] { key, tracker };
                this.Invoke(del, Args);
                del = null;
            }
            else
            {
                this.TargetTracking = tracker;
                // A tracker with a key means the target was found; displaying then still depends
                // on visibility and CancelShow.
                if (this.TargetTracking != null && this.TargetTracking.Key != null)
                {
                    DisplayBubbleNoActivate();
                }
                else
                {
                    /* Found in testing with work hours - rendering the bubble didn't mean the parent was visible, 
                        * and calls to window tracker return null responses -  and bubble shouldn't be shown in this circumstance. */
                    AdvisorTraceSource.Instance.TraceWarning(string.Format(CultureInfo.InvariantCulture, "Could not locate target field '{0}'", this.ActionData.WndID.ControlId));
                    // No target: the failure is traced with the payload's control id and the
                    // bubble closes without being shown.
                    this.Close();
                }
            }
        }

        
        /// <summary>
        /// Final show-or-close decision once a tracker exists. Any exception thrown while deciding
        /// or showing is caught and discarded.
        /// </summary>
        private void DisplayBubbleNoActivate()
        {
            try
            {
                // For a field bubble targetWindowId is the field id, so the tracker's visibility
                // decides. For a top window bubble it is null, so the bubble counts as visible
                // whenever a top window id exists.
                bool close = true;
                string targetWindowId = m_isTopWindow ? null : m_windowId;
                string topWindowId = m_topWindowId;
                // Example: a field bubble whose tracker reports hidden is closed, while a top
                // window bubble with a non-empty top window id is shown even if the tracker
                // reports hidden.
                if (this.TargetTracking.IsCurrentlyVisible ||
                    (string.IsNullOrEmpty(targetWindowId) && !string.IsNullOrEmpty(topWindowId)))
                {
                    close = false;
                }

                // CancelShow, set when the message file was missing, and an invisible target lead
                // to the same close; only the trace text differs, with CancelShow checked first.
                if (CancelShow || close)
                {
                    // Don't show and self-destruct if target window is invalid.
                    if (CancelShow)
                    {
                        AdvisorTraceSource.Instance.TraceWarning("DisplayBubbleNoActivate - bubble will close because showing is canceled..");
                    }
                    else if (close)
                    {
                        AdvisorTraceSource.Instance.TraceWarning("DisplayBubbleNoActivate - bubble will close because target control is not visible.");
                    }
                    base.Close();
                }
                else
                {
                    // ShowNoActivate is skipped when the window is already visible, so repeated
                    // tracker callbacks do not show it twice.
                    if (!this.Visible)
                    {
                        this.ShowNoActivate(TopWindowHandle);
                    }
                }
            }
            catch (Exception)
            {}           
        }

        /// <summary>
        /// Brings the parent window to the front and keeps the bubble window on top.
        /// </summary>
        private void BringParentToFront()
        {
            // Runs only when there is a top window handle and the message was shown.
            IntPtr parentHandle = TopWindowHandle;
            if (parentHandle != IntPtr.Zero && this.MessageShown)
            {
                // Insert-after handle 0 is HWND_TOP; with NOMOVE and NOSIZE the zero coordinates
                // are ignored, so the top window is raised and shown without changing its bounds.
                UInt32 flags = (UInt32)(SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_SHOWWINDOW);
                Win32Internal.SetWindowPos(parentHandle, new IntPtr(0), 0, 0, 0, 0, flags);
            }
        }

        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="forShadow"></param>
        private GraphicsPath CreateRoundRectanglePath(int width, int height, bool forShadow)
        {
            // Consecutive arcs in one figure are joined by straight lines, so four corner arcs
            // plus CloseFigure give a rounded rectangle.
            GraphicsPath path = new GraphicsPath();
            // Each arc's bounding square is RADIUS (25) pixels wide.
            float cornerRadius = RADIUS;
            int hm = 0;				
            // If we are building this for the halo, we need to let the halo exceed the bounds of the window...remember, the halo has the window on it.
            if (forShadow) hm = HaloMargin;

            // Only the halo pass records HaloBounds: the size grown by HaloMargin, origin at (0,
            // 0).
            if (forShadow)
                this.HaloBounds = new Rectangle(0, 0, width + HaloMargin, height + HaloMargin);

            // For 204x104 and no margin the arcs sit at (0,0), (179,0), (179,79) and (0,79), so
            // the outline ends exactly at 204x104; with a margin of 30 the right and bottom arcs
            // move out by 30 to reach 234x134.
            path.AddArc(0, 0, cornerRadius, cornerRadius, 180f, 90f);
            path.AddArc(width - RADIUS + hm, 0f, cornerRadius, cornerRadius, 270f, 90f);
            path.AddArc(width - RADIUS + hm, height - RADIUS + hm, cornerRadius, cornerRadius, 0f, 90f);
            path.AddArc(0, height - RADIUS + hm, cornerRadius, cornerRadius, 90f, 90f);

            path.CloseFigure();
            return path;
        }

        /// <param name="forShadow">True when building the halo path.</param>
        private GraphicsPath CreateRoundRectanglePathWithArrow(bool forShadow)
        {

            // hw is the halo margin on the halo pass and 0 on the outline pass; each helper adds
            // it to the right and bottom corners.
            GraphicsPath path = new GraphicsPath();
            int hw = 0;

            // If we are building this for the halo, we need to let the halo exceed the bounds of the window...remember, the halo has the window on it.
            if (forShadow) hw = HaloMargin;

            float cornerRadius = RADIUS;
            // ArrowLocation.None has no case here, so for it the path would stay empty;
            // SetRegionData calls this only when there is an arrow.
            switch (this.ArrowCorner)
            {
                case BubbleActionData.ArrowLocation.TopRight:
                    BubbleArrowPathTopRight(forShadow, path, hw, cornerRadius);
                    break;
                case BubbleActionData.ArrowLocation.BottomRight:
                    BubbleArrowPathBottomRight(forShadow, path, hw, cornerRadius);
                    break;
                case BubbleActionData.ArrowLocation.BottomLeft:
                    BubbleArrowPathBottomLeft(forShadow, path, hw, cornerRadius);
                    break;
                case BubbleActionData.ArrowLocation.TopLeft:
                    BubbleArrowPathTopLeft(forShadow, path, hw, cornerRadius);
                    break;
            }
            // Closing the figure draws the last edge back to the first point, completing the side
            // each helper leaves open.
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Top-left arrow: the body is shifted right and down by ARROW_LENGTH and the arrow tip
        /// sits at the window origin (0, 0).
        /// </summary>
        private void BubbleArrowPathTopLeft(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            // HaloBounds is set the same way on both passes, starting at the body offset.
            this.HaloBounds = new System.Drawing.Rectangle(ARROW_LENGTH, ARROW_LENGTH, this.BubbleWidth + HaloMargin, this.BubbleHeight + HaloMargin);
            
            // The halo pass keeps a rounded top-left corner and stores the arrow as a separate
            // ArrowPath triangle, widened by the margin, which HandleCustomHaloDelagate fills.
            if (forShadow)
            {
                path.AddArc(ARROW_LENGTH, ARROW_LENGTH, cornerRadius, cornerRadius, 180f, 90f);

                // The triangle...
                this.ArrowPath = new GraphicsPath();
                this.ArrowPath.AddLine(new Point(ARROW_LENGTH + (shadowMargin / 2), 60 + shadowMargin), new Point(0, 0));
                this.ArrowPath.AddLine(new Point(0, 0), new Point(60 + shadowMargin, ARROW_LENGTH + (shadowMargin / 2)));
            }
            else
            {
                // The window outline replaces the top-left arc with two lines through the tip,
                // from (35, 60) to (0, 0) to (60, 35); the figure then runs through the other
                // three corners and closes back to (35, 60).
                path.AddLine(new Point(ARROW_LENGTH, 60), new Point(0, 0));
                path.AddLine(new Point(0, 0), new Point(60, ARROW_LENGTH));
            }

            // Right and bottom corners are pushed out by shadowMargin on the halo pass.
            path.AddArc(ARROW_LENGTH + BubbleWidth - RADIUS + shadowMargin, ARROW_LENGTH, cornerRadius, cornerRadius, 270f, 90f);
            path.AddArc(ARROW_LENGTH + BubbleWidth - RADIUS + shadowMargin, ARROW_LENGTH + BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 0f, 90f);
            path.AddArc(ARROW_LENGTH, ARROW_LENGTH + BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 90f, 90f);
        }

        /// <summary>
        /// Bottom-left arrow: the body is shifted right by ARROW_LENGTH and the tip sits below it
        /// at (0, BubbleHeight + 35).
        /// </summary>
        private void BubbleArrowPathBottomLeft(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            this.HaloBounds = new System.Drawing.Rectangle(ARROW_LENGTH, 0, this.BubbleWidth + HaloMargin, this.BubbleHeight + HaloMargin);
            path.AddArc(ARROW_LENGTH, 0,  cornerRadius, cornerRadius, 180f, 90f);
            path.AddArc(ARROW_LENGTH + BubbleWidth - RADIUS + shadowMargin, 0, cornerRadius, cornerRadius, 270f, 90f);
            path.AddArc(ARROW_LENGTH + BubbleWidth - RADIUS + shadowMargin, BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 0f, 90f);
            // The halo pass draws the bottom-left arc and keeps the triangle apart in ArrowPath;
            // the outline pass replaces that arc with lines through the tip.
            if (forShadow)
            {
                path.AddArc(ARROW_LENGTH, BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 90f, 90f);

                // The triangle...
                this.ArrowPath = new GraphicsPath();
                this.ArrowPath.AddLine(new Point(60 + shadowMargin, BubbleHeight + (shadowMargin / 2)), new Point(0, BubbleHeight + ARROW_LENGTH + shadowMargin));
                this.ArrowPath.AddLine(new Point(0, BubbleHeight + ARROW_LENGTH + shadowMargin), new Point(ARROW_LENGTH + shadowMargin, BubbleHeight - RADIUS - shadowMargin));
            }
            else
            {
                // With BubbleHeight 104 the outline runs (60, 104) to (0, 139) to (35, 79), and
                // CloseFigure returns to the top-left arc.
                path.AddLine(new Point(60, BubbleHeight), new Point(0, BubbleHeight + ARROW_LENGTH));
                path.AddLine(new Point(0, BubbleHeight + ARROW_LENGTH), new Point(ARROW_LENGTH, BubbleHeight - RADIUS));                
            }
        }

        /// <summary>
        /// Bottom-right arrow: the body starts at the origin and the tip sits past its bottom-right
        /// corner at (BubbleWidth + 35, BubbleHeight + 35).
        /// </summary>
        private void BubbleArrowPathBottomRight(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            this.HaloBounds = new System.Drawing.Rectangle(0, 0, this.BubbleWidth + HaloMargin, this.BubbleHeight + HaloMargin);

            path.AddArc(0, 0, cornerRadius, cornerRadius, 180f, 90f);
            path.AddArc(BubbleWidth + shadowMargin - RADIUS, 0, cornerRadius, cornerRadius, 270f, 90f);
            // Between the top-right and bottom-left arcs the halo pass draws the bottom-right arc
            // and stores the triangle in ArrowPath; the outline pass draws two lines through the
            // tip instead.
            if (forShadow)
            {
                path.AddArc(BubbleWidth - RADIUS + shadowMargin, BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 0f, 90f);

                // The triangle...
                this.ArrowPath = new GraphicsPath();
                this.ArrowPath.AddLine(new Point(BubbleWidth, BubbleHeight - RADIUS - shadowMargin), new Point(BubbleWidth + ARROW_LENGTH + shadowMargin, BubbleHeight + ARROW_LENGTH + shadowMargin));
                this.ArrowPath.AddLine(new Point(BubbleWidth + ARROW_LENGTH + shadowMargin, BubbleHeight + ARROW_LENGTH + shadowMargin), new Point(BubbleWidth - RADIUS - shadowMargin, BubbleHeight));
            }
            else
            {
                // For a 204x104 body the lines run (204, 79) to (239, 139) to (179, 104).
                path.AddLine(new Point(BubbleWidth, BubbleHeight - RADIUS), new Point(BubbleWidth + ARROW_LENGTH, BubbleHeight + ARROW_LENGTH));
                path.AddLine(new Point(BubbleWidth + ARROW_LENGTH, BubbleHeight + ARROW_LENGTH), new Point(BubbleWidth - RADIUS, BubbleHeight));
            }
            // The bottom-left arc is added last on both passes, before CloseFigure.
            path.AddArc(0, BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 90f, 90f);
        }

        /// <summary>
        /// Top-right arrow: the body is shifted down by ARROW_LENGTH and the tip sits at the
        /// top-right of the window, (BubbleWidth + 35, 0).
        /// </summary>
        private void BubbleArrowPathTopRight(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            this.HaloBounds = new System.Drawing.Rectangle(0, ARROW_LENGTH, this.BubbleWidth + HaloMargin, this.BubbleHeight + HaloMargin);
            path.AddArc(0, ARROW_LENGTH, cornerRadius, cornerRadius, 180f, 90f);
            // Halo pass: a rounded top-right corner plus the separate ArrowPath triangle; outline
            // pass: two lines through the tip in place of that arc.
            if (forShadow)
            {
                path.AddArc(BubbleWidth + shadowMargin - RADIUS, ARROW_LENGTH, cornerRadius, cornerRadius, 270f, 90f);

                // The triangle...
                this.ArrowPath = new GraphicsPath();
                this.ArrowPath.AddLine(new Point(BubbleWidth - RADIUS - shadowMargin, ARROW_LENGTH + shadowMargin), new Point(BubbleWidth + ARROW_LENGTH + shadowMargin, 0));
                this.ArrowPath.AddLine(new Point(BubbleWidth + ARROW_LENGTH + shadowMargin, 0), new Point(BubbleWidth + shadowMargin / 2, 60 + shadowMargin));
            }
            else
            {
                // shadowMargin is 0 on this pass, so for a 204-wide body the lines run (179, 35)
                // to (239, 0) to (204, 60).
                path.AddLine(new Point(BubbleWidth - RADIUS + shadowMargin / 2, ARROW_LENGTH), new Point(BubbleWidth + ARROW_LENGTH + shadowMargin, 0));
                path.AddLine(new Point(BubbleWidth + ARROW_LENGTH + shadowMargin, 0), new Point(BubbleWidth + shadowMargin, 60 + shadowMargin / 2));
            }
            
            // Bottom corners sit one ARROW_LENGTH lower because the body starts at y = 35.
            path.AddArc(BubbleWidth - RADIUS + shadowMargin, ARROW_LENGTH + BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 0f, 90f);
            path.AddArc(0, ARROW_LENGTH + BubbleHeight - RADIUS + shadowMargin, cornerRadius, cornerRadius, 90f, 90f);
        }

        /// <summary>
        /// Puts the browser BORDER_WIDTH inside the body, which is itself offset by ARROW_LENGTH on
        /// the arrow side: TopRight gives (2, 37), TopLeft (37, 37), BottomLeft (37, 2),
        /// BottomRight and None (2, 2).
        /// </summary>
        private void PositionBrowserControl()
        {
            switch (ArrowCorner)
            {
                case BubbleActionData.ArrowLocation.TopRight:
                    m_browserBubbleText.Location = new Point(BORDER_WIDTH, BORDER_WIDTH + ARROW_LENGTH);
                    break;
                case BubbleActionData.ArrowLocation.BottomRight:
                    m_browserBubbleText.Location = new Point(BORDER_WIDTH, BORDER_WIDTH);
                    break;
                case BubbleActionData.ArrowLocation.BottomLeft:
                    m_browserBubbleText.Location = new Point(BORDER_WIDTH + ARROW_LENGTH , BORDER_WIDTH);
                    break;
                case BubbleActionData.ArrowLocation.TopLeft:
                    m_browserBubbleText.Location = new Point(BORDER_WIDTH + ARROW_LENGTH, BORDER_WIDTH + ARROW_LENGTH);
                    break;
                case BubbleActionData.ArrowLocation.None:
                    m_browserBubbleText.Location = new Point(BORDER_WIDTH, BORDER_WIDTH);
                    break;
            }
        }

        /// <summary>
        /// Runs when the message finishes loading and turns the 1x1 window into the visible bubble;
        /// a missing document or body leaves the bubble as it is.
        /// </summary>
        void m_browserBubbleText_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (m_browserBubbleText.Document == null || m_browserBubbleText.Document.Body == null)
                return;

            // Setting MessageShown before raising the event lets OnWindowShownAndContentLoaded
            // forward it and makes SetActionResult record Defined.
            this.m_messageShown = true;
            // Restores the size saved by the first tracking pass; TrackInternal is the only place
            // initSize is assigned, so the result depends on that pass having run.
            SetSize(initSize);

            // The halo margin must be set before SetRegionData, since the halo path, HaloBounds
            // and ArrowPath are built from it.
            this.HaloMargin = 30;

            SetRegionData();

            // Halo steps run only when a halo window exists: place, size, show, then repaint its
            // projection.
            if (HaloForm != null)
            {
                CalcHaloLocation();
                CalcHaloSize();
                ShowHalo();
                m_halo.RePaintProjection();
            }

            // Click handling is wired only once a document with a body exists.
            SetupBrowserClickEvent();
            AdvisorEventArgs args = new AdvisorEventArgs(this.m_actionDataContainer);
            OnWindowShownAndContentLoaded(args); 
        }

        /// <summary>
        /// Cancels navigation to a local file that does not exist and sets CancelShow, which Init
        /// or DisplayBubbleNoActivate then act on; other URLs are not checked here.
        /// </summary>
        void m_browserBubbleText_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.IsFile)
            {
                if(!string.IsNullOrEmpty(e.Url.LocalPath))
                {
                    if (!System.IO.File.Exists(e.Url.LocalPath))
                    {
                        AdvisorTraceSource.Instance.TraceWarning(string.Format("Could not locate the message file '{0}'", e.Url.LocalPath));
                        e.Cancel = true;
                        this.CancelShow = true;
                    }
                }
            }
        }

        /// <summary>
        /// Removing the handler before adding it keeps a single subscription if the document
        /// completes more than once.
        /// </summary>
        private void SetupBrowserClickEvent()
        {
            m_doc = m_browserBubbleText.Document;
            m_doc.Click -= new HtmlElementEventHandler(iEvent_onclick);
            m_doc.Click += new HtmlElementEventHandler(iEvent_onclick);
        }

        /// <summary>
        /// Hit-tests the click position against the cached document and passes the element on; any
        /// exception is traced at debug level and the click is ignored.
        /// </summary>
        void iEvent_onclick(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlElement htmlElement = this.m_doc.GetElementFromPoint(e.ClientMousePosition);
                DoOnMessageElementClicked(htmlElement, e);
            }
            catch(Exception exception)
            {
                AdvisorTraceSource.Instance.TraceDebug(exception.ToString());
            }
        }

        /// <summary>
        /// Runs the destroy steps at most once, guarded by m_windowClosed.
        /// </summary>
        protected override void DestroyProperly()
        {
            // Closed already, just get out now.
            if (m_windowClosed)
                return;

            // Set the parent window to front that the message attached right before the message been destroying.
            if (Win32Internal.IsWindow(TopWindowHandle))
            {
                BringParentToFront();
            }

            OnMessageDestroyed();
            // Set after the event, so a later call returns at the top.
            m_windowClosed = true;
        }

        /// <summary>
        /// True once DestroyProperly has run.
        /// </summary>
        private bool m_windowClosed;

        /// <summary>
        /// Gets the specified attribute of the clicked element.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="e">The click event arguments.</param>
        /// <returns>Empty string if element does not hold the attriute.</returns>
        private string GetHtmlAttribute(HtmlElementEventArgs e, string attributeName)
        {
            // Hit-tests the click position against the cached message document, so
            // SetupBrowserClickEvent must have run first.
            HtmlElement target = this.m_doc.GetElementFromPoint(e.ClientMousePosition);


            string result = target.GetAttribute(attributeName);
            // A missing or empty attribute is normalised to string.Empty.
            if (string.IsNullOrEmpty(result))
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Whether the element carries the bookmark command is read before the click event, and the
        /// bookmark steps run only if no listener cancelled. Exceptions from listeners or the
        /// bookmark steps are swallowed, and the close check below still runs.
        /// </summary>
        private void DoOnMessageElementClicked(HtmlElement elem, HtmlElementEventArgs e)
        {
            AdvisorMessageClickedEventArgs args = null;
            //  Fire the DO FIRST
            bool doMessage = AdvisorMessageClickedEventArgs.CommandIsFromElement(elem, "bookmark");
            // Listeners can set Cancel, Close and ID on these args.
            args = new AdvisorMessageClickedEventArgs(this.m_doc, elem, this.ActionDataContainer);
            try
            {
                OnMessageElementClicked(args);
                if (doMessage && !args.Cancel)
                {
                    OnBookmarkMessage(args);
                    DoBookmarkMessage();
                }
            }
            catch (Exception)
            {
            }

            // See if we need to close the message.
            if (args != null && args.Close && !args.Cancel)
            {
                // Close requested and not cancelled: MessageClosed is raised with the listener's
                // id and the window closes.
                this.CloseMessage(args.ID);
            }
        }

        /// <param name="trackingId"></param>
        protected virtual void OnMessageClosed(string trackingId)
        {
            // The event is copied to a local before the null check, and MessageWasShown tells
            // listeners whether the content had loaded.
            AdvisorMessageClosedHandler handler = this.MessageClosed;
            if (handler != null)
            {
                AdvisorMessageCloseEventArgs args = new AdvisorMessageCloseEventArgs(this.ActionDataContainer, trackingId);
                args.MessageWasShown = this.MessageShown;
                handler(this, args);
            }
        }
        
        /// <summary>
        /// Same pattern for MessageDestroyed, with an empty tracking id.
        /// </summary>
        protected override void OnMessageDestroyed()
        {
            AdvisorMessageClosedHandler handler = this.MessageDestroyed;
            if (null != handler)
            {
                AdvisorMessageCloseEventArgs args = new AdvisorMessageCloseEventArgs(this.ActionDataContainer, string.Empty);
                args.MessageWasShown = this.MessageShown;
                handler(this, args);
            }
        }

        /// <summary>
        /// Hides the inherited Close inside this class; this.Close() calls here forward straight to
        /// the base Close.
        /// </summary>
        private void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Method to close this instance of the BubbleMessage class.
        /// </summary>
        public void CloseMessage(string trackingId)
        {
            // The finally block closes the window even if a MessageClosed handler throws; the
            // exception itself still propagates.
            try
            {

                this.OnMessageClosed(trackingId);
            }
            finally 
            {
                base.Close();
            }
        }
        
        /// <summary>
        /// Base class override to create a round rect path for the bookmark transition.
        /// </summary>
        /// <param name="width">Form's width.</param>
        /// <param name="height">Form's height.</param>
        /// <returns></returns>
        private GraphicsPath CreateRoundRectanglePathForForm(int width, int height)
        {
            // Used by ShrinkingForm through its CreateDrawPath delegate to get the plain rounded
            // outline at any size during the animation.
            return CreateRoundRectanglePath(width, height, false);
        }

        /// <summary>
        /// Animates this view to shrink to the toggle bookmark button and fades out.
        /// </summary>
        protected override void DoBookmarkMessage()
        {
           
            // Captures only the body rectangle, without the arrow, for the animation image.
            Image image = ShrinkingForm.CaptureWindow(this.Handle, this.BubbleBounds.X, this.BubbleBounds.Y, this.BubbleBounds.Width, this.BubbleBounds.Height);
            ShrinkingForm form = new ShrinkingForm(this.Handle);
            // The shrinking form takes the bubble's owner and current Region, so it starts with
            // the same outline.
            form.m_createDrawPath = new ShrinkingForm.CreateDrawPath(this.CreateRoundRectanglePathForForm);              
            if(base.Owner != null)
            {
                form.Owner = base.Owner;
            }
            form.Region = this.Region;

            // Start the animation from the Bounds and end it at the Toggle Bookmark button
            IntPtr host = Win32Internal.GetWindowLong(this.Handle, (int)GetWindowPos.GWLP_HWNDPARENT);
            // Animate starts from this window's location towards the host read from
            // GWLP_HWNDPARENT, which the constructor set to the top window; its result decides
            // whether to hide before closing.
            bool minimizeBeforeShow = form.Animate(host, image, this.Location);

            // If the animation form ended up active, the parent window is raised.
            IntPtr activeWindow = Win32Internal.GetActiveWindow();
            if (activeWindow == form.Handle)
            {
                this.BringParentToFront();
            }
            if (minimizeBeforeShow)
            {
                this.Hide();
            }
            // The bubble closes before the owner is repainted and the base bookmark step runs.
            this.Close();
            if (null != base.Owner)
            {
                base.Owner.Update();
            }

            base.DoBookmarkMessage();
        }

        /// <summary>
        /// Gives the halo window the outline built with HaloMargin in SetRegionData.
        /// </summary>
        protected override GraphicsPath GetHaloPath()
        {
            return this.HaloPath;
        }

        /// <summary>
        /// Returns the halo origin as the window location moved up and left by half the margin,
        /// since the centre and arrow terms cancel out. At (300, 200) with HaloMargin 30 the result
        /// is (285, 185); without a halo window it is (0, 0).
        /// </summary>
        protected override Point CalcHaloLocation()
        {
            Point tmp = new Point();
            if (null != this.HaloForm)
            {
                int left = this.Location.X + (this.Width / 2);
                int top = this.Location.Y + (this.Height / 2);

                left = this.Location.X + (this.ParentBounds.Width / 2);
                top = this.Location.Y + (this.ParentBounds.Height / 2) + ARROW_LENGTH;

                float right = left - (this.ParentBounds.Width / 2) - (HaloMargin / 2);
                float bottom = top - (this.ParentBounds.Height / 2) - (HaloMargin / 2) - ARROW_LENGTH;

                tmp = new Point(System.Convert.ToInt32(right), System.Convert.ToInt32(bottom));
            }
            return tmp;
        }

        /// <param name="Message"></param>
        /// <param name="grx"></param>
        /// <param name="gradientBrush"></param>
        /// <param name="owner"></param>
        protected override void HandleCustomHaloDelagate(Form Message, Graphics grx, ref PathGradientBrush gradientBrush, HaloWindow owner)
        {
            // Draws the arrow part of the halo for bubbles whose ArrowPath exists; otherwise the
            // brush and graphics are left untouched.
            BubbleMessage bubbleMessage = Message as BubbleMessage;
            if (null != bubbleMessage && null != bubbleMessage.ArrowPath)
            {
                // The caller's brush is disposed and replaced through ref, so the caller holds the
                // new arrow brush afterwards.
                gradientBrush.Dispose();
                gradientBrush = new PathGradientBrush(bubbleMessage.ArrowPath);
                gradientBrush.WrapMode = WrapMode.Clamp;

                // The gradient centre goes near the arrow corner of the owner's ParentBounds,
                // moved in by ARROW_LENGTH and, for TopRight and BottomLeft, shifted down by
                // HaloMargin; None has no case and keeps the brush's default centre.
                BubbleActionData.ArrowLocation tmpLocation = bubbleMessage.ArrowCorner;
                switch (tmpLocation)
                {
                    case BubbleActionData.ArrowLocation.TopRight:
                        gradientBrush.CenterPoint = new Point(owner.ParentBounds.Right - ARROW_LENGTH, owner.ParentBounds.Top + ARROW_LENGTH + owner.HaloMargin);
                        break;
                    case BubbleActionData.ArrowLocation.BottomRight:
                        gradientBrush.CenterPoint = new Point(owner.ParentBounds.Right - ARROW_LENGTH, owner.ParentBounds.Bottom - ARROW_LENGTH);
                        break;
                    case BubbleActionData.ArrowLocation.TopLeft:
                        gradientBrush.CenterPoint = new Point(owner.ParentBounds.Left + ARROW_LENGTH, owner.ParentBounds.Top + ARROW_LENGTH);
                        break;
                    case BubbleActionData.ArrowLocation.BottomLeft:
                        gradientBrush.CenterPoint = new Point(owner.ParentBounds.Left + ARROW_LENGTH, owner.ParentBounds.Bottom - ARROW_LENGTH + owner.HaloMargin);
                        break;
                }
                // Colour fades from the halo colour at the centre to transparent at the triangle's
                // edge, then the triangle is filled.
                gradientBrush.CenterColor = owner.HaloColor;
                gradientBrush.SurroundColors = new Color[] { Color.Transparent };
                grx.FillPath(gradientBrush, bubbleMessage.ArrowPath);
            }
        }
    }
}
