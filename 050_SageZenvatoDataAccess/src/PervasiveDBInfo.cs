namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for PervasiveDBInfo.
	/// </summary>
	public class PervasiveDBInfo
	{
		/// <summary>
		/// Database name.
		/// </summary>
		public string DBName { get; set; }

		/// <summary>
		/// Phisycal location of the database file in the file system.
		/// </summary>
		public string DBDataPath { get; set; }

		
		/// <summary>
		/// C'tor
		/// </summary>
		public PervasiveDBInfo()
		{
		}

	}
}
