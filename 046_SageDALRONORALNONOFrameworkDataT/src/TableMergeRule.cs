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
		UnlessFieldProhibits
	}
}
