using System;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Extends EventArgs to expose our enumerated value reason the dropdown has closed.
	/// </summary>
    public class SageDropDownClosedEventArgs : EventArgs
	{
		private SageDropDownCloseReason m_reason;
		/// <summary>
		/// Initializes a new instance of the <see cref="SageDropDownClosedEventArgs"/> class.
		/// </summary>
		/// <param name="reason">The reason.</param>
        public SageDropDownClosedEventArgs(SageDropDownCloseReason reason)
		{
			// The reason is fixed at construction and exposed read-only, so handlers cannot change
			// it.
			m_reason = reason;
		}

		/// <summary>
		/// enumerated value reason the dropdown has closed.
		/// </summary>
        public SageDropDownCloseReason CloseReason
		{
			get
			{
				return m_reason;
			}
		}
	}
	/// <summary>
	/// Extends CancelEventArgs to expose our enumerated value reason the dropdown is closing.
	/// </summary>
	public class SageDropDownClosingEventArgs : System.ComponentModel.CancelEventArgs
	{
		private SageDropDownCloseReason m_reason;
		/// <summary>
		/// Initializes a new instance of the <see cref="SageDropDownClosingEventArgs"/> class.
		/// </summary>
		/// <param name="reason">The reason.</param>
		public SageDropDownClosingEventArgs(SageDropDownCloseReason reason) 
		{
			// The reason is read-only, but handlers can still set Cancel to stop the drop-down
			// from closing.
			m_reason = reason;
		}

		/// <summary>
		/// enumerated value reason the dropdown is closing.
		/// </summary>
		public SageDropDownCloseReason CloseReason
		{
			get
			{
				return m_reason;
			}
		}
	}
}
