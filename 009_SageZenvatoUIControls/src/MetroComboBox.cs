using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Drop-down that raises OnSelectionMade once per completed choice (Enter, a mouse pick, or
    /// leaving the control) rather than on every arrow-key step, and paints its own border over the
    /// native frame after each WM_PAINT.
    /// </summary>
    public class MetroComboBox : SageComboBox, IMetroUI
    {
        #region Sage Control Override
        public void ApplyMetroStyle()
        {
            this.Font = MetroResources.DEFAULT_FONT;
            this.ForeColor = MetroResources.WHITE_BACK_FORE_COLOR;

            m_highlightBackColor = MetroResources.HOVER_ACTIVE_COLOR;
            m_highlightForeColor = MetroResources.DEFAULT_FORE_COLOR;

            m_borderColor = MetroResources.SUPPORT_GREY_COLOR;
            m_borderStyle = ButtonBorderStyle.Solid;

            m_promptForeColor = MetroResources.ICON_DISABLED_COLOR;
            this.Height = 23;
            this.ItemHeight = 17;
        }
        #endregion
        #region Members
        private const int CB_SETTOPINDEX = 0x015C;
        private Color m_borderColor = MetroResources.SUPPORT_GREY_COLOR;
        private ButtonBorderStyle m_borderStyle = ButtonBorderStyle.Solid;
        private Color m_highlightBackColor = MetroResources.HOVER_ACTIVE_COLOR;
        private Color m_highlightForeColor = MetroResources.DEFAULT_FORE_COLOR;
        private Color m_promptForeColor = MetroResources.ICON_DISABLED_COLOR;
        /// <summary>
        /// Last index reported through OnSelectionMade; -1 means nothing has been reported yet. The
        /// SelectedIndex setter also writes it, so changes made by code are never reported.
        /// </summary>
        private int m_currentIndex = -1;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Public Methods

        /// <summary>
        /// Creates a new instance of the MetroComboBox control.
        /// </summary>
        public MetroComboBox()
        {
            InitializeComponent();
            // Defaults to true, so the drop-down keeps standard behaviour unless a caller turns
            // this off.
            this.ScrollToSelectionOnDropDown = true;
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Invokes the OnDrawItem event.
        /// </summary>
        /// <param name="e">Event parameter.</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            DrawItemEventArgs args = e;
            // Index -1 with no selection is the edit area showing no item. It is drawn in the
            // prompt colour, with the Selected bit cleared so the system highlight is not used.
            if (e.Index == -1 && SelectedIndex == -1)
            {
                args = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
                    e.State & ~DrawItemState.Selected,
                    this.m_promptForeColor, this.BackColor);
            }
            else if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                args = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
                    e.State & ~DrawItemState.Selected,
                    this.m_highlightForeColor, this.m_highlightBackColor);
            }
            base.OnDrawItem(args);
        }
        #endregion
        #region Selection Made
        /// <summary>
        /// Event raised when a selection is made
        /// </summary>
        public event EventHandler OnSelectionMade;

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Helper to fire the selection made event.
        /// </summary>
        protected void FireSelectionMade()
        {
            // Fires only when the index differs from the last one reported, so Enter followed by
            // Leave on the same item reports once. With no handler attached, m_currentIndex is
            // left alone, so a handler attached later still sees the pending change.
            if (m_currentIndex != this.SelectedIndex && OnSelectionMade != null)
            {
                m_currentIndex = this.SelectedIndex;
                // Handlers receive null EventArgs.
                OnSelectionMade(this, null);
            }
        }

        /// <summary>
        /// Invoke our selection made event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            // A change caused by a key (arrow keys) is not reported here; Enter or Leave reports
            // it. The flag is cleared after every change, so only the change right after a key
            // down is held back.
            if (!m_inKeyPress)
            {
                FireSelectionMade();
            }
            m_inKeyPress = false;
        }
        /// <summary>
        /// Get/Set for Scroll to selection on drop down
        /// </summary>
        public bool ScrollToSelectionOnDropDown
        {
            get;
            set;
        }
        /// <summary>
        /// Enter key press is detected
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == 13) // Carriage Return
            {
                FireSelectionMade();
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Need to track this so we don't get the double selected event firing
        /// </summary>
        private bool m_inKeyPress;

        /// <summary>
        /// On key down event to track enter key.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Set before base processing so the value change caused by this key sees the flag.
            m_inKeyPress = true;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// On leave make sure event is fired.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            FireSelectionMade();
            base.OnLeave(e);
        }

        /// <summary>
        /// Click event to track click actions
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Clearing the flag lets a mouse pick made after keyboard navigation report at once.
            m_inKeyPress = false;
            base.OnClick(e);
        }

        /// <summary>
        /// Get/Set for SelectedIndex
        /// </summary>
        [Browsable(false)]
        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                // Recorded before base is set, so the OnSelectedValueChanged this triggers finds
                // no difference and raises nothing.
                m_currentIndex = value;
                base.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Process Windows-based messages.
        /// </summary>
        /// <param name="m">The Windows Message to process.</param>
        protected override void WndProc(ref Message m)
        {
            // With ScrollToSelectionOnDropDown off, a click on a closed DropDownList opens the
            // list here, scrolls it to the first item (CB_SETTOPINDEX with 0) and takes focus. The
            // message is not passed to base.
            if (!this.ScrollToSelectionOnDropDown && m.Msg == Win32.WM_LBUTTONDOWN && !this.DroppedDown && this.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                this.DroppedDown = true;
                Win32.SendMessage(Handle, CB_SETTOPINDEX, 0, 0);
                this.Focus();
            }
            else
            {
                base.WndProc(ref m);
                // Drawn after base painting so it lies on top of the native frame, covering the
                // full control bounds.
                if (m.Msg == Win32.WM_PAINT)
                {
                    using (Graphics graphics = Graphics.FromHwnd(Handle))
                    {
                        Rectangle rect = new Rectangle(0, 0, Width, Height);
                        ControlPaint.DrawBorder(graphics, rect, m_borderColor, m_borderStyle);
                    }
                }
            }
        }
        #endregion
    }
}
