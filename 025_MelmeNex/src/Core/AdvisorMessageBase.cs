// The new advisor's message window base, after MelmeNex.Old.UI.AdvisorMessageBase (002): it keeps
// the fade timer, the delayed no-activate show and the can-show/post-show events, and adds what the
// new BubbleMessage builds on (the host window and message monitor it is shown for, the window
// tracker, content-loaded, destroyed and bookmark hooks, and the click events).
namespace MelmeNex.Core
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using MelmeNex.Core.MsgMonitorTypes;
    using MelmeNex.Services;
    using MelmeNex.Shared;
    using MelmeNex.Shared.Logging;

    public abstract class AdvisorMessageBase : HaloWindow
    {
        /// <summary>
        /// GetWindowLong / SetWindowLongPtr indexes.
        /// </summary>
        protected enum GetWindowPos
        {
            GWLP_HWNDPARENT = -8
        }

        /// <summary>
        /// SetWindowPos flags.
        /// </summary>
        [Flags]
        protected enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOACTIVATE = 0x0010,
            SWP_SHOWWINDOW = 0x0040,
            SWP_NOOWNERZORDER = 0x0200
        }

        private const int WM_DESTROY = 0x0002;
        private const int TIMER_INTERVAL = 100;
        private const double minOpacityValue = 0.2;
        private const double maxOpacityValue = 0.99;
        private const int HWND_NOTOPMOST = -2;
        private int m_atMaxOpacityWaitCount = 0;
        private int windowTimeout = 5000; //5 seconds
        private int maxOpacityWaitAmt = 5000; //5 seconds
        private int m_totalTimeWindowIsShowing = 0;
        private double amountOfOpacityChg = (maxOpacityValue - minOpacityValue) / 100;

        private enum OpacityDirection
        {
            DontChange,
            Increase,
            Decrease
        }
        private OpacityDirection m_opacityDirect = OpacityDirection.Decrease;

        #region Events
        public event AdvisorMessageHandler CanShowMessage;
        public event AdvisorMessageHandler PostShowMessage;
        public event AdvisorMessageClickedHandler MessageElementClicked;
        public event AdvisorMessageClickedHandler BookmarkingMessage;
        #endregion

        #region Protected Data Members
        protected ActionDataContainer m_actionDataContainer;
        protected bool m_messageShown;
        protected string m_topWindowId;
        protected string m_windowId;
        protected bool m_isTopWindow;
        protected IMsgMonitorToEngine m_msgMonitor;
        #endregion

        #region Properties
        internal uint InitialDelay { get; set; }
        internal bool MessageShown { get { return m_messageShown; } }
        public bool CancelShow { get; set; }

        /// <summary>
        /// The host's top window the message is shown for.
        /// </summary>
        protected IntPtr TopWindowHandle { get; set; }

        /// <summary>
        /// Tracks the position and visibility of the window or control the message points at.
        /// </summary>
        internal IWindowTracker TargetTracking { get; set; }
        #endregion

        protected AdvisorMessageBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Called once when the window is destroyed, however that happens.
        /// </summary>
        protected abstract void DestroyProperly();

        #region Overrides of parent class
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.SetInitialState();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!this.IsDisposed)
            {
                Init();
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DESTROY)
            {
                this.DestroyProperly();
            }
            base.WndProc(ref m);
        }
        #endregion

        #region protected methods
        protected bool WindowHasTimedOut()
        {
            return (m_totalTimeWindowIsShowing >= this.windowTimeout);
        }

        protected void WindowTimedOutShutdown()
        {
            this.Close();
        }

        protected virtual void OnMessageElementClicked(AdvisorMessageClickedEventArgs e)
        {
            AdvisorMessageClickedHandler handler = MessageElementClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnBookmarkMessage(AdvisorMessageClickedEventArgs e)
        {
            AdvisorMessageClickedHandler handler = BookmarkingMessage;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Runs after the message was bookmarked (the derived message animates it away first).
        /// </summary>
        protected virtual void DoBookmarkMessage()
        {
        }

        /// <summary>
        /// Raised by the derived message when its window is destroyed.
        /// </summary>
        protected virtual void OnMessageDestroyed()
        {
        }

        /// <summary>
        /// Sets up the region of this message; called when the initial state is applied
        /// </summary>
        protected virtual void SetRegionData()
        {
        }

        /// <summary>
        /// Defines what the tracking mechanism is for this message
        /// </summary>
        public virtual void Track() { }

        protected void FireCanShowMessage()
        {
            try
            {
                AdvisorEventArgs args = new AdvisorEventArgs(this.m_actionDataContainer);
                OnCanShowMessage(args);
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceDebug(GetType().Name + ": can-show handler failed: " + ex.Message);
            }
        }

        protected virtual void OnCanShowMessage(AdvisorEventArgs args)
        {
            if (CanShowMessage != null)
            {
                CanShowMessage(this, args);
                this.CancelShow = args.Cancel;
                this.SetFadeVisual(args.SetFadeVisual);
            }
        }

        /// <summary>
        /// Raised once the window is shown and its content has loaded.
        /// </summary>
        protected virtual void OnWindowShownAndContentLoaded(AdvisorEventArgs args)
        {
            if (PostShowMessage != null)
            {
                PostShowMessage(this, args);
            }
        }
        #endregion

        protected virtual void SetInitialState()
        {
            this.SetRegionData();
            this.Track();
        }

        /// <summary>
        /// Called when the form is first shown; starts the opacity timer
        /// </summary>
        protected virtual void Init()
        {
            if (!this.IsDisposed)
            {
                this.m_totalTimeWindowIsShowing = 0;
                this.m_opacityTimer.Start();
            }
        }

        public void SetFadeVisual(bool isEnabled)
        {
            if (isEnabled)
            {
                this.Opacity = minOpacityValue;
                m_opacityTimer.Tick += new EventHandler(m_opacityTimer_Tick);
                m_opacityTimer.Interval = AdvisorMessageBase.TIMER_INTERVAL;
            }
            else
            {
                m_opacityTimer.Tick -= m_opacityTimer_Tick;
            }
        }

        /// <summary>
        /// Shows the message without activating it, after its InitialDelay unless it was invoked
        /// by hand or was shown before.
        /// </summary>
        public virtual void ShowNoActivate(IntPtr handle)
        {
            this.SetInitialState();
            uint delay = this.m_actionDataContainer.ManualInvoke ? 0 : this.InitialDelay;
            if (delay > 0 && !MessageShown)
            {
                System.Timers.Timer timer = new System.Timers.Timer();
                timer.SynchronizingObject = this;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(ShowWindow);
                timer.Interval = InitialDelay;
                timer.AutoReset = false;
                timer.Enabled = true;
            }
            else
            {
                ShowWindow(this, null);
            }
        }

        private void ShowWindow(object source, System.Timers.ElapsedEventArgs e)
        {
            if (!this.IsDisposed)
            {
                bool visible = true;
                if (TargetTracking != null)
                {
                    visible = TargetTracking.IsCurrentlyVisible;
                }
                uint ss = (uint)(SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOOWNERZORDER | SetWindowPosFlags.SWP_SHOWWINDOW);
                FireCanShowMessage();
                if (!CancelShow && visible)
                {
                    Win32Internal.SetWindowPos(this.Handle, new IntPtr(HWND_NOTOPMOST), Location.X, this.Location.Y, 0, 0, ss);
                    this.Visible = true;
                    return;
                }
                AdvisorTraceSource.Instance.TraceError(string.Format("Failed to display message action: {0}.  Parent window was not topmost", this.m_actionDataContainer.Header.Id));
                this.Close();
            }
        }

        private void m_opacityTimer_Tick(object sender, EventArgs e)
        {
            m_totalTimeWindowIsShowing += AdvisorMessageBase.TIMER_INTERVAL;
            double opacityVal = this.Opacity;
            if (this.m_opacityDirect == OpacityDirection.Decrease)
            {
                opacityVal += this.amountOfOpacityChg;
                if (opacityVal > maxOpacityValue)
                {
                    opacityVal = maxOpacityValue;
                    if (m_atMaxOpacityWaitCount >= maxOpacityWaitAmt)
                    {
                        this.m_opacityDirect = OpacityDirection.Increase;
                    }
                    else
                    {
                        m_atMaxOpacityWaitCount += AdvisorMessageBase.TIMER_INTERVAL;
                    }
                }
            }
            else if (this.m_opacityDirect == OpacityDirection.Increase)
            {
                opacityVal -= this.amountOfOpacityChg;
                if (!WindowHasTimedOut())
                {
                    if (opacityVal <= minOpacityValue)
                    {
                        opacityVal = minOpacityValue;
                        this.m_opacityDirect = OpacityDirection.Decrease;
                        this.m_atMaxOpacityWaitCount = 0;
                    }
                }
                else if (opacityVal <= minOpacityValue)
                {
                    this.WindowTimedOutShutdown();
                }
            }
            if (this.Opacity != opacityVal)
            {
                this.Opacity = opacityVal;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Timer m_opacityTimer;
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_opacityTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 282);
            this.Name = "BaseGuideView";
            this.Text = "BaseGuideView";
            this.ResumeLayout(false);
        }
    }
}
