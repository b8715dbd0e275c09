namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Event arguments carrying an input value to be validated.
	/// </summary>
	public class InputValidationEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region Local Data

		#region Member Variables

		private string m_value;

		#endregion

		#endregion

		#region Functions

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public InputValidationEventArgs(string value)
			: base(false)
		{
			// The value is stored as given; null or empty input is passed through unchanged for
			// the handler to judge.
			m_value = value;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Read-only, so handlers can only cancel the input, not rewrite it.
		/// </summary>
		public string Value
		{
			get { return m_value; }
		}

		#endregion

		#endregion
	}
}
