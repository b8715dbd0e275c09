using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for clsDatabaseInfoDHO.
	/// </summary>
	public class DatabaseInfoDHO
	{
		#region Constructor

		/// <summary>
		/// c'tor
		/// </summary>
		public DatabaseInfoDHO()
		{
			// Only the name and the flag get defaults. Version, DbName, DbPath and FlavorCode stay
			// null, Id stays Guid.Empty, and ArchiveDate stays null until they are set.
			this.CompanyName = string.Empty;
			this.IsZenvatoCompany 		= false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Database ID (database name).
		/// </summary>
		public Guid Id { get; set; }

		/// <summary>
		/// Database name (title).
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// Is this a Zenvato-type database?
		/// </summary>
		public bool IsZenvatoCompany { get; set; }

		/// <summary>
		/// Zenvato version and build (buildmonth/buildday/buildyear) of the database
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		/// Database name
		/// </summary>
		public string DbName { get; set; }

		/// <summary>
		/// Does the database have deployed security model?
		/// </summary>
		public bool HasSecurity{ get; set; }

		/// <summary>
		/// Path to the database location
		/// </summary>
		public string DbPath { get; set; }

		/// <summary>
		/// Flavor code associated with the database
		/// </summary>
		public string FlavorCode { get; set; }

		/// <summary>
		/// The date/time the company tables of the database where archived
		/// </summary>
		public DateTime? ArchiveDate { get; set; }

		#endregion
	}
}
