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
		Accepted,
		// Members the callers in 050 use; their values follow the highest above.
		AcceptedOnly = 3,
		Ignore = 4,
		NonAcceptedOnly = 5,
		NotAccepted = 6,
		NotAcceptedOnly = 7,
	}
}
