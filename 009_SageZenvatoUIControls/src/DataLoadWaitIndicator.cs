/*
 * Shows a small "loading" panel in which two picture boxes at the same spot take turns being
 * visible on each timer tick, which makes the image appear to animate. Start records which control
 * has focus, disables everything in EnabledControls, centres the panel within ParentControl and
 * starts the timer. Stop reverses this: it halts the timer, re-enables the listed controls, hides
 * the panel and gives focus back. m_isRunning stops a second Start from running again, but Stop
 * has no such guard.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.UI.Controls
{
    [DesignTimeVisible(true)]
    public partial class DataLoadWaitIndicator : UserControl
    {
        #region Fields
        private Label controllerName;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Panel panel;
        private Control m_parentControl;
        /// <summary>
        /// Drives the animation; the interval is 300 ms unless changed through Interval.
        /// </summary>
        private Timer m_refreshTimer = new Timer();
        private ArrayList m_enabledControls = new ArrayList();
        /// <summary>
        /// Innermost focused control found by GetActiveControl at Start; SetActiveControl refocuses
        /// it at Stop.
        /// </summary>
        private Control m_ActiveControl;
        private IContainer components;
        private bool m_isRunning;
        #endregion

        #region Constructors
        public DataLoadWaitIndicator()
        {
            InitializeComponent();
            m_refreshTimer.Interval = 300;

            // At design time no Tick handler is attached and no images load; 3D borders make the
            // empty boxes and label visible in the designer.
            if (!BaseUserControl.IsDesignMode)
            {
                m_refreshTimer.Tick += new System.EventHandler(m_refreshTimer_Tick);
                pictureBox1.Image = ResourceManager.Instance.GetImage("ListView.ProgressArrow1");
                pictureBox2.Image = ResourceManager.Instance.GetImage("ListView.ProgressArrow2");
            }
            else
            {
                pictureBox1.BorderStyle = BorderStyle.Fixed3D;
                pictureBox2.BorderStyle = BorderStyle.Fixed3D;
                controllerName.BorderStyle = BorderStyle.Fixed3D;
            }
        }

        public DataLoadWaitIndicator(string message) : this()
        {
            // Tag and Text both get the custom message, replacing the default loading text set in
            // InitializeComponent.
            controllerName.Tag = message;
            controllerName.Text = message;
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped and its handler detached before disposal, so no Tick can
                // reach a disposed control.
                m_refreshTimer.Stop();
                m_refreshTimer.Tick -= new System.EventHandler(m_refreshTimer_Tick);
                m_refreshTimer.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel = new Panel();
            pictureBox2 = new PictureBox();
            pictureBox1 = new PictureBox();
            controllerName = new Label();
            panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.Controls.Add(this.pictureBox2);
            panel.Controls.Add(this.pictureBox1);
            panel.Controls.Add(this.controllerName);
            panel.Dock = DockStyle.Fill;
            panel.Location = new System.Drawing.Point(0, 0);
            panel.Name = "panel";
            panel.Size = new System.Drawing.Size(250, 46);
            panel.TabIndex = 4;
            // 
            // pictureBox2
            // 
            pictureBox2.Location = new System.Drawing.Point(31, 10);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(32, 32);
            pictureBox2.TabIndex = 6;
            pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new System.Drawing.Point(31, 10);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(32, 32);
            pictureBox1.TabIndex = 5;
            pictureBox1.TabStop = false;
            // 
            // controllerName
            // 
            controllerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            controllerName.Font = new Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            controllerName.Location = new System.Drawing.Point(67, 15);
            controllerName.Name = "controllerName";
            controllerName.Size = new System.Drawing.Size(158, 21);
            controllerName.TabIndex = 3;
            controllerName.Tag = "Your data is loading...";
            controllerName.Text = "Your data is loading...";
            // 
            // DataLoadWaitIndicator
            // 
            this.BackColor = Color.FromArgb(224, 224, 224);
            this.Controls.Add(panel);
            this.Name = "DataLoadWaitIndicator";
            this.Size = new System.Drawing.Size(250, 46);
            panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        private void m_refreshTimer_Tick(object sender, EventArgs e)
        {
            PictureBox currentImage = null;
            PictureBox nextImage = null;

            // Exactly one box is visible at a time, because Start sets that state and every tick
            // swaps it. Example: box 1 visible, so after this tick box 2 is shown and box 1
            // hidden.
            if (pictureBox1.Visible == true)
            {
                currentImage = pictureBox1;
                nextImage = pictureBox2;
            }
            else
            {
                currentImage = pictureBox2;
                nextImage = pictureBox1;
            }

            currentImage.Visible = false;
            nextImage.Visible = true;
            // Re-centring on every tick keeps the panel centred if the parent is resized while
            // loading.
            ComputeResize();
            Repaint();
        }
        #endregion

        #region Private Methods
        public void EnableDisableControls(bool enabled)
        {
            try
            {
                // Entries that are not a Control or a Menu are skipped. For a Menu, only its
                // top-level MenuItems are changed.
                foreach (var control in m_enabledControls)
                {
                    if (control is Control)
                    {
                        (control as Control).Enabled = enabled;
                    }
                    else if (control is ToolStrip)
                    {
                        (control as ToolStrip).Enabled = enabled;
                    }
                    else if (control is Menu)
                    {
                        foreach (var item in (control as Menu).MenuItems)
                        {
                            ((MenuItem)item).Enabled = enabled;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Repaint()
        {
            // Invalidate alone waits for a queued paint message; calling Update paints at once, so
            // the animation shows even while the UI thread is busy elsewhere.
            pictureBox1.Invalidate();
            pictureBox2.Invalidate();
            pictureBox1.Update();
            pictureBox2.Update();
            this.Invalidate();
            this.Update();
        }

        private void ComputeResize()
        {
            if (ParentControl != null)
            {
                int ycoord = this.ParentControl.Location.Y;
                int xcoord = this.ParentControl.Location.X;

                // The left offset comes from the widths and the top offset from the heights,
                // whatever the variable names say. Example: parent 600×400, indicator 250×46 gives
                // X = 300 − 125 = 175 and Y = 200 − 23 = 177.
                ycoord = (this.ParentControl.Size.Width / 2) - (this.Size.Width / 2);
                xcoord = (this.ParentControl.Size.Height / 2) - (this.Size.Height / 2);

                // The location is relative to the panel's own parent, so the result is centred
                // only when that parent is ParentControl or shares its origin.
                this.Location = new Point(ycoord, xcoord);
            }
        }

        /// <summary>
        /// Gets the refreshing interval for the waiting icons. Use this
        /// value to provide a nice smooth screen behavior.
        /// </summary>
        public int Interval
        {
            get
            {
                return m_refreshTimer.Interval;
            }
            set
            {
                m_refreshTimer.Interval = value;
            }
        }

        /// <summary>
        /// Gets the parent control. Use this value to set up
        /// the parent control used to reposition the WaitIndicator
        /// </summary>
        [Browsable(false)]
        public Control ParentControl
        {
            get { return m_parentControl; }
            set { m_parentControl = value; }
        }

        /// <summary>
        /// Gets a collection of disabled controls. Add controls
        /// that must be disabled before the DataLoadWaitIndicator
        /// goes on. This helps developers from disabling controls
        /// that are already disabled.
        /// </summary>
        [Browsable(false)]
        public ArrayList EnabledControls
        {
            // Stop sets every listed item to enabled, whatever its state before Start, so list
            // only items that should be usable once loading ends.
            get { return m_enabledControls; }
            set { m_enabledControls = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Toggles the indicator to start and run until a 
        /// call to Stop has been made.
        /// </summary>
        public void Start()
        {
            if (m_isRunning)
            {
                return;
            }

            // Focus is captured before the controls are disabled, so the control that had it can
            // still be found and refocused later.
            GetActiveControl();
            EnableDisableControls(false);
            pictureBox1.Visible = true;
            pictureBox2.Visible = false;
            this.ComputeResize();
            m_refreshTimer.Start();
            m_isRunning = true;
            // m_isRunning is set before the panel is shown, so a Start call made while it is
            // showing returns at once.
            this.Show();
            Repaint();
        }

        /// <summary>
        /// Turns off the DataLoadWaitIndicator animation
        /// </summary>
        public void Stop()
        {
            m_isRunning = false;
            m_refreshTimer.Stop();
            EnableDisableControls(true);
            Repaint();
            this.Hide();
            SetActiveControl();
        }


        /// <summary>
        /// Find out what control has the focus (cursor)
        /// </summary>
        void GetActiveControl()
        {
            if (Parent != null)
            {
                // Starts with Parent as a fallback, then follows ActiveControl down through nested
                // containers. Example: Form → UserControl → TextBox ends on the TextBox.
                m_ActiveControl = Parent;
                ContainerControl ctl = Parent as ContainerControl;
                while (ctl != null)
                {
                    if (ctl.ActiveControl != null)
                    {
                        m_ActiveControl = ctl.ActiveControl;
                    }
                    ctl = ctl.ActiveControl as ContainerControl;
                }
            }
        }

        void SetActiveControl()
        {
            if (m_ActiveControl != null)
            {
                // Only the direct Parent's ActiveControl is reset; nested containers are left as
                // they are, and the Focus call below reaches the control itself.
                ContainerControl container = Parent as ContainerControl;
                if (container != null)
                {
                    container.ActiveControl = m_ActiveControl;
                }

                // Fix for Pass-through of mouse clicks
                // On a Dashboard, clicking anywhere will execute the first command item.
                // It's due to the fact they are using our DataLoadWaitIndicator component
                // and setting the focus on the control that was previously set. It doesn't 
                // lose the focus properly. Go figure. Because of this race condition,
                // it will therefore set the focus to the commandZone and execute it.
                // The Focus function is the secret here to make it consistent.
                m_ActiveControl.Focus();
            }
        }
        #endregion
    }
}
