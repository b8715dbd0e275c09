namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Enumeration describing types of filters for the Accepted State of a quote.
	/// same as PFQUOTEACCEPTEDSTATUSFILTERTYPE
	/// </summary>
	public enum AcceptedStatusFilterType
	{
		/// <summary>
		/// all quotes
		/// </summary>
		All = 0,

		/// <summary>
		/// all quotes that have not been accepted
		/// </summary>
		Unaccepted,

		/// <summary>
		/// all quotes that have been accepted
		/// </summary>
		Accepted
	}
}
