/*
 * User control driven by a host that calls its public OnHost methods. These methods turn host
 * notifications into the control's own Activated, Deactivate, Closing, Closed and Minimize events,
 * each backed by its own SafeDelegate field that is null until a handler is added. Closing lets
 * handlers cancel through CancelEventArgs and reports the outcome to the host as an integer.
 * OnHostClosed raises Closed and then disposes the control, so it must be the last call the host
 * makes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	[ComVisible(false)]
	[ToolboxItem(false)]
	public class BaseHostedForm : UserControl, IInitializable, IMinimizable
	{
		private SafeDelegate m_hostActivatedEventHandler;

		private SafeDelegate m_hostDeactivatedEventHandler;

		private SafeDelegate m_hostClosedEventHandler;

		private SafeDelegate m_hostClosingEventHandler;

		private SafeDelegate m_formMinimize;

		public virtual void Initialize()
		{
		}

		/// <summary>
		/// The coordinates are not used; only a Move event is raised.
		/// </summary>
		public void OnHostMoved(int x, int y)
		{
			OnMove(new EventArgs());
		}

		public void OnHostActivated(uint newState, bool isMinimized)
		{
			// A newState of 0 means deactivation: focus-lost processing runs and Deactivate is
			// raised. Any other value counts as activation.
			if (newState == 0)
			{
				OnLostFocus(new EventArgs());
				m_hostDeactivatedEventHandler?.InvokeSafe(this, EventArgs.Empty);
				return;
			}
			// Focus is taken only when the control can accept it and does not already have it.
			if (base.CanFocus && !base.Focused)
			{
				Focus();
			}
			m_hostActivatedEventHandler?.InvokeSafe(this, EventArgs.Empty);
		}

		public int OnHostClosing()
		{
			// Returns 0 to let the host continue closing and 1 when a Closing handler set Cancel.
			// With no handlers subscribed, the result is always 0.
			int result = 0;
			if (m_hostClosingEventHandler != null)
			{
				CancelEventArgs cancelEventArgs = new CancelEventArgs();
				m_hostClosingEventHandler.InvokeSafe(this, cancelEventArgs);
				if (cancelEventArgs.Cancel)
				{
					result = 1;
				}
			}
			return result;
		}

		public void OnHostClosed()
		{
			if (m_hostClosedEventHandler != null)
			{
				m_hostClosedEventHandler.InvokeSafe(this, EventArgs.Empty);
			}
			// Disposed after the Closed handlers run, so they still see a live control. Nothing
			// may use the control afterwards.
			Dispose();
		}

		public void OnHostMinimize()
		{
			OnMinimize(EventArgs.Empty);
		}

		public void OnMinimize(EventArgs e)
		{
			if (m_formMinimize != null)
			{
				// Copied to a local so the null check and the call use the same delegate.
				SafeDelegate formMinimize = m_formMinimize;
				object[] args = new object[2] { this, e };
				formMinimize.Invoke(args);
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

		public event EventHandler Activated
		{
			add
			{
				m_hostActivatedEventHandler = SafeDelegate.CombineUnique(m_hostActivatedEventHandler, value);
			}

			remove
			{
				m_hostActivatedEventHandler = SafeDelegate.Remove(m_hostActivatedEventHandler, value);
			}
		}

		public event EventHandler Deactivate
		{
			add
			{
				m_hostDeactivatedEventHandler = SafeDelegate.CombineUnique(m_hostDeactivatedEventHandler, value);
			}

			remove
			{
				m_hostDeactivatedEventHandler = SafeDelegate.Remove(m_hostDeactivatedEventHandler, value);
			}
		}

		public event EventHandler Closed
		{
			add
			{
				m_hostClosedEventHandler = SafeDelegate.CombineUnique(m_hostClosedEventHandler, value);
			}

			remove
			{
				m_hostClosedEventHandler = SafeDelegate.Remove(m_hostClosedEventHandler, value);
			}
		}

		public event CancelEventHandler Closing
		{
			add
			{
				m_hostClosingEventHandler = SafeDelegate.CombineUnique(m_hostClosingEventHandler, value);
			}

			remove
			{
				m_hostClosingEventHandler = SafeDelegate.Remove(m_hostClosingEventHandler, value);
			}
		}
	}
}
