/*
 * Shows an advisor message on top of its halo base without taking focus, and can fade it in and
 * out on a timer. ShowNoActivate applies the region and tracking, then shows the window at once or
 * after InitialDelay through a one-shot timer. ShowWindow asks CanShowMessage subscribers whether
 * to go ahead and whether to fade. It then either places the window and raises PostShowMessage, or
 * logs the failure and closes. OnShown resets the elapsed count and starts the opacity timer,
 * whose tick handler runs only if SetFadeVisual(true) attached it.
 */
namespace MelmeNex.Old.UI
{
    #region using Directives

    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    using MelmeNex.Old.Common;
    using MelmeNex.Old.Interfaces;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using MelmeNex.Old.Utilities;
    #endregion using Directives

    /// <summary>
    /// Subclasses must supply CloseProperly, which runs when the native window is destroyed, and
    /// may override SetRegionData and Track, which both run from SetInitialState.
    /// </summary>
    public abstract class AdvisorMessageBase : HaloWindow
    {
        #region member vairables

        /// <summary>
        /// Milliseconds between fade ticks; each tick also adds this amount to the elapsed-time and
        /// hold counters, so both counters move in steps of 100 ms.
        /// </summary>
        private const int TIMER_INTERVAL = 100;

        /// <summary>
        /// Opacity set when fading is enabled, and the floor at which a dimming pass either turns
        /// around or, once timed out, closes the window.
        /// </summary>
        private const double minOpacityValue = 0.2;

        /// <summary>
        /// Ceiling at which a brightening pass is clamped and the hold count starts;
        /// OnSavingMessage also pins the opacity here.
        /// </summary>
        private const double maxOpacityValue = 0.99;

        private const uint SWP_SHOWWINDOW = 0x0040;

        private const int HWND_NOTOPMOST = -2;

        /// <summary>
        /// Milliseconds held at maximum opacity in the current cycle; reset to zero only when a
        /// dimming pass reaches the minimum before the timeout.
        /// </summary>
        private int m_atMaxOpacityWaitCount = 0;

        private const int warmUpCoolDownTime = 1;

        /// <summary>
        /// Elapsed milliseconds after which the next dimming pass that reaches the minimum closes
        /// the window instead of turning around.
        /// </summary>
        private int windowTimeout = 5000; //5 seconds

        /// <summary>
        /// With 100 ms ticks the hold count reaches 5000 after 50 ticks at maximum, and the
        /// following tick switches to dimming.
        /// </summary>
        private int maxOpacityWaitAmt = 5000; //5 seconds

        private int m_totalTimeWindowIsShowing = 0;

        /// <summary>
        /// (0.99 − 0.2) / 100 is a small fraction of the opacity range, so each fade tick
        /// changes the opacity in small steps.
        /// </summary>
        private double amountOfOpacityChg = (maxOpacityValue - minOpacityValue) / 100;

        /// <summary>
        /// In the tick handler the Decrease branch raises the opacity and the Increase branch
        /// lowers it; DontChange has no branch, so the opacity holds while elapsed time still
        /// grows.
        /// </summary>
        private enum OpacityDirection
        {
            DontChange,
            Increase,
            Decrease
        }

        /// <summary>
        /// Starts in the branch that raises the opacity, so a fading message first brightens from
        /// the minimum.
        /// </summary>
        private OpacityDirection m_opacityDirect = OpacityDirection.Decrease;

        #endregion

        #region Events

        /// <summary>
        /// SavingMessage is raised after the fade is stopped, CanShowMessage is consulted before
        /// the window appears, and PostShowMessage follows once it is visible.
        /// </summary>
        public event AdvisorMessageHandler SavingMessage;
        public event AdvisorMessageHandler CanShowMessage;
        public event AdvisorMessageHandler PostShowMessage;
        public event AdvisorMessageClickedHandler ClickMessageLink;
        public event AdvisorMessageClickedHandler ClickMessageAction;
        public event AdvisorMessageClickedHandler ClickMessageState;

        #endregion

        #region Protected Data Members

        protected ActionDataContainer m_actionDataContainer;
        protected ITopLevelWindowIdentification m_parentWindow;
        protected bool m_messageShown;

        #endregion

        #region Public Properties

        /// <summary>
        /// Delay in milliseconds, used as the one-shot timer interval unless the action is invoked
        /// manually.
        /// </summary>
        internal uint InitialDelay { get; set; }

        internal bool MessageShown { get { return m_messageShown; } }

        /// <summary>
        /// Copied from the CanShowMessage arguments; when true, ShowWindow logs and closes instead
        /// of showing.
        /// </summary>
        public bool CancelShow { get; set; }

        internal IFieldWindowIdentification TargetControl { get; set; }

        internal IWindowTracking TargetTracking { get; set; }

        protected IntPtr ParentHandle { get; set; }
         #endregion Public Properties

        #region Abstract Methods

        protected abstract void CloseProperly();

        #endregion Abstract Methods

        /// <summary>
        /// The base constructor for all Advisor Pop-up Messages
        /// </summary>
        protected AdvisorMessageBase()
        {
            // Creates the container and the opacity timer that Init, SetFadeVisual and
            // OnSavingMessage use, so it must run before any of them.
            this.InitializeComponent();
        }

        #region Overrides of parent class

        /// <summary>
        /// Handles the <see cref="Form.Load"/> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="EventArgs"/> instance 
        /// containing the event data.
        /// </param>
        /// <remarks>		
        /// For more information about this event, 
        /// see <see href="http://msdn.microsoft.com/en-us/library/system.windows.forms.form.load.aspx">Form.Load Event</see> 	
        /// on MSDN.
        /// </remarks>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Region and tracking are applied here and again in ShowNoActivate, so overrides of
            // SetRegionData and Track can run more than once.
            this.SetInitialState();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);


            // Skips starting the timer if the form was disposed during the base handling.
            if (!this.IsDisposed)
            {
                Init();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Lets the subclass act on WM_DESTROY before the base class processes the message.
            if (m.Msg == Win32.WM_DESTROY)
            {
                this.CloseProperly();
            }

            base.WndProc(ref m);
        }

        #endregion

        #region protected methods

        protected bool WindowHasTimedOut()
        {
            // With the 5000 ms timeout, a full fade-in of about ten seconds already exceeds it, so
            // the first dimming pass ends in Close.
            return (m_totalTimeWindowIsShowing >= this.windowTimeout);
        }

        protected void WindowTimedOutShutdown()
        {
            this.Close();
        }

        /// <summary>
        /// Raises the SavingMessage event
        /// </summary>
        protected virtual void OnSavingMessage()
        {
            // Stopping the timer freezes both the fade and the timeout, so the message stays at
            // full opacity and is not closed by the tick handler.
            this.m_opacityTimer.Stop();
            this.Opacity = maxOpacityValue;

            if (SavingMessage != null)
            {
                IntPtr parentWindow = Win32.GetWindowLong(this.Handle, (int)Win32.GetWindowLongFlags.GWLP_HWNDPARENT);

                SavingMessage(this, new AdvisorEventArgs(this.m_actionDataContainer));
            }
        }

        protected virtual void OnClickMessageLink(AdvisorMessageClickedEventArgs e)
        {
            if (ClickMessageLink != null)
            {
                ClickMessageLink(this, e);
            }
        }

        protected virtual void OnClickMessageAction(AdvisorMessageClickedEventArgs e)
        {
            if (ClickMessageAction != null)
            {
                ClickMessageAction(this, e);
            }
        }

        protected virtual void OnClickMessageState(AdvisorMessageClickedEventArgs e)
        {
            if (ClickMessageState != null)
            {
                ClickMessageState(this, e);
            }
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

        /// <summary>
        /// Raises the CanShowMessage event, ignoring any exception
        /// thrown by its handlers
        /// </summary>
        protected void FireCanShowMessage()
        {
            // Exceptions from handlers are dropped. CancelShow and the fade setting then keep
            // their earlier values, and with the default CancelShow of false the window still
            // shows.
            try
            {
                AdvisorEventArgs args = new AdvisorEventArgs(this.m_actionDataContainer);

                OnCanShowMessage(args);
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;

            }
        }

        protected virtual void OnCanShowMessage(AdvisorEventArgs args)
        {
            if (CanShowMessage != null)
            {
                // Both values are copied only when there is a subscriber; with none, the fade
                // handler stays detached and the opacity is left unchanged.
                CanShowMessage(this, args);
                this.CancelShow = args.Cancel;
                this.SetFadeVisual(args.SetFadeVisual);
            }
        }

        #endregion


        /// <summary>
        /// Applies the region data and tracking of this message
        /// </summary>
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
                // Restarts the timeout from the moment the form is shown.
                this.m_totalTimeWindowIsShowing = 0;
                // The timer runs even without the fade handler attached, and its ticks then do
                // nothing.
                this.m_opacityTimer.Start();
            }
        }

        /// <summary>
        /// Enables or disables the fade animation that increases/decreases
        /// the opacity of this message.
        /// </summary>
        /// <param name="isEnabled">
        /// True == the opacity is set to its minimum and the fade animation is attached.
        /// False == the fade animation is detached.
        /// </param>
        public void SetFadeVisual(bool isEnabled)
        {

            // Each true call adds one more subscription of the tick handler, and each false call
            // removes one.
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

        public virtual void ShowNoActivate(IntPtr handle)
        {
            //Setup the state of the window
            this.SetInitialState();

            // Manually invoked actions ignore InitialDelay.
            uint delay = this.m_actionDataContainer.ManualInvoke ? 0 : this.InitialDelay;

            // A message already shown is displayed at once even when a delay is set.
            if (delay > 0 && !MessageShown)
            {
                System.Timers.Timer timer = new System.Timers.Timer();
                // The synchronizing object makes Elapsed run on the form's UI thread, which
                // ShowWindow needs because it touches the handle and Visible.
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
                //Grab the parent window
                IntPtr parentHandle = Win32.GetWindowLong(this.Handle, (int)Win32.GetWindowLongFlags.GWLP_HWNDPARENT);

                bool visible = true;

                // Without a tracking object the target counts as visible.
                if (TargetTracking != null)
                {
                    visible = TargetTracking.IsVisible;
                }

                // NOMOVE and NOSIZE make SetWindowPos ignore the position and size passed, so only
                // z-order and visibility change; NOACTIVATE leaves focus where it is.
                uint ss = (Win32.SWP_NOACTIVATE | Win32.SWP_NOSIZE | Win32.SWP_NOMOVE | Win32.SWP_NOOWNERZORDER | SWP_SHOWWINDOW);

                // Handlers may cancel the show, or enable fading, which drops the opacity to the
                // minimum before the window appears.
                FireCanShowMessage();
                

                if (!CancelShow)
                {
                    if (visible)
                    {
                        Win32.SetWindowPos(this.Handle, new IntPtr(HWND_NOTOPMOST),
                      Location.X, this.Location.Y, 0, 0, ss);

                        this.Visible = true;

                        AdvisorEventArgs args = new AdvisorEventArgs(this.m_actionDataContainer);
                        OnWindowShown(args);
                        return;
                    }
                }

                // Reached when CancelShow is true or the tracked target is not visible; the
                // failure is logged as an error and the form closed.
                string message = string.Format("Failed to display message action: {0}.  Parent window was not topmost", this.m_actionDataContainer.Header.Id);
                IPALogger.Instance.WriteEvent(LogFile.RecordType.ERROR, message);
                this.Close();

            }
        }

        /// <summary>
        /// This function will add to the initial time the window has been shown.
        /// once this time has hit 5 seconds the window will be closed
        /// when it next fades to its minimum opacity.
        /// </summary>
        /// <remarks>
        /// This will occurr for all windows regardless of focus, intended to ensure
        /// messages do not linger on teh screen forever.
        /// </remarks>
        private void m_opacityTimer_Tick(object sender, EventArgs e)
        {
            // Time accrues on every tick, including while the opacity is held at maximum, so the
            // timeout covers the whole cycle.
            m_totalTimeWindowIsShowing += AdvisorMessageBase.TIMER_INTERVAL;

            double opacityVal = this.Opacity;
            if (this.m_opacityDirect == OpacityDirection.Decrease)
            {
                //Make it visible
                opacityVal += this.amountOfOpacityChg;
                // Example: from 0.2 in steps of 0.0079, the opacity passes 0.99 after about 100
                // ticks, roughly ten seconds, and is clamped there.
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

                //Make it invisible
                opacityVal -= this.amountOfOpacityChg;

                // Once timed out, the direction never switches back, so the opacity keeps dropping
                // until it reaches the minimum and the window closes.
                bool timedout = WindowHasTimedOut();
                if (!timedout)
                {
                    if (opacityVal <= minOpacityValue)
                    {
                        opacityVal = minOpacityValue;
                        this.m_opacityDirect = OpacityDirection.Decrease;
                        this.m_atMaxOpacityWaitCount = 0;
                    }
                }
                else
                {
                    if (opacityVal <= minOpacityValue)
                    {
                        this.WindowTimedOutShutdown();
                    }
                }

            }
            if (this.Opacity != opacityVal)
            {
                this.Opacity = opacityVal;
            }
        }

        protected virtual void OnWindowShown(AdvisorEventArgs args)
        {
            if (PostShowMessage != null)
            {
                PostShowMessage(this, args);
            }
        }



        protected override void Dispose(bool disposing)
        {
            // The opacity timer was created inside components, so disposing the container also
            // disposes the timer.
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
            // 
            // AdvisorMessageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 282);
            this.Name = "BaseGuideView";
            this.Text = "BaseGuideView";
            this.ResumeLayout(false);

        }
    }
}
