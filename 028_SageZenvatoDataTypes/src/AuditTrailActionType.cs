namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// This enum indicates the action reported in the audit trail.
	/// </summary>
	public enum AuditTrailActionType
	{
		/// <summary>
		/// Reports that a user has deleted an item.
		/// </summary>
		AUD_DELETE = 0,
		
		/// <summary>
		/// Reports that a user has added an item.
		/// </summary>
		AUD_ADD,
		
		/// <summary>
		/// Reports that a user has changed an item.
		/// </summary>
		AUD_CHANGE,
		
		/// <summary>
		/// Reports that a user has voided an item.
		/// </summary>
		AUD_VOID,
		// Members the callers in 060, 107 use; their values follow the highest above.
		ACTYPE_Read = 4,
		Misc = 5,
	}
}
