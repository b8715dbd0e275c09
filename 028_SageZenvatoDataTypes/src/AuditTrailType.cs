namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// This enum indicates The Audit Trail category.
	///	<p>
	///		AUDTR_MAINT		=	0		= Maintenance
	///		AUDTR_JRNL		=	1		= Transaction
	///		AUDTR_TICK		=	2		= Timekeeping
	///		AUDTR_OTHER		=	3		= Other
	/// </p>
	/// </summary>
	public enum AuditTrailType
	{
		/// <summary>
		///  AUDTR_MAINT		=	0		= Maintenance
		/// </summary>
		AUDTR_MAINT = 0,

		/// <summary>
		/// AUDTR_JRNL		=	1		= Transaction
		/// </summary>
		AUDTR_JRNL,

		/// <summary>
		/// AUDTR_TICK		=	2		= Timekeeping
		/// </summary>
		AUDTR_TICK,

		/// <summary>
		/// AUDTR_OTHER		=	3		= Other
		/// </summary>
		AUDTR_OTHER,
	
		// Members the callers in 036, 060, 107 use; their values follow the highest above.
		AUDIT_TRAIL_USER = 4,
		ApplicationError = 5,
		User = 6,
	} // enum AuditTrailType
} // namespace Sage.Zenvato.DataTypes
