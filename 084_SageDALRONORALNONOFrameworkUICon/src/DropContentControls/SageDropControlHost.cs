using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls
{
	/// <summary>
	/// Used to notify when the drop down list closes. And to provide the reason
	/// it closed.
	/// </summary>
	public class SageDropControlHostClosedEventArgs : EventArgs
	{
		#region Construction
		public SageDropControlHostClosedEventArgs(SageDropControlHostClosedReason reason)
		{
			m_reason = reason;
		}
		#endregion Construction

		#region Properties
		public SageDropControlHostClosedReason Reason
		{get{return m_reason;}}
		#endregion Properties

		#region Member variables
		private SageDropControlHostClosedReason m_reason;
		#endregion Member variables
	}

    /// <summary>
    /// Used as the drop Window content for the image
    /// </summary>
    [DesignTimeVisible(true)]
	public class SageDropControlHost : Panel
	{
		#region Construction
	    /// <summary>
        /// standard constructor
	    /// </summary>
		public SageDropControlHost()
		{
			// Not selectable, so clicking the host never takes focus from the owning text box.
			TabStop = false;
			SetStyle(ControlStyles.Selectable, false);
			// Hidden until the owner's OpenList shows it.
			Visible = false;
			Cursor = Cursors.Arrow;

			BackColor = SystemColors.Window;
			CausesValidation = false;
			BorderStyle = BorderStyle.FixedSingle;
		} /* SageDropControlHost */
		#endregion Construction

		#region Properties
        /// <summary>
        /// SelectedItem
        /// </summary>
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get{return m_SelectedItem;}
            set 
            {
                // Any change of reference raises SelectionChanged; assigning the same reference
                // never does.
                if ((m_SelectedItem != value) ||
                    ((m_SelectedItem != null) && !m_SelectedItem.Equals(value)))
                {
                    m_SelectedItem = value;
                    OnSelectionChanged(System.EventArgs.Empty);
                }
            }
        } /* SelectedItem */
        protected object m_SelectedItem;
		#endregion Properties

		#region Events
        private SafeDelegate m_SelectionChanged;
		/// <summary>
		/// SelectionChanged event.
		/// </summary>
		public event EventHandler SelectionChanged
		{
			add 	{m_SelectionChanged = SafeDelegate.CombineUnique(m_SelectionChanged, value);}
			remove	{m_SelectionChanged = SafeDelegate.Remove(m_SelectionChanged, value);}
		} /* SelectionChanged */

        private SafeDelegate m_HostClosed;
        /// <summary>
        /// own event to allow subscribers to know when the host closes.
        /// </summary>
        public event SageDropControlHostClosedEventHander HostClosed
        {
            add { m_HostClosed = SafeDelegate.CombineUnique(m_HostClosed, value); }
            remove { m_HostClosed = SafeDelegate.Remove(m_HostClosed, value); }
        } /* HostClosed */

        protected virtual void OnHostClosed(SageDropControlHostClosedEventArgs e)
        {
            if (m_HostClosed != null)
            {
                m_HostClosed.Invoke(new object[] { this, e });
            }
        } /* OnHostClosed */
		#endregion Events

		#region Operations
        protected virtual void OnSelectionChanged(System.EventArgs e)
		{
			if (m_SelectionChanged != null)
			{
				m_SelectionChanged.Invoke(new object[] { this, e });
			}
		} /* OnSelectionChanged */

        public virtual void Reset()
        {
            //nothing yet
        } /* Reset */

		public void Hide(SageDropControlHostClosedReason reason)
		{
			if (Visible)
			{
				// The reason is stored so OnVisibleChanged can report it. Hiding an already hidden
				// host does nothing.
				m_ProcessingHideAction = reason;
				base.Hide();
			}
        } /* Hide */
        private SageDropControlHostClosedReason m_ProcessingHideAction;
		#endregion Operations

		#region Overrides
		new public bool Visible 
		{
			get
			{
				// Once the handle exists, visibility is read from this window's own WS_VISIBLE
				// style bit rather than from the parent chain.
				if (!IsHandleCreated)
					return base.Visible;
				int dwStyle = (int)((Win32.WindowStyle.WS_VISIBLE));
				return (Win32.GetWindowLong(Handle, Win32.WindowLongAttribute.GWL_STYLE) & dwStyle) == dwStyle;                
			}

			set{	base.Visible = value;	}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
            // Created prevents a close event during creation. The reason is reset to Unknown so a
            // later plain hide reports Unknown.
            if (Created && !Visible)
            {
                OnHostClosed(new SageDropControlHostClosedEventArgs(m_ProcessingHideAction));
                m_ProcessingHideAction = SageDropControlHostClosedReason.Unknown; // reset the action reason
            }
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_MOUSEACTIVATE = 0x0021;
			const int WM_ACTIVATEAPP = 0x001C;
			const int WM_KEYDOWN = 0x0100;
			const int MA_NOACTIVATE = 3;

			if (m.Msg == WM_MOUSEACTIVATE)
			{
				// MA_NOACTIVATE lets a click reach the host without activating it, so the owner
				// form keeps activation.
				m.Result = (IntPtr)MA_NOACTIVATE;
				return;
			}
            else if (m.Msg == WM_ACTIVATEAPP)
            {
                // Hide the dropControlHost
                Hide(SageDropControlHostClosedReason.Canceled);
            }
            else if (m.Msg == WM_KEYDOWN)
            {
                // Forward key presses to the visible child controls
                foreach (Control c in this.Controls)
                {
                    if (c.Visible && c.Created)
                    {
                        // Key presses are forwarded to each visible child first, then handled by
                        // the base as well.
                        Win32.SendMessage(c.Handle, m.Msg, m.WParam, m.LParam);
                    }
                }
            }

			base.WndProc (ref m);
		}
		#endregion Overrides

        #region style change so form does not activate when shown
       protected override CreateParams CreateParams
       {
          get
          {
             const uint WS_POPUP = 0x80000000;
             const uint WS_BORDER = 0x00800000;
             const int WS_EX_TOPMOST = 0x00000008;
             const int WS_EX_NOACTIVATE = 0x08000000;

             // Throws a SecurityException when unmanaged code permission is not granted.
             new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Demand();

             CreateParams cp = base.CreateParams;

             // The style is replaced outright: a bordered top-level popup, never a child window.
             cp.Style = unchecked((int)(WS_POPUP | WS_BORDER));

             // Topmost so it floats over other windows; no-activate so showing it never steals
             // activation.
             cp.ExStyle = WS_EX_TOPMOST | WS_EX_NOACTIVATE;

             return cp;
          }
       }
        #endregion style change so form does not activate when shown

        #region SerializationStuff

        /// <summary>
        /// Determines whether to persist control properties.
        /// </summary>
        protected bool ShouldSerializeBackColor()
        {
            // Persisted only when it differs from the default set in the constructor.
            return BackColor != SystemColors.Window;
        }
      
        protected bool ShouldSerializeCausesValidation()
        {
            // The constructor default is false, so only true is persisted.
            return this.CausesValidation;
        }

        protected bool ShouldSerializeBorderStyle()
        {
            return BorderStyle != BorderStyle.FixedSingle;
        }

        #endregion SerializationStuff
    }

    /// <summary>
    /// To allow editing controls to have DataGridView pattern so that when closed,
    /// they can set the Grid active again.  As a side notes, it also supports
    /// the designTimeVisible allowing us to set members in design time.
    /// </summary>
    [DesignTimeVisible(true)]
    public class NoActivateDataGridView : DataGridView
    {
        public NoActivateDataGridView()
        {
            // Not selectable, so clicking the grid does not move focus into it.
            SetStyle(ControlStyles.Selectable, false);
        }
    }

    /// <summary>
    /// To remove the activation of the main form when a toolstrip is shown
    /// in run-time only.
    /// </summary>
    [DesignTimeVisible(true)]
    public class NoActivateToolStrip : ToolStrip
    {
        protected override void WndProc(ref Message m)
        {
            const int WM_MOUSEACTIVATE = 0x0021;
            const int MA_NOACTIVATE = 3;

            // A click on the strip does not activate the window that holds it.
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr) MA_NOACTIVATE;
                return;
            }

            base.WndProc (ref m);
        }
    }
}
