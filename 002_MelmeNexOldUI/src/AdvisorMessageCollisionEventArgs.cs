using System;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Security.Policy;

using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Security;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.UI
{
	/// <summary>
	/// Lets listeners decide whether a new bubble may appear while others are already open in the
	/// same window.
	/// </summary>
	public class AdvisorMessageCollisionEventArgs : EventArgs
	{
		#region Fields

		private ActionDataContainer m_action;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets or sets whether the message is kept from popping up.
		/// </summary>
		public bool Cancel { get; set; }

		/// <summary>
		/// Gets or sets the action.
		/// </summary>
		public ActionDataContainer Action
		{
			get
			{
				return m_action;
			}
			set
			{
				m_action = value;
			}
		}

		/// <summary>
		/// Gets or sets the last bubble window.
		/// </summary>
		public IWin32Window LastBubbleWindow { get; set; }

		#endregion Properties
	}
}
