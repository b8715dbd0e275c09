/*
 * Base Windows Forms form that adds recursive initialization of child controls, a Minimize event,
 * a close notification and saving and restoring of window position. On load it captures the
 * current placement as the original view state, then applies any state a subclass returns from
 * LoadViewState. On close it reads the placement again and passes it to SaveViewState. The window
 * procedure override turns two native messages into the FormAboutToClose and Minimize
 * notifications before normal processing. Persistence comes from subclasses overriding
 * LoadViewState and SaveViewState, which do nothing here.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	[ComVisible(false)]
	public class BaseForm : Form, IInitializable, IMinimizable
	{
		/// <summary>
		/// Set when the close message arrives in WndProc and never cleared afterwards; exposed
		/// through IsClosing.
		/// </summary>
		private bool m_isClosing;

		/// <summary>
		/// Created lazily on first access to MyBindingAgent, with this form as its owner.
		/// </summary>
		private BindingAgent m_bindingAgent;

		/// <summary>
		/// Placement captured in OnLoad before any loaded state is applied. It is null before load,
		/// so ResetViewState does nothing until then.
		/// </summary>
		private ViewState m_originalViewState;

		/// <summary>
		/// Holds the handlers added through Minimize; null until the first handler is added.
		/// </summary>
		private SafeDelegate m_formMinimize;

		public event FormAboutToCloseHandler FormAboutToClose;

		protected void OnFormAboutToClose()
		{
			// Copied to a local so the null check and the call see the same delegate even if
			// handlers change in between.
			FormAboutToCloseHandler formAboutToClose = this.FormAboutToClose;
			if (formAboutToClose != null)
			{
				formAboutToClose.Invoke(this);
			}
		}

		public event EventHandler Minimize
		{
			add
			{
				m_formMinimize = SafeDelegate.CombineUnique(m_formMinimize, value);
			}

			remove
			{
				m_formMinimize = SafeDelegate.Remove(m_formMinimize, value);
			}
		}

		public BindingAgent MyBindingAgent
		{
			get
			{
				if (m_bindingAgent == null)
				{
					m_bindingAgent = new BindingAgent(this);
				}
				return m_bindingAgent;
			}
		}

		public bool IsClosing => m_isClosing;

		public bool IsDesignMode => BaseUserControl.IsDesignMode;

		public virtual void Initialize()
		{
			InitializeControls(this);
		}

		/// <summary>
		/// Walks the whole control tree depth-first, calling Initialize on each IInitializable
		/// child before descending into its children. The control passed in is not initialized
		/// itself.
		/// </summary>
		public static void InitializeControls(Control ctrl)
		{
			foreach (Control control in ctrl.Controls)
			{
				IInitializable initializable = control as IInitializable;
				if (initializable != null)
				{
					initializable.Initialize();
				}
				InitializeControls(control);
			}
		}

		public void OnMinimize(EventArgs e)
		{
			if (m_formMinimize != null)
			{
				SafeDelegate formMinimize = m_formMinimize;
				object[] args = new object[2] { this, e };
				formMinimize.Invoke(args);
			}
		}

		protected virtual ViewState LoadViewState()
		{
			return null;
		}

		protected virtual void SaveViewState(ViewState state)
		{
		}

		protected virtual ViewState GetOriginalViewState()
		{
			return GetViewState();
		}

		protected virtual void ResetViewState()
		{
			SetViewState(m_originalViewState);
		}

		protected virtual ViewState GetViewState()
		{
			// DesktopBounds is the fallback when the form is disposed or reading the native
			// placement throws.
			Rectangle boundingRect = DesktopBounds;
			try
			{
				if (!IsDisposed)
				{
					Win32.WINDOWPLACEMENT windowPlacement = new Win32.WINDOWPLACEMENT(Win32.ShowCommand.SW_NORMAL);
					// The normal position from the placement gives the restored bounds even when
					// the form is minimized or maximized. A maximized form therefore saves its
					// un-maximized size along with its Maximized state.
					Win32.GetWindowPlacement(Handle, ref windowPlacement);
					boundingRect = new Rectangle(windowPlacement.rcNormalPosition.left, windowPlacement.rcNormalPosition.top, windowPlacement.rcNormalPosition.Width, windowPlacement.rcNormalPosition.Height);
				}
			}
			catch (Exception ex)
			{
				// Failures are only logged at debug level and are otherwise swallowed, so
				// GetViewState does not throw here.
				if (ZenvatoLogFile.Instance.WillLogDebug(LogFile.LogCategory.UI))
				{
					ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.UI, "Getting window position for {0} returned {1}", new object[2] { base.Text, ex.Message });
				}
			}
			return new ViewState(base.Text, boundingRect, base.WindowState);
		}

		protected virtual void SetViewState(ViewState state)
		{
			if (state != null)
			{
				// Only resizable borders receive the full saved bounds. Fixed-size forms keep
				// their size and are only moved to the saved top-left corner.
				if (FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow)
				{
					DesktopBounds = state.BoundingRect;
				}
				else
				{
					base.Location = new Point(state.BoundingRect.Left, state.BoundingRect.Top);
				}
				base.WindowState = state.WindowState;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Skipped at design time, so no placement is captured or restored in the designer.
			if (!base.DesignMode)
			{
				// Captured before the loaded state is applied, so ResetViewState returns to the
				// layout as first shown. The loaded state is applied directly rather than through
				// SetViewState, so its bounds are set even for fixed-border forms.
				m_originalViewState = GetOriginalViewState();
				ViewState viewState = LoadViewState();
				if (viewState != null)
				{
					DesktopBounds = viewState.BoundingRect;
					base.WindowState = viewState.WindowState;
				}
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			// Runs after the base handlers. If the form is already disposed, GetViewState falls
			// back to DesktopBounds.
			ViewState viewState = GetViewState();
			SaveViewState(viewState);
		}

		protected override void WndProc(ref Message m)
		{
			// This message marks the form as closing and raises FormAboutToClose before base
			// processing, while the window still exists.
			if (m.Msg == 16)
			{
				m_isClosing = true;
				OnFormAboutToClose();
			}
			// A system command with this parameter raises Minimize before the base window
			// procedure acts on it.
			if (m.Msg == 274 && m.WParam.ToInt32() == 61472)
			{
				OnMinimize(EventArgs.Empty);
			}
			// Every message is still forwarded, so neither notification can block the message.
			base.WndProc(ref m);
		}
	}
}
