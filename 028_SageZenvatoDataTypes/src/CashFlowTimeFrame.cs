namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Enumeration describing the different time frames available in the Cash Flow Forecaster
	/// </summary>
	public enum CashFlowTimeFrame
	{
		/// <summary>
		/// Values run 0 to 5 in order of length; CashFlowTimeFrameCount equals 6 only while it
		/// stays last.
		/// </summary>
		Next7Days,
		Next14Days,
		Next30Days,
		Next3Months,
		Next6Months,
		Next12Months,

		/// <summary>
		/// number of cash flow time frames
		/// </summary>
		CashFlowTimeFrameCount
	}
}
