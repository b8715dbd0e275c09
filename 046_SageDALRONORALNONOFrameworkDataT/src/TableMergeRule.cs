namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	/// <summary>
	/// Defines an enum to describe the attempted merge rule of a data table.
	/// </summary>
	public enum TableMergeRule
	{
		/// <summary>
		/// A table should not be merged.
		/// </summary>
		None,

		/// <summary>
		/// A table should always be merged.
		/// </summary>
		All,

		/// <summary>
		/// A table should be merged unless disallowed by some other merging condition.
		/// </summary>
		WhenFieldAllows,

		/// <summary>
		/// A table should always be merged so long as some other condition does not disallow it.
		/// </summary>
		UnlessFieldProhibits,

		// Rules the business entities of 036 set; their values follow the highest above.
		Normal = 4,
		Allow = 5,
		Ignore = 6,
		Append = 7,
		Fail = 8,
	}
}
