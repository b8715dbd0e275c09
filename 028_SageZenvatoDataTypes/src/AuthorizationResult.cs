namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Summary description for AuthorizationResultCode.
	/// The enumaration ordering matches the legacy code's ciCPVerifyLocal code table
	/// This must be the case, as the Collaborate app's translation uses a 3rd table
	/// that is based on the actual "code IDs". If any codes are re-ordered (as they were for
	/// 2024), then users/developers must know to re-translate code ID "direct" to Result Id
	/// enumeration values in their applications.
	/// </summary>
	public enum AuthorizationResult
	{
		/// <summary>
		/// Numbers are given explicitly because code outside this enum translates by the numeric
		/// code, so a value must never be renumbered.
		/// </summary>
		None = 0,
		Pending = 1,
		Denied = 2,
		Corrupted = 3,
		Granted = 4,
		Once = 5,
		LoginPrevented = 6,
		CompanyLocked = 7,
		NoCredentials = 8,
		// Members the callers in 069, 107 use; their values follow the highest above.
		Authorized = 9,
		BadParameters = 10,
		DatabaseUnavailable = 11,
		LoginRestricted = 12,
		OEMPending = 13,
		Public = 14,
		Unknown = 15,
	}
}
