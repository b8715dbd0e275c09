namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Used to Enum for type of Location where City, State Zip are fetched or filled
	/// </summary>
	public enum AutoFillLocationType
	{
		/// <summary>
		/// This option reads the City, State, Zip (CLZ) table (Location.csv), and starts shows
		///  data for the one that matches by Country.
		/// </summary>
		ByTypebyLocation = 0,
		/// <summary>
		/// This option defaults the prefered option.
		/// </summary>
		ByCity,
		/// <summary>
		/// This option defaults the prefered option.
		/// </summary>
		ByState,
		/// <summary>
		/// This option defaults the prefered option.
		/// </summary>
		ByZip,
		/// <summary>
		/// This option defaults the prefered option.
		/// </summary>
		ByCountry,
		// Members the callers in 009 use; their values follow the highest above.
		Address = 5,
		Contact = 6,
		Fax = 7,
		Phone = 8,
		TaxLocation1 = 9,
		TaxLocation2 = 10,
		TaxLocation3 = 11,
		TaxLocation4 = 12,
	}
}
