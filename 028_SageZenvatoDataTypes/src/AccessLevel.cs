using System;

namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// AccessLevel Enum is used to define levels of allowed access.
	/// This enum is used by sdi so both manual changes and backwards compatibility with modifications to
	/// the types of tasks you can perform need to take place thru sdi. You will get a compile error if you modify
	/// this enum.
	/// </summary>
	public enum AccessLevel
	{
		/// <summary>
		/// No access is available.
		/// </summary>
		None = 0,
		/// <summary>
		/// Read only access is available.
		/// </summary>
		Read,
		/// <summary>
		/// Add access is available.
		/// </summary>
		Add,
		/// <summary>
		/// Edit access is available.
		/// </summary>
		Edit,
		/// <summary>
		/// Full privileges are available.
		/// </summary>
		Full,
		// The name the callers in 036 use for no access (a permission the user does not see).
		Hidden = None,
		// A group whose permissions differ (shown by Users and Roles; never stored).
		Custom,
		// The names the Users and Roles screens give these levels.
		FullAccess = Full,
		ViewOnly = Read,
		NoAccess = None,
		// The level 093's employee window asks for before it deletes an employee from the HR service.
		Administrator = Full,
	}
}
